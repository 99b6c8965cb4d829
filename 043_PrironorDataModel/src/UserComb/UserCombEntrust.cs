/*
 * Holds the data for an order on a user-defined combination and for each of its legs.
 * UserCombEntrust carries the combination-level order fields, plus public fields for the leg list
 * and the combination contract. CombEntrustLeg raises change notifications for most of its
 * properties, offers a shallow Clone, and derives its own buy/sell flag from the combination's
 * flag and the leg's Direction.
 */
using System;
using System.Collections.Generic;
using Prironor.DataModel.Common;
using System.ComponentModel;

namespace Prironor.DataModel.UserComb
{
    public class UserCombEntrust
    {
        /// <summary>
        /// 是否服务器本地命令下单：true为通过http发送的命令
        /// </summary>
        public Boolean IsCmdServer { get; set; }
        /// <summary>
        /// 组合合约代码
        /// </summary>
        public String EntrustCode { get; set; }
        /// <summary>
        /// 交易所类别
        /// </summary>
        public String ExchangeType { get; set; }
        /// <summary>
        /// 委托方向
        /// </summary>
        public Char EntrustBs { get; set; }
        public Double EntrustAmount { get; set; }
        /// <summary>
        /// 委托价格
        /// </summary>
        public Double EntrustPrice { get; set; }
        /// <summary>
        /// 策略号
        /// </summary>
        public String StrategyNo { get; set; }
        /// <summary>
        /// 产品号
        /// </summary>
        public String ProductNo { get; set; }
        /// <summary>
        /// 交易员编号
        /// </summary>
        public String TraderId { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public String Remark { get; set; }
        /// <summary>
        /// 组合成员列表
        /// </summary>
        public List<CombEntrustLeg> entrustLegInfo;
        /// <summary>
        /// 组合合约，start和end下提交下单命令都需要
        /// </summary>
        public UserCombContractModel combContract;

        /// <summary>
        /// The constructor sets nothing, so entrustLegInfo and combContract stay null until a
        /// caller assigns them.
        /// </summary>
        public UserCombEntrust()
        {
        }
    }

    #region  组合成员
    /// <summary>
    /// 组合委托成员
    /// </summary>
    public class CombEntrustLeg : INotifyPropertyChanged
    {
        
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            // The handler is copied to a local first, so a subscriber that removes itself between
            // the null check and the call cannot cause a null reference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private String code; //合约代码
        /// <summary>
        /// 合约代码
        /// </summary>
        public String Code
        {
            get
            {
                return code;
            }
            set
            {
                // Assigning the current value returns early and raises no event. The notifying
                // setters below follow the same compare-then-raise pattern, each passing its own
                // property name.
                if (code == value)
                    return;
                code = value;
                OnPropertyChanged("Code");
            }
        }
        private String exchangeType; //交易所
        /// <summary>
        /// 交易所
        /// </summary>
        public String ExchangeType
        {
            get
            {
                return exchangeType;
            }
            set
            {
                if (exchangeType != value)
                {
                    exchangeType = value;
                    OnPropertyChanged("ExchangeType");
                }
            }
        }
        /// <summary>
        /// 品种代码
        /// </summary>
        public String ProductID { get; set; }
        private Char entrustBs; //买卖方向
        /// <summary>
        /// 买卖方向
        /// </summary>
        public Char EntrustBS
        {
            get
            {
                return entrustBs;
            }
            set
            {
                if (entrustBs != value)
                {
                    entrustBs = value;
                    OnPropertyChanged("EntrustBS");
                }
            }
        }
        private Prironor.DataModel.Common.UserBase account;
        /// <summary>
        /// 账户
        /// </summary>
        public Prironor.DataModel.Common.UserBase Account
        {
            get
            {
                return account;
            }
            set
            {
                // For this class-typed field the comparison uses UserBase's != operator, which is
                // reference equality unless that class overloads it.
                if (account != value)
                {
                    account = value;
                    OnPropertyChanged("Account");
                }
            }
        }
        private char hedge;
        public char Hedge
        {
            get
            {
                return hedge;
            }
            set
            {
                if (hedge != value)
                {
                    hedge = value;
                    OnPropertyChanged("Hedge");
                }
            }
        }
        private char kpFlag;
        public char KpFlag
        {
            get
            {
                return kpFlag;
            }
            set
            {
                if (kpFlag != value)
                {
                    kpFlag = value;
                    OnPropertyChanged("KpFlag");
                }
            }
        }
        private int mode;
        public int Mode
        {
            get
            {
                return mode;
            }
            set
            {
                if (mode != value)
                {
                    mode = value;
                    OnPropertyChanged("Mode");
                }
            }
        }
        /// <summary>
        /// Defaults to '1', the value SetCombLegBS treats as following the combination's flag as
        /// is.
        /// </summary>
        private Char direction = '1';
        public Char Direction
        {
            get
            {
                return direction;
            }
            set
            {
                // Unlike the other setters this one neither compares nor raises PropertyChanged,
                // so listeners are not told when Direction changes.
                direction = value;
            }
        }
        private double baseSize;
        public double BaseSize
        {
            get
            {
                return baseSize;
            }
            set
            {
                // Doubles are compared exactly here, so any difference, however small, counts as a
                // change and raises the event.
                if (baseSize != value)
                {
                    baseSize = value;
                    OnPropertyChanged("BaseSize");
                }
            }
        }
        private double toleranceTick;
        public double ToleranceTick
        {
            get
            {
                return toleranceTick;
            }
            set
            {
                if (toleranceTick != value)
                {
                    toleranceTick = value;
                    OnPropertyChanged("ToleranceTick");
                }
            }
        }

        /// <summary>
        /// 浅克隆
        /// </summary>
        /// <returns></returns>
        public CombEntrustLeg Clone()
        {
            // MemberwiseClone copies fields one level deep, so the clone shares the same Account
            // object. The PropertyChanged delegate is copied as well, so the clone's notifications
            // reach the original's subscribers.
            return (CombEntrustLeg)this.MemberwiseClone();
        }

        /// <summary>
        /// 设定组合成员订单BS
        /// </summary>
        /// <param name="combBS">组合订单BS</param>
        public void SetCombLegBS(Char combBS)
        {
            // With Direction '1' the leg copies the combination's flag, for example combination
            // '2' gives leg '2'. Any other Direction mirrors it, so combination '1' gives leg '2'.
            // Each assignment goes through EntrustBS and raises PropertyChanged when the value
            // changes.
            if(this.Direction == '1')
            {
                this.EntrustBS = combBS;
            }
            else
            {
                // Only '1' maps to '2'; every other combBS value, not just '2', maps to '1'.
                if(combBS == '1')
                {
                    this.EntrustBS = '2';
                }
                else
                {
                    this.EntrustBS = '1';
                }
            }
        }
    }

    #endregion
}
