/*
 * A bindable record for one conditional order or price-monitor entry. Most setters store a backing
 * field and raise PropertyChanged so a WPF view can refresh, but the plain auto-properties raise
 * nothing. The parameterless constructor fills a full order template: buy/open flags '1', amount
 * 1, price text from an application resource, step price 1 and empty account strings. The
 * BooksType constructor sets up only a PriceMonitor entry and leaves every other field at its
 * default. Both constructors take identifiers from NewConditionId, which shares one static tick
 * counter across all instances under a lock, so each ID it issues in the process is later than the
 * one before.
 */
using System;
using System.ComponentModel;
using Prironor.DataModel.Hq.Rsponse;
using System.Windows;


namespace Prironor.DataModel.Common
{
    public class ConditionInfo:INotifyPropertyChanged
    {
        private CoditionType cdType;
        private ConditionStatu cdStatu;
        private string entrustCode;
        private RspQryHQSnapshot selectedCode;
        private string exchangeType;
        private double lastPriceEx;
        private DateTime triggerTime;
        private DateTime entrustTime;
        private bool isOverTickAdded;
        private int overTick;
        private char entrustBs;
        private char entrustKp;
        private string entrustPrice;
        private int entrustAmount;
        private TimeType timeType;
        private double addPriceEx;
        private StopLossType slType;
        private double lProfitPrice;
        private double lLossPrice;
        private int entrustNo;
        private double stepPrice;
        private double businessPrice;
        private string message;
        private Visibility shiftVisibility;
        private bool isComboShift;
        private HedgeModelType heBusType;
        private bool isCondition;
        private char hedgeType;
        private char weavetype;
        private int isFalse;
        private bool timeTriggerFlag;
        /// <summary>
        /// Tick count of the last ID issued, shared by every instance and read or written only
        /// inside the lock on idLock.
        /// </summary>
        private static long lastIdTicks;
        private static readonly object idLock = new object();

        /// <summary>
        /// Builds "CID" plus the time to the tick, moving to the next unused tick when needed.
        /// </summary>
        private static string NewConditionId(DateTime time)
        {
            // The lock makes the read, compare and write of lastIdTicks one step. Without it, two
            // threads could read the same value and issue the same ID.
            lock (idLock)
            {
                long ticks = time.Ticks;
                // Example: two calls with the same time T get T and then T+1, so the second ID
                // ends one digit higher. A clock that moves backwards also gets lastIdTicks+1, so
                // IDs keep rising.
                if (ticks <= lastIdTicks)
                {
                    ticks = lastIdTicks + 1;
                }
                lastIdTicks = ticks;
                // The format has seven fractional-second digits, so every distinct tick value from
                // the steps above gives a different string.
                return "CID" + new DateTime(ticks).ToString("yyMMddHHmmssfffffff");
            }
        }

        /// <summary>
        ///  监控准备区
        /// </summary>
        public ConditionInfo()
        {
            ShiftVisibility = Visibility.Collapsed;
            HEBusType = HedgeModelType.None;
            CDType = CoditionType.PriceEntrust;
            SLType = StopLossType.None;
            // Lowercase timetype is the public property, not the timeType field, so this
            // assignment also raises a change notification.
            timetype= TimeType.Today;
            EntrustBs = '1';
            EntrustKp = '1';
            // Needs a running WPF Application.Current that holds this resource key. FindResource
            // throws when the key cannot be found, and the result is stored as text through
            // ToString.
            EntrustPrice = Application.Current.FindResource(CFFParaSetting.RES_KEY_POSITIONOPERATION_PRICESET).ToString();
            // LastExpress and AddPriceExpress are auto-properties, so bound views get no
            // notification when they change later.
            LastExpress = "0";
            AddPriceExpress = "0";
            EntrustAmount = 1;
            BookType = BooksType.condition;
            // UpdateTime and TriggerTime each read DateTime.Now separately, so they can differ by
            // a few ticks.
            UpdateTime = DateTime.Now;
            TriggerTime= DateTime.Now;
            // EntrustTime starts at DateTime.MinValue rather than the current time, unlike the two
            // times above.
            EntrustTime = DateTime.MinValue;
            // Goes through the StepPrice setter, which would also turn a 0 into 1.
            this.StepPrice = 1;
            // The identifier is "CID" plus UpdateTime to the tick (seven fractional digits); an
            // entry built within a tick already used takes the next free tick, so only then do the
            // ID and UpdateTime differ. Example: 2024-03-05 14:07:09.1234567
            // gives "CID2403051407091234567".
            this.ConditionID = NewConditionId(this.UpdateTime);
            // The date becomes a six-digit integer; 5 March 2024 gives "240305" and so 240305.
            // This is another DateTime.Now read, so near midnight it can name a different day than
            // the ID.
            this.GenerateData = int.Parse(DateTime.Now.ToString("yyMMdd"));
            this.BrokerID = string.Empty;
            this.FundAccount = string.Empty;
            // '\0' leaves the access-platform char empty, while the hedge and weave chars below
            // start at '0'.
            this.AccessPlatType = '\0';
            this.ProdAccount = string.Empty;
            this.CombiNo = string.Empty;
            this.IsComboShift = false;
            this.ShiftVisibility = Visibility.Collapsed;
            this.HedgeType = '0';
            this.HEBusType = HedgeModelType.None;
            this.Weavetype = '0';
            this.IsFalse = 0;
        }

        /// <summary>
        ///  监控簿
        /// </summary>
        /// <param name="booksType">监控簿类型</param>
        public ConditionInfo(BooksType booksType)
        {
            ShiftVisibility = Visibility.Collapsed;
            HEBusType = HedgeModelType.None;
            //价格监控簿
            if (booksType == BooksType.PriceMonitor)
            {
                this.BookType = BooksType.PriceMonitor;
                // Only the branch body sets the time type and status; the order fields keep their
                // type defaults.
                this.timetype = TimeType.Today;
                this.CDStatu = ConditionStatu.Creat;
                this.GenerateData = int.Parse(DateTime.Now.ToString("yyMMdd"));
                // The ID comes from DateTime.Now, while UpdateTime stays default(DateTime) in this
                // constructor. StepPrice also reads 0 here, because the zero-to-one rule runs only
                // in its setter.
                this.ConditionID = NewConditionId(DateTime.Now);
            }
        }
        /// <summary>
        /// 条件ID
        /// </summary>
        public string ConditionID
        {
            get;
            set;
        }
        /// <summary>
        /// 条件单委托引用
        /// </summary>
        public string ConditionOrderRef
        {
            get;
            set;
        }
        /// <summary>
        /// 条件单类型
        /// </summary>
        public CoditionType CDType
        {
            get { return cdType; }
            // This setter, like most here, raises PropertyChanged on every assignment, even when
            // the value is unchanged.
            set { cdType = value; OnPropertyChanged(nameof(CDType)); }
        }
        /// <summary>
        /// 列表类型
        /// </summary>
        public BooksType BookType
        {
            get;
            set;
        }
        /// <summary>
        /// 更新行情时间
        /// </summary>
        public DateTime UpdateTime { get; set; }
        /// <summary>
        /// 条件单状态
        /// </summary>
        public ConditionStatu CDStatu
        {
            get { return cdStatu; }
            set { cdStatu = value; OnPropertyChanged(nameof(CDStatu)); }
        }
        /// <summary>
        /// 证券代码
        /// </summary>
        public string EntrustCode
        {
            get { return entrustCode; }
            set { entrustCode = value; OnPropertyChanged(nameof(EntrustCode)); }
        }
        /// <summary>
        /// 证券代码
        /// </summary>
        public RspQryHQSnapshot SelectedCode
        {
            get { return selectedCode; }
            // Only SelectedCode is announced; EntrustCode and ExchangeType are not updated from
            // the snapshot here.
            set { selectedCode = value; OnPropertyChanged(nameof(SelectedCode)); }
        }
        /// <summary>
        ///证券市场
        /// </summary>
        public string ExchangeType
        {
            get { return exchangeType; }
            set { exchangeType = value; OnPropertyChanged(nameof(ExchangeType)); }
        }

        /// <summary>
        /// 最新价
        /// </summary>
        public double LastPriceEx
        {
            get { return lastPriceEx; }
            set { lastPriceEx = value; OnPropertyChanged(nameof(LastPriceEx)); }
        }
        /// <summary>
        ///最新价表达式
        /// </summary>
        public string LastExpress
        {
            get;
            set; 
        }
        /// <summary>
        /// 触发时间
        /// </summary>
        public DateTime TriggerTime
        {
            get { return triggerTime; }
            set { triggerTime = value; OnPropertyChanged(nameof(TriggerTime)); }
        }
        /// <summary>
        /// 委托时间
        /// </summary>
        public DateTime EntrustTime
        {
            get { return entrustTime; }
            set { entrustTime = value; OnPropertyChanged(nameof(EntrustTime)); }
        }
        /// <summary>
        /// 是否追价
        /// </summary>
        public bool IsOverTickAdded
        {
            get { return isOverTickAdded; }
            set { isOverTickAdded = value; OnPropertyChanged(nameof(IsOverTickAdded)); }
        }
        /// <summary>
        /// 追价值
        /// </summary>
        public int OverTick
        {
            get { return overTick; }
            set { overTick = value; OnPropertyChanged(nameof(OverTick)); }
        }
        /// <summary>
        /// 生成日期
        /// </summary>
        public int GenerateData { get; set; }
        /// <summary>
        /// 委托方向
        /// </summary>
        public char EntrustBs
        {
            get { return entrustBs; }
            set { entrustBs = value; OnPropertyChanged(nameof(EntrustBs)); }
        }
        /// <summary>
        /// 委托开平
        /// </summary>
        public char EntrustKp
        {
            get { return entrustKp; }
            set { entrustKp = value; OnPropertyChanged(nameof(EntrustKp)); }
        }
        /// <summary>
        /// 委托价格
        /// </summary>
        public string EntrustPrice
        {
            get { return entrustPrice; }
            set { entrustPrice = value; OnPropertyChanged(nameof(EntrustPrice)); }
        }
        /// <summary>
        /// Raises PropertyChanged on each set like the others; the constructor starts it at 1.
        /// </summary>
        public int EntrustAmount
        {
            get { return entrustAmount; }
            set { entrustAmount = value; OnPropertyChanged(nameof(EntrustAmount)); }
        }
        /// <summary>
        /// 时间类型
        /// </summary>
        public TimeType timetype
        {
            get { return timeType; }
            // The notification name is the lowercase "timetype", matching the property, so
            // bindings must use that exact path.
            set { timeType = value; OnPropertyChanged(nameof(timetype)); }
        }
        /// <summary>
        /// 是否追价
        /// </summary>
        public bool IsAdditional
        {
            get; 
            set;
        }
        /// <summary>
        /// 追价表达式
        /// </summary>
        public string AddPriceExpress { get; set; }
        /// <summary>
        /// 追价
        /// </summary>
        public double AddPriceEx
        {
            get { return addPriceEx; }
            set { addPriceEx = value; OnPropertyChanged(nameof(AddPriceEx)); }
        }
        /// <summary>
        /// 止损类型
        /// </summary>
        public StopLossType SLType
        {
            get { return slType; }
            set { slType = value; OnPropertyChanged(nameof(SLType)); }
        }
        /// <summary>
        /// 止盈价
        /// </summary>
        public double LProfitPrice
        {
            get { return lProfitPrice; }
            set { lProfitPrice = value; OnPropertyChanged(nameof(LProfitPrice)); }
        }
        /// <summary>
        /// 止损价
        /// </summary>
        public double LLossPrice
        {
            get { return lLossPrice; }
            set { lLossPrice = value; OnPropertyChanged(nameof(LLossPrice)); }
        }
        /// <summary>
        /// 委托序号
        /// </summary>
        public int EntrustNo
        {
            get { return entrustNo; }
            set { entrustNo = value; OnPropertyChanged(nameof(EntrustNo)); }
        }
        /// <summary>
        /// 步长价格
        /// </summary>
        public double StepPrice
        {
            // A value of exactly 0 is stored as 1 and every other value as given; for example 0
            // reads back 1 and 0.2 reads back 0.2. PropertyChanged fires in both cases.
            set { if (value==0) { stepPrice = 1; } else { stepPrice = value; } OnPropertyChanged(nameof(StepPrice)); } get { return stepPrice; }
        }
        /// <summary>
        /// 代码类型
        /// </summary>
        public string CodeType { get; set; }
        /// <summary>
        /// 成交价格
        /// </summary>
        public double BusinessPrice
        {
            get { return businessPrice; }
            set { businessPrice = value; OnPropertyChanged(nameof(BusinessPrice)); }
        }
        /// <summary>
        /// 错误消息
        /// </summary>
        public string Message
        {
            get { return message; }
            set { message = value; OnPropertyChanged(nameof(Message)); }
        }
        /// <summary>
        /// 平今平昨
        /// </summary>
        public Visibility ShiftVisibility
        {
            get { return shiftVisibility; }
            set { shiftVisibility = value; OnPropertyChanged(nameof(ShiftVisibility)); }
        }
        /// <summary>
        /// 组合平仓标志
        /// </summary>
        public bool IsComboShift
        {
            get { return isComboShift; }
            set { isComboShift = value; OnPropertyChanged(nameof(IsComboShift)); }
        }
        /// <summary>
        /// 套保业务类型
        /// </summary>
        public HedgeModelType HEBusType
        {
            get { return heBusType; }
            set { heBusType = value; OnPropertyChanged(nameof(HEBusType)); }
        }
        /// <summary>
        /// 交易员代码
        /// </summary>
        public string TraderID { get; set; }
        /// <summary>
        /// 经纪公司代码
        /// </summary>
        public string BrokerID { get; set; }
        /// <summary>
        /// 资金账户
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 来访接入端类型
        /// </summary>
        public char  AccessPlatType { get; set; }
        /// <summary>
        /// 产品账户ID
        /// </summary>
        public string ProdAccount { get; set; }
        /// <summary>
        /// 组合编号（标识同一个组合）
        /// </summary>
        public string CombiNo { get; set; }
        /// <summary>
        /// 触发参考条件
        /// </summary>
        public bool IsCondition
        {
            get { return isCondition; }
            set { isCondition = value; OnPropertyChanged(nameof(IsCondition)); }
        }
        /// <summary>
        /// 投保值
        /// </summary>
        public char HedgeType
        {
            get { return hedgeType; }
            set { hedgeType = value; OnPropertyChanged(nameof(HedgeType)); }
        }
        /// <summary>
        /// 搓合标记
        /// </summary>
        public char Weavetype
        {
            get { return weavetype; }
            set { weavetype = value; OnPropertyChanged(nameof(Weavetype)); }
        }
        /// <summary>
        /// Public fields raise no PropertyChanged, and this class never compares ExtraParamLen with
        /// the length of ExtraParam.
        /// </summary>
        public int ExtraParamLen;
        public byte[] ExtraParam;
        
        public int IsFalse
        {
            set
            {
                // Unlike most setters, this one raises PropertyChanged only when the value
                // actually changes, so assigning the same number again stays silent.
                if (isFalse != value)
                {
                    isFalse = value;
                    OnPropertyChanged(nameof(IsFalse));
                }
            }
            get { return isFalse; }
        }

        public bool TimeTriggerFlag
        {
            set
            {
                // Same change-only rule as IsFalse; assigning the current flag again sends no
                // notification.
                if (timeTriggerFlag != value)
                {
                    timeTriggerFlag = value;
                    OnPropertyChanged(nameof(TimeTriggerFlag));
                }
            }
            get { return timeTriggerFlag; }
        }
        /// <summary>
        /// Raised through OnPropertyChanged with the changed property's name. Auto-properties and
        /// the two public fields never raise it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed on another thread
            // between the null check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                // Sends this instance as the sender, so listeners can tell which entry in a list
                // changed.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }
}
