/*
 * Holds one trading instruction: its identifiers, basis prices, price settings and progress
 * counters, plus the collections that track its leg requests, orders, trades, failures and
 * sub-instructions. The constructor creates every collection and sets the defaults, so callers can
 * add entries right after construction. Six properties (BusBasis, Status, Percent, TradeAmount,
 * WithDrawAmount, FailAmount) raise PropertyChanged when set, so a bound view can refresh; the
 * others change without notice. OrderAmount and FailAmount are not stored but computed from the
 * counts of ReqList and FailDict.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using Prironor.DataModel.BusinessFrame;
using Prironor.DataModel.Request;
using System.ComponentModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 交易指令
    /// </summary>
    public class Instruction : INotifyPropertyChanged, IRequest
    {
        #region 私有属性

        private string _CmdId;
        private string _UserId;
        private string _ArbId;
        private string _ArbCmdId;
        private string _ArbName;
        private double _basis;
        private double _Busbasis;
        private int _count;
        private PriceType _PT;
        private CombAction _action;
        private InsStatus _status;
        private double _percent;
        /// <summary>
        /// Some backing fields have names that differ from their properties: _Id backs RequestID,
        /// _flag backs CheckNum and _Addictional backs AdditionalPrice.
        /// </summary>
        private int _Id;
        private int _BatchNo;
        private int _TraderAmount;
        private int _WithDrawAmount;
        private bool _AutoBasisWithDrawal;
        private CombinationType _CombType;
        private double _WEtime;
        private double _flag;
        private PriceType _Addictional;
        private InsType _InsType;
        private bool _SaveFlag;
        private double _AllowLoss;
        private int _CntBus;
        private List<ReqEntrustField> _ReqList;
        private Dictionary<string, TradeParam> _ParamDict;
        /// <summary>
        /// 委托集合
        /// </summary>
        public ConcurrentDictionary<string, RspQryOrder> OrderDict;
        /// <summary>
        /// Two-level map: each outer string key leads to its own inner map of string keys to
        /// RspQryBusiness records. An inner map has to exist under an outer key before records can
        /// be stored beneath it.
        /// </summary>
        private ConcurrentDictionary<string, ConcurrentDictionary<string, RspQryBusiness>> _TradeDict;
        /// <summary>
        /// 失败集合
        /// </summary>
        public ConcurrentDictionary<string, RspEntrust> FailDict;
        private ConcurrentDictionary<string, SubInstruction> _SubInsDict;

        #endregion //私有属性

        public string CmdId
        {
            get { return _CmdId; }
            set { _CmdId = value; }
        }

        public string UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }

        public string ArbId
        {
            get { return _ArbId; }
            set { _ArbId = value; }
        }

        public string CombArbCmdId
        {
            get { return _ArbCmdId; }
            set { _ArbCmdId = value; }
        }

        public string ArbName
        {
            get { return _ArbName; }
            set { _ArbName = value; }
        }

        public double ArbBasis
        {
            get { return _basis; }
            set { _basis = value; }
        }

        /// <summary>
        /// 基差委托价格
        /// </summary>
        public double BusBasis
        {
            get { return _Busbasis; }
            // The field is set before the event is raised, so a handler that reads BusBasis sees
            // the new value. The event fires even when the assigned value equals the old one.
            set { _Busbasis = value; RaiseProEvent("BusBasis"); }
        }

        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }

        public PriceType PT
        {
            get { return _PT; }
            set { _PT = value; }
        }

        public CombAction ArbAction
        {
            get { return _action; }
            set { _action = value; }
        }

        public InsStatus Status
        {
            get { return _status; }
            set { _status = value; RaiseProEvent("Status"); }
        }

        public double Percent
        {
            get { return _percent; }
            set { _percent = value; RaiseProEvent("Percent"); }
        }

        public int RequestID
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public int BatchNo
        {
            get { return _BatchNo; }
            set { _BatchNo = value; }
        }

        /// <summary>
        /// Always equals ReqList.Count, so three entries in ReqList give 3. The setter ignores its
        /// value, so assigning has no effect.
        /// </summary>
        public int OrderAmount
        {
            get { return ReqList.Count; }
            set {  }
        }

        /// <summary>
        /// 总成交手数
        /// </summary>
        public int TradeAmount
        {
            get { return _TraderAmount; }
            set { _TraderAmount = value; RaiseProEvent("TradeAmount"); }
        }

        public int WithDrawAmount
        {
            get { return _WithDrawAmount; }
            set { _WithDrawAmount = value; RaiseProEvent("WithDrawAmount"); }
        }

        public int FailAmount
        {
            // Read live from FailDict.Count, so it grows as entries are added to FailDict.
            get { return FailDict.Count; }
            // Stores nothing. Assigning any value only raises PropertyChanged for FailAmount, so
            // listeners re-read the count, for example after an entry has been added to FailDict.
            set { RaiseProEvent("FailAmount"); }
        }

        /// <summary>
        /// 是否启用跟随指令下单策略
        /// </summary>
        public bool AutoBasisWithDrawal
        {
            get { return _AutoBasisWithDrawal; }
            set { _AutoBasisWithDrawal = value; }
        }

        public CombinationType CombType
        {
            get { return _CombType; }
            set { _CombType = value; }
        }
        /// <summary>
        /// 启动监听时间(s)
        /// </summary>
        public double WEtime
        {
            get { return _WEtime; }
            set { _WEtime = value; }
        }
        /// <summary>
        /// 检查间隔(s)
        /// </summary>
        public double CheckNum
        {
            // Reads and writes the field _flag, the same double under a different name.
            get { return _flag; }
            set { _flag = value; }
        }
        /// <summary>
        /// 附加价
        /// </summary>
        public PriceType AdditionalPrice
        {
            get { return _Addictional; }
            set { _Addictional = value; }
        }

        public InsType InstructionType
        {
            get { return _InsType; }
            set { _InsType = value; }
        }
          /// <summary>
        /// 定边指令是否保存
        /// </summary>
        public bool SaveFlag
        {
            get { return _SaveFlag; }
            set { _SaveFlag = value; }
        }
        /// <summary>
        /// 允许损失点
        /// </summary>
        public double AllowLoss
        {
            get { return _AllowLoss; }
            set { _AllowLoss = value; }
        }
        /// <summary>
        /// 单边指令手数
        /// </summary>
        public int CustomBusAmount
        {
            get { return _CntBus; }
            set { _CntBus = value; }
        }
        /// <summary>
        /// 套利各腿委托记录
        /// </summary>
        public List<ReqEntrustField> ReqList
        {
            get { return _ReqList; }
            set { _ReqList = value; }
        }
        /// <summary>
        /// 套利配置信息
        /// </summary>
        public Dictionary<string, TradeParam> ParamDict
        {
            get { return _ParamDict; }
            set { _ParamDict = value; }
        }
        /// <summary>
        /// 成交记录集合
        /// </summary>
        public ConcurrentDictionary<string, ConcurrentDictionary<string, RspQryBusiness>> TradeDict
        {
            get { return _TradeDict; }
            set { _TradeDict = value; }
        }

        public ConcurrentDictionary<string, SubInstruction> SubInsDict
        {
            get { return _SubInsDict; }
            set { _SubInsDict = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public Instruction()
        {
            // Goes through the Status setter and so calls RaiseProEvent. No handler can be
            // attached yet, so no event is raised here.
            Status = InsStatus.未报;
            // Every collection is created here, so a fresh instance reports 0 for OrderAmount and
            // FailAmount instead of failing on a missing collection.
            ReqList = new List<ReqEntrustField>();
            ParamDict = new Dictionary<string, TradeParam>();
            OrderDict = new ConcurrentDictionary<string, RspQryOrder>();
            TradeDict = new ConcurrentDictionary<string, ConcurrentDictionary<string, RspQryBusiness>>();
            FailDict = new ConcurrentDictionary<string, RspEntrust>();
            SubInsDict = new ConcurrentDictionary<string, SubInstruction>();
            // Per the WEtime comment, the listening start time defaults to 6 seconds.
            WEtime = 6;
            AdditionalPrice = PriceType.RivalPx;
            // New instructions default to InsType.DrawalAndPrice, with automatic basis withdrawal
            // off and SaveFlag on. Callers change these after construction.
            InstructionType = InsType.DrawalAndPrice;
            AutoBasisWithDrawal = false;
            SaveFlag = true;
            // Starts at double.MaxValue, the largest double, not 0.
            AllowLoss = double.MaxValue;
        }

        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaiseProEvent(string propertyName)
        {
            // Checks for subscribers first. With none, PropertyChanged is null and the call is
            // skipped.
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
