/*
 * Holds one fill record, with account, code, side, quantity, price and time, as properties that
 * raise PropertyChanged with their own name whenever a setter receives a value different from the
 * stored one. Every value sits in a public lowercase field behind its property, so assignments
 * made straight to those fields bypass the notification.
 */
using System.ComponentModel;

namespace Prironor.DataModel.TradeCmd
{
    public class CmdFillInfo : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// 资金帐号
        /// </summary>
        public string fundAccount;
        /// <summary>
        /// String equality compares characters, so setting a string with the same contents raises
        /// nothing, while replacing the initial null with "" does raise.
        /// </summary>
        public string FundAccount
        {
            get
            {
                return fundAccount;
            }
            set
            {
                if (value != fundAccount)
                {
                    fundAccount = value;
                    OnPropertyChanged("FundAccount");
                }
            }
        }
        /// <summary>
        /// 证券代码
        /// </summary>
        public string code;
        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                if (value != code)
                {
                    code = value;
                    OnPropertyChanged("Code");
                }
            }
        }
        /// <summary>
        /// 委托方向
        /// </summary>
        public char entrustBs;
        /// <summary>
        /// The side is stored as given; a new instance holds '\0', and no side codes are checked
        /// here.
        /// </summary>
        public char EntrustBs
        {
            get
            {
                return entrustBs;
            }
            set
            {
                if (value != entrustBs)
                {
                    entrustBs = value;
                    OnPropertyChanged("EntrustBs");
                }
            }
        }
        /// <summary>
        /// 成交数量
        /// </summary>
        public double businessAmount;
        public double BusinessAmount
        {
            get
            {
                return businessAmount;
            }
            set
            {
                if (value != businessAmount)
                {
                    businessAmount = value;
                    OnPropertyChanged("BusinessAmount");
                }
            }
        }
        /// <summary>
        /// 成交价格
        /// </summary>
        public double businessPrice;
        /// <summary>
        /// Price and quantity are doubles compared with !=, so assigning NaN raises PropertyChanged
        /// every time, while assigning 0 on a fresh instance raises nothing.
        /// </summary>
        public double BusinessPrice
        {
            get
            {
                return businessPrice;
            }
            set
            {
                if (value != businessPrice)
                {
                    businessPrice = value;
                    OnPropertyChanged("BusinessPrice");
                }
            }
        }
        /// <summary>
        /// 成交时间(HHMMSSmmm)
        /// </summary>
        public int businessTime;
        /// <summary>
        /// In HHMMSSmmm form, 14:05:30.250 becomes 140530250, and a morning time such as
        /// 09:15:00.000 loses its leading zero to become 91500000.
        /// </summary>
        public int BusinessTime
        {
            get
            {
                return businessTime;
            }
            set
            {
                if (value != businessTime)
                {
                    businessTime = value;
                    OnPropertyChanged("BusinessTime");
                }
            }
        }
    }
}
