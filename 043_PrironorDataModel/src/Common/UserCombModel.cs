/*
 * Holds client-side data models for combination trading and a source of running sequence numbers.
 * UserCombLegModel stores one leg's trading settings and raises PropertyChanged from most of its
 * setters, so a bound view stays in step with the values. UserCombPageModel groups SelfHqInfo
 * quote entries under an account and page. ClientScaler hands out increasing request, combo and
 * change numbers: each read of one of its properties advances that counter, and Load can reset
 * where the counters start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 用户组合腿模型
    /// </summary>
    public class UserCombLegModel : INotifyPropertyChanged
    {
        /// <summary>
        /// 创建用户组合腿模型实例
        /// </summary>
        public UserCombLegModel()
        {
            // LocalID and SequenceID start at -1, which lies outside SequenceID's 0-based range,
            // so a value of -1 can be told apart from a real first leg.
            LocalID = -1;
            SequenceID = -1;
            // These defaults go through the property setters, so each one calls
            // RaisePropertyChanged, but no handler can be attached yet during construction, so
            // nothing is notified.
            Direction = '1';
            Mode = 2; // 2非指标触发; 1指标触发
            HedgeFlag = '0';
            BaseSize = 1;
            // MinSustainSize rounds up in its setter, and 1 is already whole, so it stays 1.
            MinSustainSize = 1;
            ToleranceTick = 1;   
            PriceDepth = 1;
            MinMoveTick = 1;
            ActiveRegion = 0;
            StopLossTick = 3;
            TimeTick = 5;
            StopPriceType = '1';//默认最新价止损
            OCFlag = 'A'; //开平标识默认设置为自动判断
        }

        /// <summary>
        /// 克隆本实例
        /// </summary>
        /// <returns></returns>
        public UserCombLegModel Clone()
        {
            // MemberwiseClone makes a shallow copy that includes the PropertyChanged delegate
            // field, so handlers attached to the original also receive change events raised on the
            // clone until they are detached.
            return (UserCombLegModel)this.MemberwiseClone();
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// 实现INotifyPropertyChanged接口
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 触发PropertyChanged事件 
        /// </summary>
        /// <param name="propertyName">属性名称</param>
        public void RaisePropertyChanged(string propertyName)
        {
            // Raises nothing when no handler is attached. The method is public, so other code can
            // raise a change for any property name, including names the setters never use.
            if (PropertyChanged != null)
            {
                this.PropertyChanged(
                    this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region 本地属性
        /// <summary>
        /// 本地ID
        /// </summary>
        public long LocalID { get; set; }

        /// <summary>
        /// 腿SeqID，从0开始
        /// </summary>
        public int SequenceID { get; set; }

        /// <summary>
        /// 合约ID
        /// </summary>
        public string Contract
        {
            get { return _Contract; }
            set
            {
                _Contract = value;
                // This setter and most others below raise the event on every assignment, even when
                // the new value equals the old one. Only BaseSize and MinSustainSize compare
                // first.
                RaisePropertyChanged("Contract");
            }
        }
        private string _Contract;


        /// <summary>
        /// 交易所
        /// </summary>
        public string ExchangeType
        {
            get { return _ExchangeType; }
            set
            {
                _ExchangeType = value;
                RaisePropertyChanged("ExchangeType");
            }
        }
        private string _ExchangeType;

        /// <summary>
        /// 商品ID
        /// </summary>
        public string ProductID { get; set; }
       
        /// <summary>
        /// 买方向
        /// </summary>
        public char Direction
        {
            get { return _Direction; }
            set
            {
                _Direction = value;
                RaisePropertyChanged("Direction");
            }
        }
        private char _Direction;

        /// <summary>
        /// 类型
        /// </summary>
        public int Mode
        {
            get { return _Mode; }
            set
            {
                _Mode = value;
                RaisePropertyChanged("Mode");
            }
        }
        private int _Mode;

        /// <summary>
        /// 投机套利标志
        /// </summary>
        public char HedgeFlag
        {
            get { return _HedgeFlag; }
            set
            {
                _HedgeFlag = value;
                RaisePropertyChanged("HedgeFlag");
            }
        }
        private char _HedgeFlag;

        /// <summary>
        /// 开平标识
        /// </summary>
        public char OCFlag
        {
            get { return _OCFlag; }
            set
            {
                _OCFlag = value;
                RaisePropertyChanged("OCFlag");
            }
        }
        private char _OCFlag;


        /// <summary>
        /// 基础单位手数
        /// </summary>
        public double BaseSize
        {
            get { return _BaseSize; }
            set
            {
                // Exact double comparison, so the event fires only when the stored value actually
                // changes. Assigning the same number twice raises it once.
                if (_BaseSize != value)
                {
                    _BaseSize = value;
                    RaisePropertyChanged("BaseSize");
                }
            }
        }
        private double _BaseSize;

        /// <summary>
        /// 最小滚动数
        /// </summary>
        public double MinSustainSize
        {
            get { return _MinSustainSize; }
            set
            {
                // Rounds the incoming value up to a whole number before storing it, so 2.1 becomes
                // 3, 2.0 stays 2 and -1.5 becomes -1. The comparison uses the rounded value, so
                // assigning 2.3 when 3 is stored raises no event.
                double fixvalue = Math.Ceiling(value);
                if (_MinSustainSize != fixvalue)
                {
                    _MinSustainSize = fixvalue;
                    RaisePropertyChanged("MinSustainSize");
                }
            }
        }
        private double _MinSustainSize;

        /// <summary>
        /// 是否允许滚动价差
        /// </summary>
        public bool IsUseSustainPriceDepth
        {
            get { return _IsUseSustainPriceDepth; }
            set
            {
                _IsUseSustainPriceDepth = value;
                RaisePropertyChanged("IsUseSustainPriceDepth");
            }
        }
        private bool _IsUseSustainPriceDepth;

        /// <summary>
        /// 单价容限
        /// </summary>
        public double ToleranceTick
        {
            get { return _ToleranceTick; }
            set
            {
                _ToleranceTick = value;
                RaisePropertyChanged("ToleranceTick");
            }
        }
        private double _ToleranceTick;

        /// <summary>
        /// 执行方式
        /// </summary>
        public OrderCommand OrderCommand
        {
            get { return _OrderCommand; }
            set
            {
                _OrderCommand = value;
                RaisePropertyChanged("OrderCommand");
            }
        }
        private OrderCommand _OrderCommand;

        /// <summary>
        /// 是否允许搓单
        /// </summary>
        public bool IsUsePriceDepth
        {
            get { return _IsUsePriceDepth; }
            set
            {
                _IsUsePriceDepth = value;
                RaisePropertyChanged("IsUsePriceDepth");
            }
        }
        private bool _IsUsePriceDepth;


        /// <summary>
        /// 价差容限
        /// </summary>
        public double PriceDepth
        {
            get { return _PriceDepth; }
            set
            {
                _PriceDepth = value;
                RaisePropertyChanged("PriceDepth");
            }
        }
        private double _PriceDepth;

        /// <summary>
        /// 最小定位跳
        /// </summary>
        public double MinMoveTick
        {
            get { return _MinMoveTick; }
            set
            {
                _MinMoveTick = value;
                RaisePropertyChanged("MinMoveTick");
            }
        }
        private double _MinMoveTick;

        /// <summary>
        /// 主动方触发区间（主动方腿需要填写）
        /// </summary> 
        public double ActiveRegion 
        {
            get
            {
                return _ActiveRegion;
            }
            set
            {
                // The doc comment says the active leg needs this value, but the setter stores any
                // value without checks. The constructor default is 0.
                _ActiveRegion = value;
                RaisePropertyChanged("ActiveRegion");
            }
        }
        private double _ActiveRegion;

        #region 止损设置
        /// <summary>
        /// 是否启用止损
        /// </summary>
        public bool IsUseStopLossTick
        {
            get { return _IsUseStopLoss; }
            set
            {
                _IsUseStopLoss = value;
                // The event carries the property name, not the backing field name _IsUseStopLoss,
                // because that is the name binding clients match on. IsUseTimeTick does the same
                // with _IsUseTime.
                RaisePropertyChanged("IsUseStopLossTick");
            }
        }
        private bool _IsUseStopLoss;

        /// <summary>
        /// 止损Tick数，默认设置为3
        /// </summary>
        public double StopLossTick
        {
            get { return _StopLossTick; }
            set
            {
                _StopLossTick = value;
                RaisePropertyChanged("StopLossTick");
            }
        }
        private double _StopLossTick;

        /// <summary>
        /// 是否启用时间止损
        /// </summary>
        public bool IsUseTimeTick
        {
            get { return _IsUseTime; }
            set
            {
                _IsUseTime = value;
                RaisePropertyChanged("IsUseTimeTick");
            }
        }
        private bool _IsUseTime;


        /// <summary>
        /// 时间Tick数
        /// </summary>
        public double TimeTick
        {
            get { return _TimeTick; }
            set
            {
                _TimeTick = value;
                RaisePropertyChanged("TimeTick");
            }
        }
        private double _TimeTick;

        /// <summary>
        /// 止损价格类型
        /// </summary>
        public char StopPriceType 
        {
            get { return _StopPriceType; }
            set
            {
                _StopPriceType = value;
                RaisePropertyChanged("StopPriceType");
            }
        }
        private char _StopPriceType;// 1-最新价，2-对手价

        /// <summary>
        /// 是否为单位手数交易
        /// </summary>
        public bool IsBaseSizeTrade
        {
            get { return _IsBaseSizeTrade; }
            set
            {
                _IsBaseSizeTrade = value;
                RaisePropertyChanged("IsBaseSizeTrade");
            }
        }
        private bool _IsBaseSizeTrade;

        #endregion
        #endregion
    }


    /// <summary>
    /// 用户组合页面模型
    /// </summary>
    public class UserCombPageModel
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public UserCombPageModel()
        {
            // The list exists from construction, so a new page can have entries added without a
            // null check. It is a public field, though, and can still be replaced or set to null
            // from outside.
            UserCustomHqInfos = new List<SelfHqInfo>();
        }

        /// <summary>
        /// 帐号ID
        /// </summary>
        public string AccountID;

        /// <summary>
        /// 页面ID
        /// </summary>
        public long PageID;

        /// <summary>
        /// 页面名称
        /// </summary>
        public string PageName { get; set; }

        /// <summary>
        /// Each entry carries its own DisplayIndex. Nothing here sorts the list by it, so the
        /// list's order and the display order can differ.
        /// </summary>
        public List<SelfHqInfo> UserCustomHqInfos;
    }

    /// <summary>
    /// 自选行情模型
    /// </summary>
    public class SelfHqInfo
    {
        public SelfHqInfo() { }

        /// <summary>
        /// 本地ID
        /// </summary>
        public long LocalID { get; set; }

        /// <summary>
        /// 行情代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 交易所
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        ///  显示顺序
        /// </summary>
        public int DisplayIndex { get; set; }
     }

    /// <summary>
    /// 客户端自增长序列
    /// </summary>
    [Serializable]
    public class ClientScaler
    {
        /// <summary>
        /// 创建客户端自增长序列实例
        /// </summary>
        public ClientScaler()
        {
            // Only changeFlagLockObj is taken by the shown members. The other two counters rely on
            // Interlocked instead.
            this.requestLockObj = new object();
            this.comboidLockObj = new object();
            this.changeFlagLockObj = new object();

            //初始值
            this.requestID = 10000;
            // Each property increments before returning, so the first values handed out are 10001,
            // "1001" and 2, not the starting values themselves.
            this.comboID = 1000;
            this.changeFlag = 1;
        }

        /// <summary>
        /// 指令序列(线程安全)
        /// </summary>
        public int RequestID
        {
            get
            {
                // Interlocked.Increment makes the read-and-increment atomic, so concurrent callers
                // never get the same number. At int.MaxValue it wraps to int.MinValue.
                return Interlocked.Increment(ref requestID);
            }
        }

        /// <summary>
        /// 客户端组合序列(线程安全)
        /// </summary>
        public string ComboId
        {
            get
            {
                // Same atomic increment as RequestID, turned into a decimal string. For example,
                // after the default start the second read returns "1002".
                return Interlocked.Increment(ref comboID).ToString();
            }
        }

        /// <summary>
        /// 变更标识序列(线程安全)
        /// </summary>
        public int ChangeFlag
        {
            get
            {
                // The increment and the return happen under one lock, so each caller gets the
                // value its own increment produced, even when other threads are reading ChangeFlag
                // at the same time.
                lock (this.changeFlagLockObj)
                {
                    changeFlag++;
                    return changeFlag;
                }
            }
        }

        /// <summary>
        /// 加载数值
        /// </summary>
        /// <param name="requestid"></param>
        /// <param name="comboid"></param>
        /// <param name="changeflag"></param>
        public void Load(int requestid, int comboid, int changeflag)
        {
            // Plain writes with no lock or Interlocked call. The next read of each property
            // returns the loaded value plus one. For example, Load(20000, 1500, 7) makes the next
            // reads return 20001, "1501" and 8. This lets numbering continue from saved values
            // rather than from the constructor's starting points.
            this.requestID = requestid;
            this.comboID = comboid;
            this.changeFlag = changeflag;
        }

        /// <summary>
        /// 没有任何用处列，只用于调用构造进行类加载
        /// </summary>
        public void Save()
        {
        }
        private object requestLockObj;
        private object comboidLockObj;
        private object changeFlagLockObj;
        private int requestID;
        private int comboID;
        private int changeFlag;
    }

}
