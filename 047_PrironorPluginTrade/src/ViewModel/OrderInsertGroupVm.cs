/*
 * Backs a WPF order panel that sends an order for a bound account group. It holds the selected
 * contract, direction, open/close flag, hedge flag, price and amount as notifying properties for
 * the view. The contract can change from the view's confirm command (CodeChecked), from aggregator
 * messages (the MsgHandle overloads) or from LoadGroupEntrust. ProcessSelectedCodeChanged then
 * moves quote subscriptions, publishes contract details and resets step, price and amount. Quote
 * pushes go through HQSnapshotRecv into UpdateWithHq, which refreshes bid and ask and, outside
 * fixed mode, re-derives EntrustPrice. EntrustOrder packs the fields into a GroupEntrust tagged
 * with _contextId, and RspEntrustRecv logs replies carrying that ID.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Keys;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Utilities;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.View;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 组合下单
    /// </summary>
    public class OrderInsertGroupVm : INotifyPropertyChanged, IHandle<EntrustHq>, IHandle<ReqEntrustField>, IHandle<BSPrice>
    {
        #region 成员属性
        /// <summary>
        /// The single shared instance, created by the static constructor; the constructor is
        /// private, so GetInstance is the way to reach it.
        /// </summary>
        private static readonly OrderInsertGroupVm Instance;

        /// <summary>
        /// Set while MsgHandle(ReqEntrustField) applies pushed fields; ProcessSelectedCodeChanged
        /// skips the configured default amount while it is set.
        /// </summary>
        private bool _isFieldChange;
        /// <summary>
        /// Set during MsgHandle(EntrustHq), which writes the default amount itself at its end;
        /// ProcessSelectedCodeChanged also skips the default amount while it is set.
        /// </summary>
        private bool _contextChanged;
        private ObservableCollection<RspQryHQSnapshot> memCodes;
        private RspQryHQSnapshot selectedCode;
        private CombinationType combType;
        private string lastExpress;
        private char hedgeType;
        private HedgeModelType _hEBusType;
        private Visibility _shiftVisibility;
        private bool _isComboShift;
        private bool _isBsEnable;
        private Visibility _entrustKpVisibility;
        private char entrustKp;
        private bool _isKpEnable;
        /// <summary>
        /// One-shot flag for fixed mode: when armed, the next UpdateWithHq copies the last price
        /// into EntrustPrice once and clears it, so later quotes leave a fixed price alone.
        /// </summary>
        private bool _bFirstSetEntrustPrice;
        /// <summary>
        /// Marks that a pushed or manual price forced fixed mode; the next SelectedCode assignment
        /// clears it and returns to follow type '1'.
        /// </summary>
        private bool _fixedPriceSwitched;
        private char followPriceType;
        private double entrustPrice;
        private decimal _priceStep;
        private double _buy1Price;
        private double _buy1Amount;
        private double _sale1Price;
        private double _sale1Amount;
        private int _preEntrustAmount;
        private decimal _amountStep;
        private char _tradeModel;
        /// <summary>
        /// _changePrice holds the underlying's last price and _addFenMu the option's in-the-money
        /// ratio, both filled in HQSnapshotRecv and reset to 0 on a contract change.
        /// </summary>
        private double _changePrice;
        private double _addFenMu;
        /// <summary>
        /// True while MsgHandle(EntrustHq) switches contracts; PublishCheckCode publishes nothing
        /// while it is set.
        /// </summary>
        private bool _switchCode;
        #endregion

        #region 构造方法
        static OrderInsertGroupVm()
        {
            Instance = new OrderInsertGroupVm();
        }

        private readonly object _locker = new object();

        /// <summary>
        /// Request ID stamped on check replies and outgoing orders; RspEntrustRecv reacts only to
        /// replies carrying it.
        /// </summary>
        private int _contextId = -100088;
        private QuoteSubscriber m_Subscriber;

        /// <summary>
        /// 行情订阅
        /// </summary>
        public QuoteSubscriber QuoteSubscriber
        {
            get { return m_Subscriber; }
            set { m_Subscriber = value; }
        }

        private OrderInsertGroupVm()
        {
            codeName = ResourceUtility.LoadString(StrKeys.OrderInsertFxShowName);
            _hEBusType = HedgeModelType.None;
            _shiftVisibility = Visibility.Collapsed;
            _isBsEnable = true;
            _isKpEnable = true;
            _bFirstSetEntrustPrice = true;
            followPriceType = '1';
            _priceStep = 0.1M;
            _amountStep = 1M;
            _tradeModel = '0';
            var query = PublicDataService.GetInstance().GetAllMarketCode();
            AllCode = query;

            // The EntrustBs setter calls UpdateWithMemHq here, which does nothing yet because
            // SelectedCode is still null.
            EntrustBs = '1';
            EntrustKp = '1';
            EntrustPrice = 0;
            FollowPriceType = '1';
            HedgeType = '0';
            Locked = false;
            LastExpress = "OrderInsertVm";
            HEBusType = HedgeModelType.None;

            BindGroupUsers = new ObservableCollection<GroupUser>(ClientService.GetInstance().GetAllGroupUsers());
            BindGroup = BindGroupUsers.FirstOrDefault();
            // Removing before adding keeps this handler attached at most once from this code.
            ClientService.GetInstance().GroupChangeNotify -= GroupChange;
            ClientService.GetInstance().GroupChangeNotify += GroupChange;

            // Registers for the EntrustHq, ReqEntrustField and BSPrice messages handled by the
            // MsgHandle overloads.
            UcfContext.EventAggregator.Subscribe(this);
            ClientService.GetInstance().RspEntrustNotice += RspEntrustRecv;
            ClientService.GetInstance().RspCheckAmountNotice += RspCheckAmountRecv;

            CombType = CombinationType.None;
            // Quotes for contracts subscribed through this subscriber arrive in HQSnapshotRecv.
            QuoteSubscriber = new QuoteSubscriber()
            {
                Subscriber = "OrderInsertGroupVm_QuoteSubscriber"
            };
            QuoteSubscriber.QuotePushReceived += HQSnapshotRecv;
        }

        /// <summary>
        /// Rebinds to the first group after a group change; with an empty list BindGroup becomes
        /// null, which stops EntrustAmount from changing and EntrustOrder from sending.
        /// </summary>
        private void GroupChange()
        {
            BindGroupUsers = new ObservableCollection<GroupUser>(ClientService.GetInstance().GetAllGroupUsers());
            BindGroup = BindGroupUsers.FirstOrDefault();
        }

        ~OrderInsertGroupVm()
        {
            ClientService.GetInstance().GroupChangeNotify -= GroupChange;
            ClientService.GetInstance().RspQryHQSnapshotNotify -= HQSnapshotRecv;
            ClientService.GetInstance().RspEntrustNotice -= RspEntrustRecv;
            ClientService.GetInstance().RspCheckAmountNotice -= RspCheckAmountRecv;
        }

        /// <summary>
        /// 获得单例
        /// </summary>
        /// <returns>下单模型单例</returns>
        public static OrderInsertGroupVm GetInstance()
        {
            return Instance;
        }
        #endregion

        /// <summary>
        /// 用组合委托填充下单区
        /// </summary>
        /// <param name="entrust">组合委托</param>
        internal void LoadGroupEntrust(GroupEntrust entrust)
        {
            // SelectedCode is set first because its setter resets IsComboShift and HedgeType; the
            // lines after restore them. Direction, Offset and Hedge must be non-empty because only
            // their first character is read. The price is written after the direction, so it wins
            // over any repricing that EntrustBs triggers.
            SelectedCode = AllCode.FirstOrDefault(code => code.Code == entrust.Code && code.ExchangeType == entrust.Exchange);
            EntrustBs = entrust.Direction[0];
            EntrustKp = entrust.Offset[0];
            HedgeType = entrust.Hedge[0];
            IsComboShift = entrust.Weave_type == "1";
            EntrustPrice = entrust.Price;
            EntrustAmount = entrust.Volume;
        }

        #region 下单份数【组合专有】

        private GroupUser _bindGroup;
        /// <summary>
        /// 绑定组合
        /// </summary>
        public GroupUser BindGroup
        {
            get
            {
                return _bindGroup;
            }
            set
            {
                // Reassigning the group refreshes AmountStep from the selected contract's lot
                // size. The amount passes through unchanged, or drops to 0 when no contract is
                // selected.
                _bindGroup = value;
                RaisePropertyChanged("BindGroup");
                EntrustAmount = MakeUpEntrustAmount(EntrustAmount);
            }
        }

        private ObservableCollection<GroupUser> _bindGroupUsers;
        /// <summary>
        /// 绑定组合-集合
        /// </summary>
        public ObservableCollection<GroupUser> BindGroupUsers
        {
            get
            {
                return _bindGroupUsers;
            }
            set
            {
                _bindGroupUsers = value;
                RaisePropertyChanged("BindGroupUsers");
            }
        }

        /// <summary>
        /// 切换资金帐户
        /// </summary>
        /// <value>切换资金帐户</value>
        public ICommand SwitchFundAccountCommand
        {
            get
            {
                return new RelayCommand<object>(obj =>
                {
                    var arges = (obj as ExCommandParameter)?.EventArgs as HsCheckedEventArgs;
                });
            }
        }


        /// <summary>
        /// When true, the EntrustHq and ReqEntrustField handlers ignore pushes, so the panel keeps
        /// its contract.
        /// </summary>
        private bool _locked;
        /// <summary>
        /// 勾选组合锁不为则切换组合
        /// </summary>
        public bool Locked
        {
            get { return _locked; }
            set { _locked = value; RaisePropertyChanged("Locked"); }
        }

        /// <summary>
        /// 勾选组合锁命令
        /// </summary>
        public ICommand LockCommand
        {
            get
            {
                // A new command is built on every get; each one toggles the shared Locked state.
                return new RelayCommand(() =>
                {
                    //切换Locked
                    Locked = !Locked;
                });
            }
        }

        #endregion

        /// <summary>
        /// 合约选项(查询所有)
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> AllCode
        {
            get { return memCodes; }
            set
            {
                memCodes = value;
                RaisePropertyChanged("AllCode");
            }
        }

        /// <summary>
        /// 已选中的合约对象
        /// </summary>
        public RspQryHQSnapshot SelectedCode
        {
            get { return selectedCode; }
            set
            {
                // The resets and the step refresh run only for a different contract. The steps
                // after this block run on every assignment, even of the same value.
                if (selectedCode != value)
                {
                    selectedCode = value;
                    RaisePropertyChanged("SelectedCode");
                    _addFenMu = 0;
                    _changePrice = 0;
                    // With changeStep on, MakeUpEntrustAmount only sets AmountStep to the new
                    // contract's SharesPerHand and returns the amount as is.
                    EntrustAmount = MakeUpEntrustAmount(EntrustAmount);
                }
                // If a price push forced fixed mode, selecting a contract restores follow type '1'
                // and reprices from the cached quote.
                if (_fixedPriceSwitched)
                {
                    _fixedPriceSwitched = false;
                    if (this.FollowPriceType == '0')
                    {
                        SetEntrustPrice('1');
                    }
                }
                UpdateShiftVisibilityDueToSelectedCodeChanged(selectedCode);
                // Every assignment clears the combined-order flag and resets the hedge flag to
                // '0', which re-enables direction; callers that need other values set them
                // afterwards.
                IsComboShift = false;
                HedgeType = '0';
            }
        }

        /// <summary>
        /// 上次处理的合约
        /// </summary>
        private RspQryHQSnapshot _preSelectedCode;

        private string codeName;
        /// <summary>
        /// 合约名称
        /// </summary>
        public string CodeName
        {
            get { return codeName; }
            set
            {
                codeName = value;
                RaisePropertyChanged("CodeName");
            }
        }
        /// <summary>
        /// 组合类型
        /// </summary>
        public CombinationType CombType
        {
            get { return combType; }
            set
            {
                combType = value;
                RaisePropertyChanged("CombType");
            }
        }

        public string LastExpress
        {
            get { return lastExpress; }
            set { lastExpress = value; }
        }

        /// <summary>
        /// 发布合约校验信息
        /// </summary>
        /// <param name="c"></param>
        private void PublishCheckCode(RspQryHQSnapshot c)
        {
            // Packs code, tick size, exchange and last price into a check reply stamped with this
            // panel's request ID, then broadcasts it on the aggregator.
            RspCheckCode rsp = new RspCheckCode();
            rsp.EntrustCode = c.Code;
            rsp.PriceStep = c.TickSize;
            rsp.ExchangeType = c.ExchangeType;
            rsp.LastPrice = c.LastPx;
            rsp.RequestID = _contextId;

            rsp.ErrorNo = 0;
            if (!_switchCode)
            {
                _switchCode = false;
                //请求选中的下标合约了，取当前的合约信息
                UcfContext.EventAggregator.Publish(rsp);
            }
        }

        /// <summary>
        /// 合约切换确认的命令
        /// </summary>
        public ICommand CodeCheckedCommand
        {
            get
            {
                return new RelayCommand<object>(CodeChecked);
            }
        }

        /// <summary>
        /// _preSelectedCode remembers the contract already processed, so confirming it again does
        /// nothing. The old quote subscription is cancelled before the new contract is processed.
        /// </summary>
        private void CodeChecked(object c)
        {
            var args = c as HsCheckedEventArgs;
            if (args == null || string.IsNullOrEmpty(args.AddedKey))
            {
                return;
            }
            if (SelectedCode != null && _preSelectedCode != SelectedCode)
            {
                if (_preSelectedCode != null)
                {
                    ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, _preSelectedCode.Code, _preSelectedCode.ExchangeType);
                }
                ProcessSelectedCodeChanged(SelectedCode);
            }
        }

        /// <summary>
        /// 选中code的处理
        /// </summary>
        /// <param name="c">合约行情</param>
        private void ProcessSelectedCodeChanged(RspQryHQSnapshot c)
        {
            //报价
            _preSelectedCode = c;

            CodeName = _preSelectedCode.CodeName;

            // Order of work: publish the contract details; refresh the price step and the hedge,
            // shift and open/close state; choose a default amount; reprice from the stored
            // snapshot; then subscribe to the contract's quotes and to its underlying when it has
            // one.
            PublishCheckCode(c);
            UpdatePriceStep(c);
            //对冲业务处理
            HEBusType = HQExt.HQHedgeModelType(c);
            ShiftVisibility = HQExt.HQShiftVisibility(c);
            IsKpEnable = BusinessUtility.HQIsKpEnable(c);
            // Skipped when a pushed message supplies its own amount. Example: a configured amount
            // of 2 with MinLimitedAmount 5 gives 5.
            if (!_contextChanged && !_isFieldChange)
            {
                int amount = ConfigManager.GetInstance().EntrustAmountConfig.GetEntrustAmount(c.ExchangeType, c.HqTypeCode, c.Code);
                this.EntrustAmount = Math.Max(amount, c.MinLimitedAmount);
            }
            UpdateWithMemHq();
            ClientService.GetInstance().ReqSubHq(QuoteSubscriber, _preSelectedCode.Code, "");
            if (!string.IsNullOrWhiteSpace(_preSelectedCode.UnderlyingCode))
            {
                ClientService.GetInstance().ReqSubHq(QuoteSubscriber, _preSelectedCode.UnderlyingCode, "");
            }

            //推送上报详情信息
            TradeHQCode tradeHQ = new TradeHQCode();
            // Broadcasts the full snapshot, wrapped in TradeHQCode, to aggregator subscribers.
            tradeHQ.HQ = c;
            UcfContext.EventAggregator.Publish(tradeHQ);
        }

        /// <summary>
        /// 合约切换的时候处理
        /// </summary>
        /// <param name="c"></param>
        private void UpdateShiftVisibilityDueToSelectedCodeChanged(RspQryHQSnapshot c)
        {
            // A code containing '&' on an exchange other than "M0" shows the combined-order switch
            // and unticks it; any other code hides it. ProcessSelectedCodeChanged later sets
            // ShiftVisibility again from HQExt.
            if (c == null)
            {
                return;
            }
            //这里进行判断是不是切换组合
            if (c.Code.Contains('&') && c.ExchangeType != "M0")
            {
                ShiftVisibility = Visibility.Visible;
                IsComboShift = false;
            }
            else
            {
                ShiftVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 数量校验
        /// </summary>
        /// <param name="c"></param>
        private void RspCheckAmountRecv(RspCheckAmount c)
        {
            // On error the tip is cleared and the error logged, but the dispatcher update below
            // still runs. That update goes through BeginInvoke, so it lands later on the UI
            // thread. A negative EnableAmount shows no tip, and 300 shows "可买:300".
            if (c.ErrorNo != 0)
            {
                NLogger.LogSysError("RspCheckOrderRecv error:" + c.ErrorNo + " msg:" + c.ErrorInfo);
                EnableAmountTip = string.Empty;
            }
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                EnableAmountTip = c.EnableAmount < 0 ? string.Empty : "可买:" + c.EnableAmount;
            }));
        }

        #region 业务类型【新增单控--组合专有】

        /// <summary>
        /// 对冲标志
        /// </summary>
        public char HedgeType
        {
            get { return hedgeType; }
            set
            {
                hedgeType = value;
                RaisePropertyChanged("HedgeType");
                // Hedge flag '4' forces direction '2' and open/close '1' and disables both
                // controls. Any other value re-enables direction and, if open/close was disabled,
                // re-derives it from the contract.
                if (hedgeType == '4')
                {
                    EntrustBs = '2';
                    EntrustKp = '1';
                    IsKpEnable = false;
                    IsBsEnable = false;
                }
                else
                {
                    if (!IsKpEnable && SelectedCode != null)
                    {
                        IsKpEnable = BusinessUtility.HQIsKpEnable(SelectedCode);
                    }

                    IsBsEnable = true;
                }
            }
        }

        /// <summary>
        /// 对冲业务类型
        /// </summary>
        public HedgeModelType HEBusType
        {
            get { return _hEBusType; }
            set
            {
                _hEBusType = value;
                RaisePropertyChanged("HEBusType");
            }
        }

        /// <summary>
        /// 转换是否可见
        /// </summary>
        public Visibility ShiftVisibility
        {
            get { return _shiftVisibility; }
            set
            {
                _shiftVisibility = value;
                RaisePropertyChanged("ShiftVisibility");
            }
        }

        /// <summary>
        /// 是否启用合并下单【自然人无】
        /// </summary>
        public bool IsComboShift
        {
            get
            {
                return _isComboShift;
            }

            set
            {
                _isComboShift = value;
                RaisePropertyChanged("IsComboShift");
            }
        }


        private char entrustBs;
        /// <summary>
        /// 委托买卖方向
        /// </summary>
        public char EntrustBs
        {
            get { return entrustBs; }
            set
            {
                entrustBs = value;
                RaisePropertyChanged("EntrustBs");

                // Outside fixed mode, switching sides reprices. Example: under follow type '1', a
                // change from buy to sell moves the price from the ask to the bid, unless
                // TradeModel is '2'.
                if (FollowPriceType != '0')
                {
                    //非固定价保持，买卖切换时，切换价格
                    this.UpdateWithMemHq();
                }
            }
        }

        /// <summary>
        /// 委托买卖方向【是否启用】
        /// </summary>
        public bool IsBsEnable
        {
            get { return _isBsEnable; }
            set
            {
                _isBsEnable = value;
                RaisePropertyChanged("IsBsEnable");
            }
        }

        /// <summary>
        /// Raises a change only when the value differs. It is made visible by the EntrustKp caller
        /// check and by MsgHandle(ReqEntrustField).
        /// </summary>
        public Visibility EntrustKpVisibility
        {
            get { return _entrustKpVisibility; }
            set
            {
                if (_entrustKpVisibility != value)
                {
                    _entrustKpVisibility = value;
                    RaisePropertyChanged("EntrustKpVisibility");
                }
            }
        }

        /// <summary>
        /// 委托开平标志
        /// </summary>
        public char EntrustKp
        {
            get { return entrustKp; }
            set
            {
                entrustKp = value;
                RaisePropertyChanged("EntrustKp");

                // Reads the caller one stack frame up. The open/close control is shown only when
                // the setter is called from a method named ProcessBuyPriceChanging or
                // ProcessSellPriceChanging, so renaming those callers changes this behaviour.
                var stackTrace = new StackTrace();
                var currentMethodName = stackTrace.GetFrames()[1].GetMethod().Name;
                if (currentMethodName == "ProcessBuyPriceChanging"
                    || currentMethodName == "ProcessSellPriceChanging")
                {
                    EntrustKpVisibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// 委托开平标志【是否启用】
        /// </summary>
        public bool IsKpEnable
        {
            get { return _isKpEnable; }
            set
            {
                _isKpEnable = value;
                RaisePropertyChanged("IsKpEnable");
            }
        }

        /// <summary>
        /// 跟随价格类别
        /// </summary>
        public char FollowPriceType
        {
            get { return followPriceType; }
            set
            {
                followPriceType = value;
                RaisePropertyChanged("FollowPriceType");
            }
        }

        /// <summary>
        /// 跟随价格类型的命令-与菜单双向绑定
        /// </summary>
        public ICommand FollowPriceTypeCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Toggles only between fixed '0' and opponent '1'; from '2' or '3' it does
                    // nothing. switchTypeOnly true arms the one-shot flag, so switching to fixed
                    // copies the last price once.
                    if (FollowPriceType == '0')
                    {
                        SetEntrustPrice('1', switchTypeOnly: true);
                    }
                    else if (FollowPriceType == '1')
                    {
                        SetEntrustPrice('0', switchTypeOnly: true);
                    }
                });
            }
        }

        /// <summary>
        /// 设置卖一价为委托价
        /// </summary>
        public ICommand SalePriceCommand
        {
            get
            {
                return new RelayCommand(() =>
                  {
                      // Only follow type '1' is switched to fixed before writing the ask, so the
                      // next quote does not replace it.
                      if (FollowPriceType == '1')
                      {
                          FollowPriceType = '0';
                      }
                      EntrustPrice = Sale1Price;
                  });
            }
        }

        /// <summary>
        /// 设置买一价为委托价
        /// </summary>
        public ICommand BuyPriceCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    if (FollowPriceType == '1')
                    {
                        FollowPriceType = '0';
                    }
                    EntrustPrice = Buy1Price;
                });
            }
        }

        /// <summary>
        /// 设置价格类型
        /// </summary>
        /// <param name="c">价格类型</param>
        /// <param name="switchTypeOnly"></param>
        private void SetEntrustPrice(char c, bool switchTypeOnly = true)
        {
            // Sets the follow type, then reprices from the cached quote found by GetLastHQ with an
            // empty exchange. switchTypeOnly becomes the one-shot flag: true lets fixed mode copy
            // the last price, while false keeps the current price and only refreshes bid and ask.
            this.FollowPriceType = c;
            var last = this.SelectedCode;
            if (last == null)
            {
                return;
            }

            this._bFirstSetEntrustPrice = switchTypeOnly;

            var hq = PublicDataService.GetInstance().GetLastHQ(last.Code, "");
            if (hq == null)
            {
                return;
            }
            this.UpdateWithHq(hq);
        }

        #endregion

        #region 业务参数App.AppMemHq

        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice
        {
            get { return entrustPrice; }
            set
            {
                // Equal values return at once. When the caller, found through the stack trace, is
                // ProcessBuyPriceChanging or ProcessSellPriceChanging, an edit in follow mode
                // switches to fixed without copying the last price. The edited value therefore
                // stays, and _fixedPriceSwitched lets the next contract selection restore
                // following.
                if (entrustPrice == value) return;
                entrustPrice = value;
                RaisePropertyChanged("EntrustPrice");
                var stackTrace = new StackTrace();
                var currentMethodName = stackTrace.GetFrames()[1].GetMethod().Name;
                if (currentMethodName == "ProcessBuyPriceChanging"
                    || currentMethodName == "ProcessSellPriceChanging")
                {
                    if (this.FollowPriceType != '0')
                    {
                        SetEntrustPrice('0', switchTypeOnly: false);
                        _fixedPriceSwitched = true;
                    }
                }
            }
        }

        /// <summary>
        /// 申报价位
        /// </summary>
        public decimal PriceStep
        {
            get { return _priceStep; }
            set
            {
                _priceStep = value;
                RaisePropertyChanged("PriceStep");
            }
        }

        /// <summary>
        /// 品种买1价
        /// </summary>
        public double Buy1Price
        {
            get { return _buy1Price; }
            set
            {
                _buy1Price = value;
                RaisePropertyChanged("Buy1Price");
            }
        }

        /// <summary>
        /// 买1量
        /// </summary>
        public double Buy1Amount
        {
            get { return _buy1Amount; }
            set
            {
                _buy1Amount = value;
                RaisePropertyChanged("Buy1Amount");
            }
        }

        /// <summary>
        /// 卖一价
        /// </summary>
        public double Sale1Price
        {
            get { return _sale1Price; }
            set
            {
                _sale1Price = value;
                RaisePropertyChanged("Sale1Price");
            }
        }

        /// <summary>
        /// 卖1量
        /// </summary>
        public double Sale1Amount
        {
            get { return _sale1Amount; }
            set
            {
                _sale1Amount = value;
                RaisePropertyChanged("Sale1Amount");
            }
        }

        /// <summary>
        /// 用内存行情更新
        /// </summary>
        public void UpdateWithMemHq()
        {
            //报价有效
            var hq = this.SelectedCode;
            if (hq == null)
            {
                return;
            }

            // Reprices from the selected contract's stored snapshot, not a fresh quote. Re-arming
            // the flag means that in fixed mode the price is reset to that snapshot's last price.
            _bFirstSetEntrustPrice = true;
            this.UpdateWithHq(hq);

        }

        /// <summary>
        /// 使用特定行情更新下单区所有动态行情
        /// </summary>
        /// <param name="hq">报价</param>
        public void UpdateWithHq(RspQryHQSnapshot hq)
        {
            // In fixed mode the price is written only while the one-shot flag is armed; the bid
            // and ask fields below refresh in every mode.
            if (this.FollowPriceType == '0')
            {
                if (this._bFirstSetEntrustPrice)
                {
                    EntrustPrice = hq.LastPx;

                    this._bFirstSetEntrustPrice = false;
                }
            }

            Buy1Price = hq.BuyPx;
            Buy1Amount = hq.BuyAmount;
            Sale1Price = hq.SalePx;
            Sale1Amount = hq.SaleAmount;

            //非固定价格下，其他选项改变时改变价格
            if (this.FollowPriceType == '1')
            {
                //·跟随对手价
                //.买为ASK，卖为BID
                if (this.TradeModel == '2')
                {
                    EntrustPrice = hq.LastPx;
                }
                else if (this.EntrustBs == '1')
                {
                    // Rounded to the contract's Digits. Example: a SalePx of 3.14159 with Digits 2
                    // gives 3.14.
                    EntrustPrice = Math.Round(hq.SalePx, hq.Digits);
                }
                else
                {
                    EntrustPrice = Math.Round(hq.BuyPx, hq.Digits);
                }
            }
            else if (this.FollowPriceType == '2')
            {
                //·跟随最优
                //.买为BID，卖为ASK
                if (this.TradeModel == '2')
                {
                    EntrustPrice = hq.LastPx;
                }
                else if (this.EntrustBs == '2')
                {
                    // Type '2' takes the panel's own side of the book: a sell takes the ask and a
                    // buy the bid, the reverse of type '1'. Any other direction leaves the price
                    // unchanged.
                    EntrustPrice = Math.Round(hq.SalePx, hq.Digits);
                }
                else if (this.EntrustBs == '1')
                {
                    EntrustPrice = Math.Round(hq.BuyPx, hq.Digits);
                }
            }
            else if (this.FollowPriceType == '3')
            {
                //意向：买为UPx，卖为DownPx
                if (this.EntrustBs == '1')
                {
                    // Type '3' uses UpPx for buys and DownPx for sells without rounding; any other
                    // direction gives 0.
                    EntrustPrice = hq.UpPx;
                }
                else if (this.EntrustBs == '2')
                {
                    EntrustPrice = hq.DownPx;
                }
                else
                {
                    EntrustPrice = 0;
                }
            }
        }
        #endregion

        #region 份数【组合多个单子复用】

        /// <summary>
        /// 委托份数
        /// </summary>
        public int EntrustAmount
        {
            get
            {
                return _preEntrustAmount;
            }
            set
            {
                // The compare and the store happen under _locker, and the notification is raised
                // after the lock is released. A value is dropped while no group is bound. With
                // changeStep off, MakeUpEntrustAmount returns the value as is, or 0 when no
                // contract is selected.
                lock (_locker)
                {
                    if (_preEntrustAmount == value || BindGroup == null)
                    {
                        return;
                    }
                    _preEntrustAmount = MakeUpEntrustAmount(value, false);
                }
                RaisePropertyChanged("EntrustAmount");
            }
        }

        /// <summary>
        /// Changes the amount only by returning 0 when no contract is selected. With changeStep on,
        /// it also sets AmountStep from SharesPerHand; a lot of 100 gives a step of 100.
        /// </summary>
        private int MakeUpEntrustAmount(int value, bool changeStep = true)
        {
            if (SelectedCode == null)
            {
                return 0;
            }
            if (changeStep)
            {
                AmountStep = (decimal)SelectedCode.SharesPerHand;
                return value;
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// In weight mode, shrinks c until the per-user floored shares add back up to c, cutting c
        /// to a multiple of AmountStep between tries. Example: weights 1 and 2 (total 3), step 1, c
        /// = 10: 3 + 6 = 9, so c becomes 9; then 3 + 6 = 9 and 9 is returned. Other modes, no group
        /// or a zero total weight return c as is.
        /// </summary>
        private int AdjustAmountByWeight(int c)
        {
            if (BindGroup == null)
            {
                return c;
            }

            if (BindGroup.Mode == GroupModeType.权重)
            {
                var totalWeight = BindGroup.GetTotalWeight();
                if (Math.Abs(totalWeight - 0) < 0.000001)
                {
                    return c;
                }

                while (c > 0)
                {
                    var total = 0;
                    foreach (var u in BindGroup.Users)
                    {
                        total += (int)Math.Floor(c * u.Multiply / totalWeight);
                    }

                    if (c != total)
                    {
                        c = total / (int)AmountStep * (int)AmountStep;
                    }
                    else
                    {
                        return total;
                    }

                }
            }
            return c;
        }

        private string _enableAmountTip;
        /// <summary>
        /// 可用数量提示
        /// </summary>
        public string EnableAmountTip
        {
            get { return _enableAmountTip; }
            set
            {
                _enableAmountTip = value;
                RaisePropertyChanged("EnableAmountTip");
            }
        }

        /// <summary>
        /// 校验可发送量
        /// </summary>
        public ICommand CheckAmountCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                });
            }
        }
        #endregion

        /// <summary>
        /// 数量步长
        /// </summary>
        public decimal AmountStep
        {
            get { return _amountStep; }
            set
            {
                _amountStep = value;
                RaisePropertyChanged("AmountStep");
            }
        }

        /// <summary>
        /// 下单模式
        /// </summary>
        public char TradeModel
        {
            get { return _tradeModel; }
            set { _tradeModel = value; RaisePropertyChanged("TradeModel"); }
        }

        /// <summary>
        /// 合约信息配置到指令下单界面
        /// </summary>
        /// <param name="item"></param>
        private void UpdatePriceStep(RspQryHQSnapshot item)
        {
            // The second write replaces the first, so the shown step comes from GetStepPrice by
            // code and exchange; both writes raise a change.
            PriceStep = (decimal)item.PriceStep;
            PriceStep = (decimal)PublicDataService.GetInstance().GetStepPrice(item.Code, item.ExchangeType);
        }

        /// <summary>
        /// 用委托字段设置方向、开平和对冲标志
        /// </summary>
        /// <param name="field"></param>
        private void ApplyEntrustField(ReqEntrustField field)
        {
            // Open/close and direction are set before the hedge flag, so a hedge flag of '4'
            // overrides both.
            EntrustKp = field.EntrustKp;
            EntrustBs = field.EntrustBs;
            HedgeType = field.Hedge;
        }


        /// <summary>
        /// 属性变化事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }



        /// <summary>
        /// 处理合约行情通知
        /// </summary>
        /// <param name="value">合约行情信息</param>
        /// <param name="isPush">是否广播/私发</param>
        public void HQSnapshotRecv(RspQryHQSnapshot value, bool isPush)
        {
            // The underlying's quote updates _changePrice, and either quote recomputes _addFenMu
            // as the in-the-money share of the strike. Example: a call with strike 10 and
            // underlying 12 gives (12-10)/10 = 0.2, and a put in the same state gives max(-0.2, 0)
            // = 0. Only the contract's own quote reprices the panel.
            if (SelectedCode != null)
            {
                if (value.Code == SelectedCode.UnderlyingCode)
                {
                    _changePrice = value.LastPx;
                    if (SelectedCode.ExePrice != 0 && _changePrice != 0)
                    {
                        if (SelectedCode.GetOptionType() == OptionType.Put)
                        {
                            _addFenMu = Math.Max((SelectedCode.ExePrice - _changePrice) / SelectedCode.ExePrice, 0);
                        }
                        else if (SelectedCode.GetOptionType() == OptionType.Call)
                        {
                            _addFenMu = Math.Max((_changePrice - SelectedCode.ExePrice) / SelectedCode.ExePrice, 0);
                        }
                    }
                }

                if (value.Code == SelectedCode.Code)
                {
                    if (SelectedCode.ExePrice != 0 && _changePrice != 0)
                    {
                        if (SelectedCode.GetOptionType() == OptionType.Put)
                        {
                            _addFenMu = Math.Max((SelectedCode.ExePrice - _changePrice) / SelectedCode.ExePrice, 0);
                        }
                        else if (SelectedCode.GetOptionType() == OptionType.Call)
                        {
                            _addFenMu = Math.Max((_changePrice - SelectedCode.ExePrice) / SelectedCode.ExePrice, 0);
                        }
                    }

                    UpdateWithHq(value);
                }
            }
        }


        /// <summary>
        /// 接收网络通知委托结果
        /// </summary>
        /// <param name="rsp">委托结果</param>
        public void RspEntrustRecv(RspEntrust rsp)
        {
            // Replies with another request ID are ignored. The log names the arbitrage code when
            // one is present, otherwise the entrust code; a failure also plays the failure sound.
            if (rsp == null)
            {
                return;
            }
            if (rsp.RequestID == _contextId)
            {
                if (rsp.ErrorNo == 0)
                {
                    NLogger.LogBusiInfo("委托成功，合约:" + (string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.EntrustCode : rsp.ArbitCode) + "\t 委托号:" + rsp.EntrustNo);
                }
                else
                {
                    SoundUtility.GetInstance().PlayEntrustFailed();
                    NLogger.LogBusiError("委托失败，合约:" + (string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.EntrustCode : rsp.ArbitCode) + "\t 错误信息:" + rsp.ErrorInfo);
                }
            }
        }

        /// <summary>
        /// 推送处理器
        /// </summary>
        /// <param name="value">推送行情</param>
        /// <param name="srcHandleID">推送者的HandlerID</param>
        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
            // Pushes for exchange "M0" and pushes while Locked do not change this panel. Otherwise
            // _contextChanged and _switchCode are raised for the switch;
            // ProcessSelectedCodeChanged and PublishCheckCode consult them.
            if (value.ExchangeType == "M0")
            {
                //直接下单不影响组合界面
                return;
            }
            if (_locked)
            {
                //锁定报价 - 下单框不切换合约
                return;
            }
            _contextChanged = true;
            _switchCode = true;
            if (string.IsNullOrWhiteSpace(value.Code) || string.IsNullOrWhiteSpace(value.ExchangeType))
            {
                _switchCode = false;
                return;
            }
            //默认常规下单
            HedgeType = '0';
            // SelectedCode's setter resets the hedge flag again. A contract missing from AllCode
            // leaves SelectedCode null, and the method exits after the price is set.
            SelectedCode = AllCode.FirstOrDefault(x => (x.Code == value.Code && x.ExchangeType == value.ExchangeType));

            // Direction '1' or '2' takes the pushed price. Otherwise the price comes from the
            // opposite side of the book for the current direction: the ask for a buy, the bid for
            // a sell.
            if (value.TradeDirection == '1' || value.TradeDirection == '2')
            {
                //买入传1，卖出传2，其他为空
                EntrustBs = value.TradeDirection;
                EntrustPrice = value.EntrustPx;
            }
            else
            {
                if (this.EntrustBs == '1')
                {
                    EntrustPrice = value.SalePx;
                }
                else
                {
                    EntrustPrice = value.BuyPx;
                }
            }

            if (SelectedCode == null)
            {
                _switchCode = false;
                _contextChanged = false;
                return;
            }

            //修改下单数量
            int amount = ConfigManager.GetInstance().EntrustAmountConfig.GetEntrustAmount(SelectedCode.ExchangeType, SelectedCode.HqTypeCode, SelectedCode.Code);
            // Same default rule as ProcessSelectedCodeChanged: the configured amount, raised to
            // the contract's minimum.
            EntrustAmount = Math.Max(amount, SelectedCode.MinLimitedAmount);
            _switchCode = false;
            _contextChanged = false;
        }

        /// <summary>
        /// 买卖方向显示名称
        /// </summary>
        /// <param name="newName">买卖方向</param>
        private string GetBsDisplayName(char newName)
        {
            // Maps '1' and '2' to their labels; any other character keeps the default label.
            string displayName = "平仓";
            switch (newName)
            {
                case '2':
                    displayName = "卖出";
                    break;
                case '1':
                    displayName = "买入";
                    break;
            }
            return displayName;
        }

        /// <summary>
        /// Maps '2' and '4' to their labels; any other character, '1' included, keeps the default
        /// label.
        /// </summary>
        private string GetKpDisplayName(char newEntrustKp)
        {
            string displayName = "开仓";
            switch (newEntrustKp)
            {
                case '2':
                    displayName = "平仓";
                    break;
                case '4':
                    displayName = "平今";
                    break;
            }
            return displayName;
        }

        /// <summary>
        /// 推送处理器-委托字段
        /// </summary>
        /// <param name="value">推送委托</param>
        /// <param name="srcHandleID">操作ID</param>
        public void MsgHandle(ReqEntrustField value, string srcHandleID = null)
        {
            if (_locked)
            {
                return;
            }
            // The contract comes from the cached quotes through GetLastHQ rather than from
            // AllCode.
            RspQryHQSnapshot model = PublicDataService.GetInstance().GetLastHQ(value.EntrustCode, value.ExchangeType);
            if (model != null)
            {
                _isFieldChange = true;
                SelectedCode = model;
                // The hedge flag goes first, so the pushed direction and open/close replace any
                // values it forces, while the enable flags it set stay. The amount is ignored when
                // no group is bound.
                HedgeType = value.Hedge;
                EntrustBs = value.EntrustBs;
                EntrustKp = value.EntrustKp;

                EntrustAmount = value.EntrustAmount;
                EntrustKpVisibility = Visibility.Visible;
                _isFieldChange = false;
            }
        }

        /// <summary>
        /// 买卖价格
        /// </summary>
        /// <param name="t"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(BSPrice t, string srcHandleID = null)
        {
            // Runs synchronously on the UI thread. Switching to fixed mode with the one-shot flag
            // off keeps later quotes from replacing the pushed price.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                if (this.FollowPriceType != '0')
                {
                    SetEntrustPrice('0', switchTypeOnly: false);
                    _fixedPriceSwitched = true;
                }
                EntrustPrice = t.Price;
            }));
        }
        #region
        /// <summary>
        /// 最直接下单
        /// </summary>
        public ICommand EntrustOrderCommand
        {
            get
            {
                return new RelayCommand(EntrustOrder, CanEntrustOrder);
            }
        }

        /// <summary>
        /// 跳转设置命令
        /// </summary>
        public ICommand OpenGroupSettingCmd
        {
            get
            {
                return new RelayCommand(OpenGroupSetting);
            }
        }

        private void OpenGroupSetting()
        {
            // Publishes an open request for the plugin with this ID through the aggregator.
            var ofvCombine2Setting = new OpenPlugined(521);
            UcfContext.EventAggregator.Publish(ofvCombine2Setting, true);
        }

        private bool CanEntrustOrder()
        {
            return true;
        }

        /// <summary>
        /// 委托下单
        /// </summary>
        public void EntrustOrder()
        {
            // Returns without a message when there is no group, no contract or no positive amount;
            // logs a warning when the group has no accounts.
            if (BindGroup == null || SelectedCode == null || EntrustAmount <= 0)
            {
                return;
            }

            if (BindGroup.Users == null || BindGroup.Users.Count == 0)
            {
                NLogger.LogBusiWarn("组合[" + BindGroup.Name + "]无关联委托帐户！");
                return;
            }


            //重构Model
            string code = SelectedCode.Code;
            string exchangeType = SelectedCode.ExchangeType;
            // Single-character fields are sent as one-character strings, the same shape
            // LoadGroupEntrust reads back with [0]. A combined order maps to "1" and any other
            // order to an empty string.
            var entrust = new GroupEntrust()
            {
                IsCmdServer = false,
                Hedge = HedgeType.ToString(),
                GroupUser = BindGroup,
                Exchange = exchangeType,
                Code = code,
                Direction = EntrustBs.ToString(),
                Offset = EntrustKp.ToString(),
                Weave_type = IsComboShift ? "1" : "",
                Volume = EntrustAmount,
                Price = EntrustPrice
            };

            // With the prompt setting on, the order is sent only when the dialog returns true, and
            // the dialog's IsPrompt value is saved back to the setting. Otherwise the order is
            // sent at once. Both paths pass _contextId so that RspEntrustRecv can match the reply.
            if (ConfigManager.GetInstance().BizConfig.NewOrderPrompt)
            {
                var confirm = new MTGroupOrderConfirmDialog(entrust);
                var dr = confirm.ShowDialog();
                if (dr == true)
                {
                    //提示，则保存状态位
                    ConfigManager.GetInstance().BizConfig.NewOrderPrompt = confirm.IsPrompt;
                    CMDClientService.GetInstance().EntrustGroup(entrust, true, _contextId);
                }
            }
            else
            {
                CMDClientService.GetInstance().EntrustGroup(entrust, true, _contextId);
            }
        }
        #endregion
    }
}
