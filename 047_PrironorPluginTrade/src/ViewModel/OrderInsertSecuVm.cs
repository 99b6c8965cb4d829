/*
 * Backs a WPF order-entry panel for instruments whose exchange type is "CF" or "SG", from choosing
 * an account and code through pricing to sending orders. Codes come from PublicDataService, and
 * the event aggregator delivers selections, clicked prices and user switches to the MsgHandle
 * overloads. When CodeCheckedCommand confirms a code, the quote subscription moves to it, amounts
 * are reset, the price-type list and steps are adjusted, and a price is filled in. Quote pushes
 * flow into UpdateWithHq, while direction and price changes call QueryEnableAmount, whose
 * asynchronous reply sets MaxAmount on the UI thread. Buy and sell commands go through DoEntrust,
 * which validates, may ask for confirmation, splits the order and sends each part, with several
 * private flags whose behaviour depends on call order.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Prironor.Common.Config;
using Prironor.Common.Utilities;
using System.Windows.Input;
using Prironor.DataModel.Common;
using Prironor.Common.Extend;
using Prironor.Plugin.Trade;
using Prironor.Common.Converters;
using Prironor.Common.Public;
using Prironor.Plugin.Trade.View;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// OrderInsertSecuVm
    /// </summary>
    public partial class OrderInsertSecuVm : INotifyPropertyChanged, HSUCF.WPF.Core.IHandle<EntrustHq>, HSUCF.WPF.Core.IHandle<BSPrice>, HSUCF.WPF.Core.IHandle<UserSwitch>, IQuoteSubscriber
    {
        /// <summary>
        /// Handle passed to ReqSubHq and ReqCancelSubHq in CodeChecked; its QuotePushReceived event
        /// forwards pushed snapshots to HQSnapshotRecv.
        /// </summary>
        private QuoteSubscriber _quoteSubscriber;
        public QuoteSubscriber QuoteSubscriber
        {
            get { return _quoteSubscriber; }
            set { _quoteSubscriber = value; }
        }
        public PromptMessage HintVm;

        /// <summary>
        /// Two extra price types that SetPriceType adds to PriceTypes for "CF" and removes for
        /// "SG".
        /// </summary>
        private List<ListDisplayItem> _hsPriceTypes = new List<ListDisplayItem>();
        /// <summary>
        /// Five extra price types that SetPriceType adds to PriceTypes for "SG" and removes for
        /// "CF".
        /// </summary>
        private List<ListDisplayItem> _setVolDisplayItems = new List<ListDisplayItem>();

        /// <summary>
        /// Expected PriceTypes sizes: 3 base items + 2 = 5 for "CF", 3 + 5 = 8 for "SG".
        /// SetPriceType compares against these to tell whether the list already has the right
        /// shape.
        /// </summary>
        private readonly int _cfPriceTypeCount = 5;
        private readonly int _sgPriceTypeCount = 8;

        /// <summary>
        /// Fixed request ID stamped on outgoing entrust requests and on the published RspCheckCode.
        /// RspEntrustRecv ignores responses carrying any other ID, because the notice event is
        /// shared.
        /// </summary>
        private int iRequestID = -100022;
        /// <summary>
        /// Tag for check-amount requests. RspCheckAmountRecv drops replies with a different ID,
        /// since RspCheckAmountNotice is a shared singleton event.
        /// </summary>
        private int checkAmountRequestID = -300101;

        /// <summary>
        /// Raised while a code is being applied from a message or a confirmation. OnCodeConfirm
        /// clears it again unless one of the two first-selection flags below is set.
        /// </summary>
        private bool _codeChecked;
        /// <summary>
        /// True only for the duration of MsgHandle(ReqEntrustField), so OnCodeConfirm can tell it
        /// is running inside that selection.
        /// </summary>
        private bool bFirstSelectedCodeByMM;
        /// <summary>
        /// True only for the duration of MsgHandle(EntrustHq), checked by OnCodeConfirm in the same
        /// way.
        /// </summary>
        private bool bFirstSelectedCodeByEntrustHq;
        /// <summary>
        /// Armed by OnCodeConfirm. The first later EntrustPrice change to a positive value fires
        /// one QueryEnableAmount and disarms it.
        /// </summary>
        private bool clearPriceRecord;
        /// <summary>
        /// Lets UpdateWithHq write LastPx for price type '0' once. UpdateWithMemHq re-arms it.
        /// </summary>
        private bool fillLastPrice = true;
        /// <summary>
        /// Set when an incoming price forces price type '0'. The next SelectedCode assignment
        /// consumes it and switches back to '1'.
        /// </summary>
        private bool isPriceTypeNeedChange;
        /// <summary>
        /// True while MsgHandle(EntrustHq) is selecting a code. CodeChanged publishes nothing while
        /// it is set.
        /// </summary>
        private bool isSynDt;

        /// <summary>
        /// 构造函数
        /// </summary>
        public OrderInsertSecuVm()
        {
            //设置数量
            _hsPriceTypes.Add(new ListDisplayItem() { CharKey = '3', StringValue = ResourceUtility.LoadString("IDS_Plugin_Trade_ShangHQicn") });
            _hsPriceTypes.Add(new ListDisplayItem() { CharKey = '4', StringValue = ResourceUtility.LoadString("IDS_Plugin_Trade_JiShOicn") });
            // The volume items are kept aside here and only enter PriceTypes through SetPriceType
            // when an "SG" code is confirmed.
            _setVolDisplayItems.Add(new ListDisplayItem() { CharKey = 'Q', StringValue = "设1000手" });
            _setVolDisplayItems.Add(new ListDisplayItem() { CharKey = 'S', StringValue = "设2000手" });
            _setVolDisplayItems.Add(new ListDisplayItem() { CharKey = '7', StringValue = "设5000手" });
            _setVolDisplayItems.Add(new ListDisplayItem() { CharKey = '6', StringValue = "设10000手" });
            _setVolDisplayItems.Add(new ListDisplayItem() { CharKey = '8', StringValue = ResourceUtility.LoadString("IDS_Plugin_Trade_JiShOicn") });

            // PriceTypes starts with the three base items '0', '1' and '2'. The exchange-specific
            // groups are appended later.
            PriceTypes = new ObservableCollection<ListDisplayItem>();

            PriceTypes.Add(new ListDisplayItem() { CharKey = '0', StringValue = ResourceUtility.LoadString("IDS_Plugin_Trade_FiveLimOicn") });
            PriceTypes.Add(new ListDisplayItem() { CharKey = '1', StringValue = ResourceUtility.LoadString("IDS_Plugin_Trade_LimOcn") });
            PriceTypes.Add(new ListDisplayItem() { CharKey = '2', StringValue = ResourceUtility.LoadString("IDS_Plugin_Trade_CurCcn") });

            // '1' is the default price type. UpdateWithHq fills it with the opposite side of the
            // book.
            SelectedPriceType = PriceTypes.FirstOrDefault(x => x.CharKey == '1');

            AllCode = new ObservableCollection<RspQryHQSnapshot>();
            // AllCode must exist before this call, because InitAllMarketCode compares counts
            // against AllCode.Count.
            InitAllMarketCode();

            // 买卖方向
            EntrustBs = '1';
            // 委托价格
            EntrustPrice = 0;
            // 锁定
            Locked = false;
            // 可委托数量
            MaxAmount = 0;

            // Only BusiSecu accounts are offered. Assigning the first one runs the BindUserBase
            // setter, which reloads the code list when the value differs from null.
            BindUserBases = new ObservableCollection<UserBase>(
                       ClientService.GetInstance().GetUserBasesByBusiType(BusiType.BusiSecu));
            BindUserBase = BindUserBases.FirstOrDefault();

            //注册事件
            UcfContext.EventAggregator.Subscribe(this);

            QuoteSubscriber = new QuoteSubscriber()
            {
                Subscriber = "OrderInsertSecuVm"
            };
            QuoteSubscriber.QuotePushReceived += HQSnapshotRecv;

            // 下单响应及可委托数量响应事件
            ClientService.GetInstance().RspEntrustNotice += RspEntrustRecv;
            // Both notices are raised for every request made through the singleton, so each
            // handler filters by its own request ID.
            ClientService.GetInstance().RspCheckAmountNotice += RspCheckAmountRecv;
            //合约单位固定为空
            MyContractUnit = "";

            HintVm = new PromptMessage();
            HintVm.Owner = PBoxContext.MainWindow;
        }



        /// <summary>
        /// 析构时取消订阅
        /// </summary>
        ~OrderInsertSecuVm()
        {
            //取消订阅行情
            QuoteSubscriber.QuotePushReceived -= HQSnapshotRecv;
            // Detaches the handlers from the ClientService singleton events when the object is
            // finalized.
            ClientService.GetInstance().RspQryHQSnapshotNotify -= HQSnapshotRecv;
            ClientService.GetInstance().RspEntrustNotice -= RspEntrustRecv;
            ClientService.GetInstance().RspCheckAmountNotice -= RspCheckAmountRecv;
        }

        #region "属性定义"

        private ObservableCollection<UserBase> _userBases;
        /// <summary>
        /// 所有资金账户
        /// </summary>
        public ObservableCollection<UserBase> BindUserBases
        {
            get { return _userBases; }
            set { _userBases = value; RaisePropertyChanged("BindUserBases"); }
        }

        private UserBase _userBase;
        /// <summary>
        /// 资金账户
        /// </summary>
        public UserBase BindUserBase
        {
            get { return _userBase; }
            set
            {
                // Only a real change notifies and reloads codes, so reassigning the same account
                // does nothing.
                if (_userBase != value)
                {
                    _userBase = value;
                    RaisePropertyChanged("BindUserBase");
                    ChangeExchangeType();
                }
            }
        }

        private void ChangeExchangeType()
        {
            // The reload does not depend on the account: InitAllMarketCode replaces the list only
            // when more "CF"/"SG" codes are available than are shown.
            InitAllMarketCode();
        }

        private bool _locked = false;
        /// <summary>
        /// 锁定
        /// </summary>
        public bool Locked
        {
            get { return _locked; }
            set { _locked = value; RaisePropertyChanged("Locked"); }
        }

        /// <summary>
        /// 锁定命令
        /// </summary>
        public ICommand LockCommand
        {
            // Each read creates a new RelayCommand around Lock.
            get { return new RelayCommand(Lock); }
        }

        private ObservableCollection<RspQryHQSnapshot> _allCode;
        /// <summary>
        /// 所有代码
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> AllCode
        {
            get { return _allCode; }
            set
            {
                _allCode = value;
                RaisePropertyChanged("AllCode");
            }
        }

        private RspQryHQSnapshot _selectedCode;
        /// <summary>
        /// 选中的代码
        /// </summary>
        public RspQryHQSnapshot SelectedCode
        {
            get { return _selectedCode; }
            set
            {
                // Notification fires only on change, but the price-type check below runs on every
                // assignment, including null and repeated values.
                if (_selectedCode != value)
                {
                    _selectedCode = value;
                    RaisePropertyChanged("SelectedCode");
                }

                // After a clicked price switched the type to '0' (MsgHandle(BSPrice) or the
                // EntrustPrice setter), the next code selection returns it to '1'. Any other type
                // is left alone.
                if (isPriceTypeNeedChange)
                {
                    isPriceTypeNeedChange = false;
                    //修改买卖价类型：当前为市价时，修改为限价
                    if (SelectedPriceType.CharKey == '0')
                    {
                        SelectedPriceType = PriceTypes.FirstOrDefault(x => x.CharKey == '1');
                    }
                }
            }
        }

        /// <summary>
        /// Default caption until OnCodeConfirm replaces it with the confirmed snapshot's CodeName.
        /// </summary>
        private string _codeName = ResourceUtility.LoadString("IDS_Plugin_Trade_CodeName");
        /// <summary>
        /// 代码名称
        /// </summary>
        public string CodeName
        {
            get { return _codeName; }
            set { _codeName = value; RaisePropertyChanged("CodeName"); }
        }

        private string _myContractUnit;
        public string MyContractUnit
        {
            get { return _myContractUnit; }
            set { _myContractUnit = value; RaisePropertyChanged("MyContractUnit"); }
        }
        /// <summary>
        /// 全仓命令
        /// </summary>
        public ICommand P100Command
        {
            get { return new RelayCommand(P100); }
        }

        /// <summary>
        /// 70%命令
        /// </summary>
        public ICommand P70Command
        {
            get { return new RelayCommand(P70); }
        }

        /// <summary>
        /// 半仓命令
        /// </summary>
        public ICommand P50Command
        {
            get { return new RelayCommand(P50); }
        }

        /// <summary>
        /// 30%命令
        /// </summary>
        public ICommand P30Command
        {
            get { return new RelayCommand(P30); }
        }

        /// <summary>
        /// 检查代码命令
        /// </summary>
        public ICommand CheckCodeCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                });
            }
        }

        /// <summary>
        /// 代码选择改变
        /// </summary>
        private void CodeChanged(RspQryHQSnapshot code)
        {
            //请求合约
            RspCheckCode rsp = new RspCheckCode();
            // Builds a successful RspCheckCode from the snapshot, tagged with iRequestID and
            // ErrorNo 0, and broadcasts it on the event aggregator for other listeners.
            rsp.EntrustCode = code.Code;
            rsp.PriceStep = code.TickSize;
            rsp.ExchangeType = code.ExchangeType;
            rsp.LastPrice = code.LastPx;
            rsp.RequestID = iRequestID;
            rsp.ErrorNo = 0;
            //不在同步期间
            if (!isSynDt)
            {
                isSynDt = false;
                UcfContext.EventAggregator.Publish(rsp);
            }
        }

        /// <summary>
        /// 代码验证事件
        /// </summary>
        public ICommand CodeCheckedCommand
        {
            get { return new RelayCommand<object>(CodeChecked); }
        }

        //实时行情
        internal RspQryHQSnapshot CurrentHQ = null;
        /// <summary>
        /// 代码确认
        /// </summary>
        private void OnCodeConfirm(RspQryHQSnapshot hqSnapshot)
        {
            // Stores the confirmed snapshot in CurrentHQ. CodeChecked compares against it by
            // reference to decide whether a later confirmation is a new code.
            _codeChecked = true;
            CurrentHQ = hqSnapshot;

            // Armed before prices are filled, so the first positive price written by
            // UpdateWithMemHq triggers the enable-amount query for the new code.
            clearPriceRecord = true;
            CodeName = CurrentHQ.CodeName;

            // Old amounts are cleared, so figures for the previous code never show against the new
            // one.
            MaxAmount = 0;
            EntrustAmount = 0;

            // Runs before UpdateWithMemHq because it may reset the type to '1', and the type
            // decides which quote side becomes the price.
            SetPriceType(hqSnapshot.ExchangeType);

            CodeChanged(hqSnapshot);

            SynStep(hqSnapshot);

            //更新行情 
            UpdateWithMemHq();

            SecuTradeHQCode code = new SecuTradeHQCode() { HQ = hqSnapshot };
            // Tells other listeners which snapshot the panel now trades.
            UcfContext.EventAggregator.Publish(code);

            // _codeChecked stays true only when the confirmation happens inside one of the
            // MsgHandle selections.
            if (!(bFirstSelectedCodeByMM || bFirstSelectedCodeByEntrustHq))
            {
                _codeChecked = false;
            }
        }

        #endregion

        #region "功能查询"


        /// <summary>
        /// 初始化全部市场代码
        /// </summary>
        internal void InitAllMarketCode()
        {
            // Takes every known code and keeps only exchange types "CF" and "SG".
            List<RspQryHQSnapshot> newCodes = PublicDataService.GetInstance().GetAllMarketCode().ToList().Where(x => x.ExchangeType == "CF" || x.ExchangeType == "SG").ToList();

            //有新增代码时才刷新界面
            if (newCodes.Count > AllCode.Count)
            {
                // Clearing the selection first also runs the SelectedCode setter's price-type
                // check with null.
                SelectedCode = null;
                AllCode.Clear();
                foreach (var code in newCodes)
                {
                    AllCode.Add(code);
                }
            }
        }

        /// <summary>
        /// 查询可委托数量
        /// </summary>
        internal void QueryEnableAmount()
        {
            // Nothing is queried until a code is selected.
            if (SelectedCode == null)
            {
                return;
            }

            //卖出：取持仓可用数量
            if (EntrustBs == '2')
            {
                List<RspQryHold> holds = ClientService.GetInstance().GetHoldByUserBase(BindUserBase, BindUserBase?.TraderID);
                // Matches on exchange type, code and fund account through IsSelectedHold.
                RspQryHold hold = holds.FirstOrDefault(IsSelectedHold);
                if (hold != null)
                {
                    // Negative available amounts show as 0. InvokeOnUi is used because this method
                    // also runs from response handlers off the UI thread.
                    InvokeOnUi(() => MaxAmount = hold.EnableAmount < 0 ? 0 : hold.EnableAmount);
                    return;
                }
                InvokeOnUi(() => MaxAmount = 0);
            }
            else
            {
                // For buys and any other direction, the server computes the amount. The reply
                // arrives asynchronously in RspCheckAmountRecv.
                ReqCheckAmountField req = new ReqCheckAmountField()
                {
                    RequestID = checkAmountRequestID,
                    EntrustCode = SelectedCode.Code,
                    ExchangeType = SelectedCode.ExchangeType,
                    EntrustBs = EntrustBs,
                    EntrustPrice = EntrustPrice < 1e-6 ? SelectedCode.LastPx : EntrustPrice,
                    EntrustProp = GetPriceType()
                };
                ClientService.GetInstance().ReqCheckAmount(req, BindUserBase);
            }
        }

        /// <summary>
        /// 可委托数量响应
        /// </summary>
        private void RspCheckAmountRecv(RspCheckAmount rsp)
        {
            if (rsp.RequestID != checkAmountRequestID)
            {
                return;
            }

            // Any error blanks both tips and zeroes MaxAmount.
            if (rsp.ErrorNo != 0)
            {
                InvokeOnUi(ClearAmountTip);
                return;
            }

            InvokeOnUi(() =>
            {
                // A negative EnableAmount blanks both tips, while MaxAmount still takes the raw
                // value.
                EnableAmountTip = rsp.EnableAmount < 0 ? string.Empty : rsp.EnableAmount.ToString();
                OpenAmountTip = rsp.EnableAmount < 0 ? string.Empty : rsp.EnableAmount.ToString();
                MaxAmount = rsp.EnableAmount;
            });
        }

        #endregion

        #region "买卖价数量"

        private char _entrustBs;
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs
        {
            get { return _entrustBs; }
            set
            {
                // Changing direction ('1' buy, '2' sell) re-queries the available amount. The
                // constructor's '1' returns early because no code is selected yet.
                if (_entrustBs != value)
                {
                    _entrustBs = value;
                    RaisePropertyChanged("EntrustBs");
                    QueryEnableAmount();
                }
            }
        }

        private double _entrustPrice;
        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice
        {
            get { return _entrustPrice; }
            set
            {
                // Exact double comparison, so rewriting the same price raises nothing and skips
                // the logic below.
                if (_entrustPrice != value)
                {
                    _entrustPrice = value;
                    RaisePropertyChanged("EntrustPrice");
                    // Looks at the immediate caller's method name. A direct call from a method
                    // named MsgHandle or PublishRule switches the type to '0' and arms
                    // isPriceTypeNeedChange.
                    var stackFrame = new System.Diagnostics.StackTrace().GetFrame(1);
                    var methodName = stackFrame.GetMethod().Name;
                    if (methodName == "MsgHandle" || methodName == "PublishRule")
                    {
                        if (SelectedPriceType.CharKey != '0')
                        {
                            SelectedPriceType = PriceTypes.FirstOrDefault(x => x.CharKey == '0');
                            isPriceTypeNeedChange = true;
                        }
                    }

                    // Example: after a code confirm sets clearPriceRecord, UpdateWithHq writes
                    // 12.5, so QueryEnableAmount runs once. Later price changes do not re-query
                    // here.
                    if (clearPriceRecord && EntrustPrice > 0)
                    {
                        clearPriceRecord = false;
                        QueryEnableAmount();
                    }
                }


            }
        }

        /// <summary>
        /// Default step until SynStep replaces it on code confirmation.
        /// </summary>
        private decimal _priceStep = 0.1m;
        /// <summary>
        /// 价格步长
        /// </summary>
        public decimal PriceStep
        {
            get { return _priceStep; }
            set { _priceStep = value; RaisePropertyChanged("PriceStep"); }
        }

        private ListDisplayItem _selectedPriceType;
        /// <summary>
        /// 委托价格类型
        /// </summary>
        public ListDisplayItem SelectedPriceType
        {
            get { return _selectedPriceType; }
            set
            {
                // Reference comparison. The setter alone does not refresh prices;
                // PriceTypeChangedCommand does.
                if (_selectedPriceType != value)
                {
                    _selectedPriceType = value;
                    RaisePropertyChanged("SelectedPriceType");
                }
            }
        }

        private ObservableCollection<ListDisplayItem> _priceTypes;
        /// <summary>
        /// 价格类型
        /// </summary>
        public ObservableCollection<ListDisplayItem> PriceTypes
        {
            get { return _priceTypes; }
            set
            {
                if (_priceTypes != value)
                {
                    _priceTypes = value;
                    RaisePropertyChanged("PriceTypes");
                }
            }
        }

        /// <summary>
        /// 价格类型改变事件
        /// </summary>
        public ICommand PriceTypeChangedCommand
        {
            get { return new RelayCommand(PriceTypeChanged); }
        }

        /// <summary>
        /// 价格类型选择改变
        /// </summary>
        private void PriceTypeChanged()
        {
            // A code and a price type are both needed before the price can be refreshed.
            if (SelectedCode == null)
            {
                return;
            }

            if (SelectedPriceType == null)
            {
                return;
            }

            // Fetches the latest quote with an empty exchange argument and reprices for the new
            // type, then re-queries the amount, which depends on price and EntrustProp.
            RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(SelectedCode.Code, "");
            UpdateWithHq(hq);
            QueryEnableAmount();
        }

        /// <summary>
        /// Maps the selected key to the EntrustProp string sent with orders and amount checks. For
        /// example 'Q' gives "A", '7' and '6' give "1000", while '0', '1', '2' and unknown keys
        /// give "0".
        /// </summary>
        private string GetPriceType()
        {
            if (SelectedPriceType.CharKey == '3')
            {
                return "A";
            }
            if (SelectedPriceType.CharKey == '4')
            {
                return "B";
            }
            if (SelectedPriceType.CharKey == 'Q')
            {
                return "A";
            }
            if (SelectedPriceType.CharKey == 'S')
            {
                return "B";
            }
            if (SelectedPriceType.CharKey == '7')
            {
                return "1000";
            }
            if (SelectedPriceType.CharKey == '6')
            {
                return "1000";
            }
            if (SelectedPriceType.CharKey == '8')
            {
                return "B";
            }
            return "0";
        }
        #endregion

        private double _upperLimit;
        /// <summary>
        /// 涨停板
        /// </summary>
        public double UpperLimit
        {
            get { return _upperLimit; }
            set
            {
                _upperLimit = value;
                RaisePropertyChanged("UpperLimit");
            }
        }

        private double _downLimit;
        /// <summary>
        /// 跌停板
        /// </summary>
        public double DownLimit
        {
            get { return _downLimit; }
            set { _downLimit = value; RaisePropertyChanged("DownLimit"); }
        }

        /// <summary>
        /// 使用内存行情
        /// </summary>
        public void UpdateWithMemHq()
        {
            if (SelectedCode == null)
            {
                return;
            }

            // Re-arming lets type '0' pick up LastPx once from the stored snapshot of the selected
            // list item.
            fillLastPrice = true;
            UpdateWithHq(SelectedCode);
        }

        /// <summary>
        /// 使用行情
        /// </summary>
        /// <param name="hq"></param>
        public void UpdateWithHq(RspQryHQSnapshot hq)
        {
            if (hq == null)
            {
                return;
            }

            // Casting to int? means a null price type yields null and matches none of the
            // branches, leaving only the limit updates.
            int? key = (int?)SelectedPriceType?.CharKey;
            // Type '0' takes LastPx only once per arming. Later pushes keep whatever price the
            // user or a clicked price set.
            if (key == '0' && fillLastPrice)
            {
                EntrustPrice = hq.LastPx;
                fillLastPrice = false;
            }

            // Limits update for every type, before any early return.
            UpperLimit = hq.UpPx;
            DownLimit = hq.DownPx;

            key = (int?)SelectedPriceType?.CharKey;
            // Type '1' uses the opposite side: buy ('1') takes SalePx, sell ('2') takes BuyPx, and
            // any other direction takes LastPx. Every push overwrites the price.
            if (key == '1')
            {
                //买入
                if (EntrustBs == '1')
                {
                    EntrustPrice = hq.SalePx;
                }
                //卖出
                else if (EntrustBs == '2')
                {
                    EntrustPrice = hq.BuyPx;
                }
                else
                {
                    EntrustPrice = hq.LastPx;
                }
                return;
            }

            key = (int?)SelectedPriceType?.CharKey;
            // Type '2' uses the own side: buy takes BuyPx, sell takes SalePx, and any other
            // direction takes LastPx.
            if (key == '2')
            {
                //买入
                if (EntrustBs == '1')
                {
                    EntrustPrice = hq.BuyPx;
                }
                //卖出
                else if (EntrustBs == '2')
                {
                    EntrustPrice = hq.SalePx;
                }
                else
                {
                    EntrustPrice = hq.LastPx;
                }
                return;
            }

            key = (int?)SelectedPriceType?.CharKey;
            // The listed keys use LastPx, or PrevSettlement when LastPx is below 1e-6, such as 0
            // before the first trade. 'Q' and 'S' are not in this list, so their price is left
            // unchanged.
            if (key == '3' || key == '5' || key == '4' || key == '6' || key == '7' || key == '8' || key == '9')
            {
                //修改委托价格
                EntrustPrice = hq.LastPx < 1e-6 ? hq.PrevSettlement : hq.LastPx;
            }
        }

        #region "委托数量及可开张数"

        private int entrustAmount;
        public int EntrustAmount
        {
            get { return entrustAmount; }
            set
            {
                // Equal values return early without notification.
                if (entrustAmount == value)
                {
                    return;
                }

                entrustAmount = value;
                RaisePropertyChanged("EntrustAmount");
            }
        }

        private string _enableAmountTip;
        /// <summary>
        /// 可委托张数提示
        /// </summary>
        public string EnableAmountTip
        {
            get { return _enableAmountTip; }
            set { _enableAmountTip = value; RaisePropertyChanged("EnableAmountTip"); }
        }

        /// <summary>
        /// 可开张数提示
        /// </summary>
        private string _openAmountTip;
        public string OpenAmountTip
        {
            get { return _openAmountTip; }
            set { _openAmountTip = value; RaisePropertyChanged("OpenAmountTip"); }
        }

        /// <summary>
        /// 可开张数
        /// </summary>
        private int _maxAmount = 0;
        /// <summary>
        /// Base for the P100/P70/P50/P30 ratio commands. QueryEnableAmount and RspCheckAmountRecv
        /// set it.
        /// </summary>
        public int MaxAmount
        {
            get { return _maxAmount; }
            set
            {
                if (_maxAmount != value)
                {
                    _maxAmount = value;
                    RaisePropertyChanged("MaxAmount");
                }
            }
        }

        /// <summary>
        /// 按比例计算委托数量（按整百取整）
        /// </summary>
        private int UpperDivLowerAmount(double toward, int amount)
        {
            // Amounts from 1 to 99 are returned unchanged whatever the ratio, so a small position
            // is never rounded to 0.
            if (amount > 0 && amount < 100)
            {
                return amount;
            }

            // The product is truncated toward zero before rounding.
            int x = (int)(amount * toward);
            int b = x % 100;
            // Ratio 1 rounds down to whole hundreds: 1250 gives 1200. An amount of 0 gives 0.
            if (x == amount)
            {
                return x - b;
            }

            // Other ratios round to the nearest hundred, with exactly 50 going down. For example
            // 1250*0.7=875 gives 900, and 1100*0.5=550 gives 500.
            return x + (b > 50 ? 100 - b : -b);
        }
        /// <summary>
        /// 实时检查保证金
        /// </summary>
        public ICommand CheckAmountCommand
        {
            get { return new RelayCommand(() => { }); }
        }

        /// <summary>
        /// SynStep replaces this with the confirmed snapshot's SharesPerHand.
        /// </summary>
        private decimal amountStep = 1m;
        /// <summary>
        /// 数量步长
        /// </summary>
        public decimal AmountStep
        {
            get { return amountStep; }
            set { amountStep = value; RaisePropertyChanged("AmountStep"); }
        }

        private string buyBtnContent;
        public string BuyBtnContent
        {
            get { return buyBtnContent; }
            set
            {
                buyBtnContent = value;
                RaisePropertyChanged("BuyBtnContent");
            }
        }

        private string saleBtnContent;
        public string SaleBtnContent
        {
            get { return saleBtnContent; }
            set
            {
                saleBtnContent = value;
                RaisePropertyChanged("SaleBtnContent");
            }
        }

        private string dropBtnContent;
        public string DropBtnContent
        {
            get { return dropBtnContent; }
            set
            {
                dropBtnContent = value;
                RaisePropertyChanged("DropBtnContent");
            }
        }


        /// <summary>
        /// Starts hidden.
        /// </summary>
        private Visibility _switchBSVisibility = Visibility.Hidden;
        /// <summary>
        /// 是否显示单腿买卖切换框
        /// </summary>
        public Visibility SwitchBSVisibility
        {
            get { return _switchBSVisibility; }
            set { _switchBSVisibility = value; RaisePropertyChanged("SwitchBSVisibility"); }
        }

        #endregion

        #region "委托相关命令及函数"

        /// <summary>
        /// 立即买入
        /// </summary>
        public ICommand ThreeBuyCommand
        {
            // Each read wraps HsBuy in a new RelayCommand.
            get { return new RelayCommand(HsBuy); }
        }

        /// <summary>
        /// 立即卖出
        /// </summary>
        public ICommand ThreeSaleCommand
        {
            get { return new RelayCommand(HsSale); }
        }

        /// <summary>
        /// 清除
        /// </summary>
        public ICommand ResetCommand
        {
            get { return new RelayCommand(() => { }); }
        }

        /// <summary>
        /// 拆单
        /// <remarks>
        /// 解决大单委托限制
        /// </remarks>
        /// </summary>
        /// <param name="reqEntrust"></param>
        /// <returns></returns>
        private List<int> SplitEntrust(ReqEntrustField reqEntrust)
        {
            // Example: 2500 with MaxLimitedAmount 1000 gives [1000, 1000, 500], and 2000 gives
            // [1000, 1000]. With no code or a limit of 0 or less, the list is the single amount,
            // which may be 0.
            List<int> splitAmounts = new List<int>();
            int entrustAmount = reqEntrust.EntrustAmount;
            if (SelectedCode != null)
            {
                if (SelectedCode.MaxLimitedAmount > 0)
                {
                    //拆成多份
                    while (entrustAmount > SelectedCode.MaxLimitedAmount)
                    {
                        splitAmounts.Add(SelectedCode.MaxLimitedAmount);

                        //减去剩余数
                        entrustAmount -= SelectedCode.MaxLimitedAmount;
                    }
                }
            }

            splitAmounts.Add(entrustAmount);
            return splitAmounts;
        }

        /// <summary>
        /// 执行委托
        /// </summary>
        private void DoEntrust(ReqEntrustField reqEntrust, bool isOpen = true)
        {
            // An empty code, for example when no code is selected, is only logged.
            if (string.IsNullOrEmpty(reqEntrust.EntrustCode))
            {
                NLogger.LogBusiError("确认合约存在：委托代码为空", "");
                return;
            }


            // An account must be bound before sending.
            if (BindUserBase == null)
            {
                HsMessageBox.Show(ResourceUtility.LoadString("IDS_Plugin_Trade_XuanZheZhiOicn"), ResourceUtility.LoadString("IDS_Plugin_Trade_Ol"));
                return;
            }

            // A price below 1e-6 is rejected only for types '0', '1' and '2'. Other types are sent
            // with that price.
            if (reqEntrust.EntrustPrice < 1e-6)
            {
                if (SelectedPriceType.CharKey == '0' || SelectedPriceType.CharKey == '1' || SelectedPriceType.CharKey == '2')
                {
                    HsMessageBox.Show(PBoxContext.MainWindow, ResourceUtility.LoadString("IDS_Plugin_Trade_CurCooicn"), ResourceUtility.LoadString("IDS_Plugin_Trade_Ol"), MessageBoxButton.OK);
                    return;
                }
            }

            // Overwrites the "0" that HsBuy/HsSale set with the prop for the selected type.
            reqEntrust.EntrustProp = GetPriceType();

            // Splitting happens before the prompt, and the dialog shows the full requested amount.
            List<int> splitAmounts = SplitEntrust(reqEntrust);

            string special = ResourceUtility.LoadString("IDS_Plugin_Trade_Aer") + " : " + SelectedPriceType.StringValue;

            // A confirmation dialog appears only while the NewOrderPrompt setting is on.
            if (ConfigManager.GetInstance().BizConfig.NewOrderPrompt)
            {
                PublicDataService.GetInstance().GetCodeType(reqEntrust.EntrustCode, reqEntrust.ExchangeType);
                string bs = EntrustConverter.GetBs(reqEntrust.EntrustBs) as string;

                string text = (ResourceUtility.LoadString("IDS_Plugin_Trade_AreCaO") + " : " + reqEntrust.EntrustCode + " ,")
                              + (ResourceUtility.LoadString("IDS_Plugin_Trade_AreBsO") + " : " + bs + " ,")
                              + (ResourceUtility.LoadString("IDS_Plugin_Trade_AreMeO") + " : " + reqEntrust.EntrustPrice + " ,")
                              + ResourceUtility.LoadString("IDS_Plugin_Trade_AreAmd") + " : " + reqEntrust.EntrustAmount + " ,";
                text += special;
                string prompt = "";

                MTOrderConfirmDialog box = new MTOrderConfirmDialog(Application.Current.FindResource("IDS_Trade_ConfTooltip").ToString(), text, prompt);
                // Closing the dialog with false cancels the whole order, so no part is sent.
                if (box.ShowModal() == false)
                {
                    return;
                }
                // Unchecking "prompt again" switches the setting off, so later orders are sent
                // without a dialog.
                if (box.promptAgain == false)
                {
                    ConfigManager.GetInstance().BizConfig.NewOrderPrompt = false;
                }
            }

            //写下单日志
            NLogger.LogBusiBasic(string.Format(ResourceUtility.LoadString("IDS_Plugin_Trade_TjLogO"),
                        ResourceUtility.LoadString("IDS_Plugin_Trade_Tj"),
                        ResourceUtility.LoadString("IDS_Plugin_Trade_Dj"),
                        reqEntrust.EntrustCode,
                        ResourceUtility.LoadString("IDS_Plugin_Trade_Ch1"),
                        reqEntrust.EntrustPrice,
                        ResourceUtility.LoadString("IDS_Plugin_Trade_Ch2"),
                        EntrustAmount,
                        ResourceUtility.LoadString("IDS_Plugin_Trade_Ch3"),
                        EntrustConverter.GetBs(reqEntrust.EntrustBs),
                        ResourceUtility.LoadString("IDS_Plugin_Trade_Ch4"),
                        EntrustConverter.GetKp(reqEntrust.EntrustKp),
                        ResourceUtility.LoadString("IDS_Plugin_Trade_Ch5"),
                        EntrustConverter.GetSoptHedge(reqEntrust.Hedge),
                        special), "");


            // Every part is sent with the same request object, changing only its amount. One
            // failed part makes isSuccess false, but the remaining parts are still sent.
            bool isSuccess = true;
            foreach (int amount in splitAmounts)
            {
                reqEntrust.EntrustAmount = amount;
                reqEntrust.EntrustReference = string.Empty;
                isSuccess &= ClientService.GetInstance().Entrust(reqEntrust, BindUserBase);
            }

            // The amount is cleared only when every part was accepted and the setting asks for it.
            if (isSuccess && ConfigManager.GetInstance().BizConfig.ResetAmountAfterEntrustSucceed)
            {
                EntrustAmount = 0;
            }
        }

        /// <summary>
        /// 同步价格步长和数量步长
        /// </summary>
        /// <param name="hq"></param>
        private void SynStep(RspQryHQSnapshot hq)
        {
            PriceStep = (decimal)hq.PriceStep;

            // PriceStep ends up as the service's step price for this code and exchange. AmountStep
            // follows the snapshot's shares per hand.
            PriceStep = (decimal)PublicDataService.GetInstance().GetStepPrice(hq.Code, hq.ExchangeType);
            AmountStep = (decimal)hq.SharesPerHand;
        }

        #endregion

        #region "INotifyPropertyChanged成员"
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises on the calling thread, which is why background replies use InvokeOnUi.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region "IQuoteSubscriber 成员"

        /// <summary>
        /// 行情接收事件
        /// </summary>
        /// <param name="value"></param>
        public void HQSnapshotRecv(RspQryHQSnapshot value, bool isPush)
        {
            // Pushes arriving before a code is selected are dropped.
            if (SelectedCode == null)
                return;
            //处理内存行情
            if (value.Code == SelectedCode.Code)
            {
                // Matches on code only, not exchange type. The pushed snapshot reprices according
                // to the current type and direction.
                UpdateWithHq(value);
            }
        }

        /// <summary>
        /// 接收下单响应事件
        /// </summary>
        public void RspEntrustRecv(RspEntrust rsp)
        {
            if (rsp == null)
            {
                return;
            }

            // Only responses tagged with this panel's iRequestID are handled. Each split part can
            // produce its own response.
            if (rsp.RequestID == iRequestID)
            {
                if (rsp.ErrorNo == 0)
                {
                    // The log prefers ArbitCode when present and falls back to EntrustCode.
                    NLogger.LogBusiInfo(LogHelper.BuildMsg(ResourceUtility.LoadString("IDS_Entrust_Rsp") + ResourceUtility.LoadString("IDS_Entrust_Sucesssful") + ResourceUtility.LoadString("IDS_CodeOicn")
                            , string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.EntrustCode : rsp.ArbitCode
                            , ResourceUtility.LoadString("IDS_Entrust_No"), rsp.EntrustNo), "");

                    // A successful order changes capacity, so the available amount is queried
                    // again.
                    QueryEnableAmount();
                }
                else
                {
                    // A failure plays the failure sound and logs ErrorInfo. The amount is not
                    // re-queried.
                    SoundUtility.GetInstance().PlayEntrustFailed();
                    NLogger.LogBusiError(LogHelper.BuildMsg(ResourceUtility.LoadString("IDS_Entrust_Rsp") + ResourceUtility.LoadString("IDS_Entrust_Failure") + ResourceUtility.LoadString("IDS_Entrust_Information"), ResourceUtility.LoadString("IDS_CodeOicn"), string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.EntrustCode : rsp.ArbitCode, "code:" + rsp.ErrorInfo), "");
                }
            }

        }
        #endregion

        #region "IHandle<T> 成员"

        /// <summary>
        /// 代码可见处理程序
        /// </summary>
        /// <param name="value"></param>
        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
            // Only "CF" and "SG" codes are taken, and a locked panel ignores selections.
            if (value.ExchangeType == "HK")
            {
                return;
            }

            if (value.ExchangeType != "CF" && value.ExchangeType != "SG")
            {
                return;
            }

            if (Locked)
            {
                return;
            }

            // These flags mark the synchronization window. Every exit below clears isSynDt again.
            _codeChecked = true;
            bFirstSelectedCodeByEntrustHq = true;
            isSynDt = true;

            //value为空的情不选中任何值，SelectedCode = null,textbox 控件中的值为空
            if (string.IsNullOrWhiteSpace(value.Code) || string.IsNullOrWhiteSpace(value.ExchangeType))
            {
                isSynDt = false;
                return;
            }

            //没有选中合约的话，默认不选第一个合约，直接置空。
            SelectedCode = AllCode.FirstOrDefault(x => x.Code == value.Code && x.ExchangeType == value.ExchangeType);

            // This path only selects. Subscription, price filling and amount reset happen later
            // when CodeCheckedCommand runs OnCodeConfirm.
            if (SelectedCode == null)
            {
                _codeChecked = false;
                isSynDt = false;
                bFirstSelectedCodeByEntrustHq = false;
                return;
            }

            // Default amount comes from configuration for this exchange, quote type and code.
            int entrustAmount = ConfigManager.GetInstance().EntrustAmountConfig.GetEntrustAmount(SelectedCode.ExchangeType, SelectedCode.HqTypeCode, SelectedCode.Code);

            //最小量
            EntrustAmount = Math.Max(entrustAmount, SelectedCode.MinLimitedAmount);

            _codeChecked = false;
            isSynDt = false;
            // Looks up the latest quote with the server-side exchange id, only to show its
            // contract unit.
            RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(value.Code, Util.ExchangeIdToServer(value.ExchangeType));
            if (hq != null)
            {
                MyContractUnit = hq.ContractUnit.ToString();
            }
            bFirstSelectedCodeByEntrustHq = false;
        }



        /// <summary>
        /// 买卖盘处理程序处理
        /// </summary>
        /// <param name="value"></param>
        public void MsgHandle(ReqEntrustField value, string srcHandleID = null)
        {
            // A locked panel ignores clicked entrusts, and only "SG"/"CF" requests are taken.
            if (Locked)
                return;

            if (value.ExchangeType != "SG" && value.ExchangeType != "CF")
            {
                return;
            }
            // A request whose code has no cached quote is ignored.
            RspQryHQSnapshot qry = PublicDataService.GetInstance().GetLastHQ(value.EntrustCode, value.ExchangeType);
            if (qry == null)
            {
                return;
            }
            _codeChecked = true;
            bFirstSelectedCodeByMM = true;
            // Switches to the account whose user key matches the request's. Otherwise the current
            // account stays.
            var tmpUser = BindUserBases.FirstOrDefault(p => UserBaseEx.GetUserKey(p) == Prironor.DataModel.Request.RspReqEntrustFieldEx.GetUserKey(value));
            if (tmpUser != null)
            {
                BindUserBase = tmpUser;
            }

            SelectedCode = qry;

            // Adopts the request's direction and amount. Changing direction already queries once,
            // and the call below queries again unconditionally.
            EntrustBs = value.EntrustBs;
            EntrustAmount = value.EntrustAmount;

            _codeChecked = false;
            QueryEnableAmount();
            bFirstSelectedCodeByMM = false;
        }

        /// <summary>
        /// UserSwitch消息处理
        /// </summary>
        public void MsgHandle(UserSwitch value, string srcHandleID = null)
        {
            // Queued asynchronously on the UI dispatcher, because account rebinding touches bound
            // properties.
            Application.Current.Dispatcher.BeginInvoke(new Action(RefreshBindAccountWithCurUserBase));
        }

        public void MsgHandle(BSPrice t, string srcHandleID = null)
        {
            // Runs synchronously on the UI thread. The type is forced to '0' and
            // isPriceTypeNeedChange is armed, so the next code selection restores '1'.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                if (SelectedPriceType.CharKey != '0')
                {
                    SelectedPriceType = PriceTypes.FirstOrDefault(x => x.CharKey == '0');
                    isPriceTypeNeedChange = true;
                }
                EntrustPrice = t.Price;
            }));
        }

        #endregion

        #region "命令"

        private void InvokeOnUi(Action action)
        {
            // Queued at Normal priority and run after the caller returns. A null action is
            // skipped.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => action?.Invoke()));
        }

        private void Lock()
        {
            // While locked, the MsgHandle overloads for EntrustHq and ReqEntrustField ignore
            // incoming selections.
            Locked = !Locked;
        }


        private void P100()
        {
            // Example: MaxAmount 1250 gives 1200, and MaxAmount 60 stays 60.
            EntrustAmount = UpperDivLowerAmount(1, MaxAmount);
        }

        private void P70()
        {
            // Example: MaxAmount 1250 gives 875, rounded to 900.
            EntrustAmount = UpperDivLowerAmount(0.7, MaxAmount);
        }

        private void P50()
        {
            // Example: MaxAmount 1100 gives 550, rounded down to 500.
            EntrustAmount = UpperDivLowerAmount(0.5, MaxAmount);
        }

        private void P30()
        {
            // Example: MaxAmount 1000 gives 300.
            EntrustAmount = UpperDivLowerAmount(0.3, MaxAmount);
        }

        private void CodeChecked(object args)
        {
            // Only a check event with a non-empty AddedKey confirms a code.
            var ck = args as HsCheckedEventArgs;

            if (ck == null || string.IsNullOrEmpty(ck.AddedKey))
            {
                return;
            }

            //订阅行情
            if (SelectedCode != null && CurrentHQ != SelectedCode)
            {
                if (CurrentHQ != null)
                {
                    // Drops the subscription of the previously confirmed code before switching.
                    ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, CurrentHQ.Code,
                        Util.ExchangeIdToServer(CurrentHQ.ExchangeType));
                }

                // Confirms first, then subscribes, so pushes for the new code find CurrentHQ and
                // the price type already set.
                OnCodeConfirm(SelectedCode);

                ClientService.GetInstance().ReqSubHq(QuoteSubscriber, SelectedCode.Code,
                    Util.ExchangeIdToServer(SelectedCode.ExchangeType));
            }
        }

        /// <summary>
        /// 是否为当前账户当前代码的持仓
        /// </summary>
        private bool IsSelectedHold(RspQryHold hold)
        {
            // A hold matches only on the selected exchange, the selected code and the bound
            // account's fund account.
            if (hold.ExchangeType == SelectedCode?.ExchangeType)
            {
                if (hold.EntrustCode == SelectedCode?.Code)
                {
                    return hold.FundAccount == BindUserBase.AccountID;
                }
            }
            return false;
        }

        private void ClearAmountTip()
        {
            EnableAmountTip = string.Empty;
            OpenAmountTip = string.Empty;
            MaxAmount = 0;
        }

        private void RefreshBindAccountWithCurUserBase()
        {
            var curBaseUser = ClientService.GetInstance().CurUserBase;
            // Nothing changes when the bound account already matches the current user.
            if (BindUserBase?.AccountID == curBaseUser.AccountID)
            {
                return;
            }

            // The current user must be among the BusiSecu accounts offered.
            var user = BindUserBases.FirstOrDefault(p => p.AccountID == curBaseUser.AccountID);
            if (user == null)
            {
                return;
            }

            // The switch is applied only when no code is selected or the account's overseas flag
            // matches the code's exchange.
            if (SelectedCode == null || user.IsOverSeaAccount() == SelectedCode.ExchangeType.IsOverseasExchange())
            {
                BindUserBase = user;
            }
        }

        #endregion

        /// <summary>
        /// 按交易所切换价格类型
        /// </summary>
        /// <param name="c"></param>
        void SetPriceType(string c)
        {

            // For "CF": reset to '1', add the two extra items and remove the volume items.
            // Example: 8 items from "SG" give 8+2-5=5. Removing absent items has no effect.
            if (c == "CF")
            {
                if (PriceTypes.Count() != _cfPriceTypeCount)
                {
                    // '1' is in the base list, so the selected item is never one that is about to
                    // be removed.
                    SelectedPriceType = PriceTypes.FirstOrDefault(x => x.CharKey == '1');

                    _hsPriceTypes.ForEach(x => PriceTypes.Add(x));


                    _setVolDisplayItems.ForEach(x => PriceTypes.Remove(x));
                }
            }
            else if (c == "SG")
            {
                // For "SG": 3 base items + 5 = 8, or from "CF" 5+5-2 = 8. Other exchange types
                // leave the list unchanged.
                if (PriceTypes.Count() != _sgPriceTypeCount)
                {
                    SelectedPriceType = PriceTypes.FirstOrDefault(x => x.CharKey == '1');
                    _setVolDisplayItems.ForEach(x => PriceTypes.Add(x));
                    _hsPriceTypes.ForEach(x => PriceTypes.Remove(x));
                }
            }
        }
        /// <summary>
        /// 更新买卖方向
        /// </summary>
        /// <param name="c"></param>
        private void SynPrice(ReqEntrustField c)
        {
            // Copies the request's EntrustKp into EntrustBs, which re-queries the amount when it
            // changes.
            EntrustBs = c.EntrustKp;
        }

        /// <summary>
        /// 立即买入
        /// </summary>
        private void HsBuy()
        {
            ReqEntrustField tempEntrust = new ReqEntrustField();
            tempEntrust.RequestID = iRequestID;
            // With no selection the code is null, and DoEntrust rejects it.
            tempEntrust.EntrustCode = SelectedCode?.Code;
            tempEntrust.ExchangeType = SelectedCode?.ExchangeType;
            tempEntrust.EntrustAmount = EntrustAmount;
            // EntrustBs is fixed to '1' for buy, while EntrustKp carries the panel's direction
            // value. EntrustProp "0" is replaced in DoEntrust.
            tempEntrust.EntrustBs = '1';
            tempEntrust.EntrustKp = EntrustBs;
            tempEntrust.EntrustPrice = EntrustPrice;
            tempEntrust.EntrustProp = "0";
            DoEntrust(tempEntrust, false);
        }

        /// <summary>
        /// 立即卖出
        /// </summary>
        private void HsSale()
        {
            ReqEntrustField tempEntrust = new ReqEntrustField();
            tempEntrust.RequestID = iRequestID;
            tempEntrust.EntrustCode = SelectedCode?.Code;
            tempEntrust.ExchangeType = SelectedCode?.ExchangeType;
            tempEntrust.EntrustAmount = EntrustAmount;
            // Same as HsBuy, but with EntrustBs fixed to '2' for sell.
            tempEntrust.EntrustBs = '2';
            tempEntrust.EntrustKp = EntrustBs;
            tempEntrust.EntrustPrice = EntrustPrice;
            tempEntrust.EntrustProp = "0";
            DoEntrust(tempEntrust, false);
        }
    }
}
