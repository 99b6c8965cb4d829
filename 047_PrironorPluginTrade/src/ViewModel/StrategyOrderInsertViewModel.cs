/*
 * Drives an order-entry form: it holds the chosen contract, direction, open/close flag, hedge
 * type, price and amount, keeps the price in step with quotes, and sends orders through
 * ClientService or, for user-defined combination contracts, through CMDClientService. Picking a
 * code sets SelectedCode, and CodeCheckedCommand then swaps the quote subscription, reloads tick
 * and lot steps and refreshes prices through UpdateWithHq. Quote updates arrive as "UpdateHQ"
 * change notices on the selected snapshot and re-run UpdateWithHq, whose result depends on
 * FollowPriceType, EntrustBs and isLockPrice together. Other screens can prefill the form through
 * the two MsgHandle overloads, unless Locked is set. Every order request and every order response
 * is matched by the single fixed _requestID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Core;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core;
using Prironor.Business.Core.Services;
using Prironor.Common;
using Prironor.Common.Converters;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.UserComb;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Prironor.Common.Config;
using System.Globalization;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;
using HSUCF.WPF.Controls;
using Prironor.Plugin.Trade.Model;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 委托录入
    /// </summary>
    public class StrategyOrderInsertViewModel : INotifyPropertyChanged, IHandle<EntrustHq>, IHandle<ReqEntrustField>
    {
        /// <summary>
        /// Follow type whose branch in UpdateWithHq prices from the limit-up and limit-down fields.
        /// FollowPriceTypeCommand cycles '0' → '1' → this value → '0'.
        /// </summary>
        public const char FollowType_SCJ = '3';

        /// <summary>
        /// Fixed id stamped on every order request and on the synthetic code-check result.
        /// RspEntrustRecv logs only responses that carry this id, so changing it changes which
        /// results this form reports.
        /// </summary>
        private int _requestID = -100011;
        /// <summary>
        /// The same subscriber instance is passed to ReqSubHq and to ReqCancelSubHq, so a cancel
        /// targets the subscription this form made earlier.
        /// </summary>
        private readonly Prironor.DataModel.Hq.QuoteSubscriber quoteSubscriber = new Prironor.DataModel.Hq.QuoteSubscriber { Subscriber = "StrategyOrderInsertViewModel" };
        private bool _locked;
        private ObservableCollection<RspQryHQSnapshot> _allCode;
        private RspQryHQSnapshot _selectedCode;
        private string _codeName = ResourceUtility.LoadString("page_entrust_order_code_name");
        /// <summary>
        /// Code whose quotes are currently subscribed. It can lag behind _selectedCode until
        /// CodeCheckedCommand runs, and the comparison between the two decides whether a
        /// resubscribe happens.
        /// </summary>
        private RspQryHQSnapshot _subscribedCode;
        /// <summary>
        /// Set by the snapshot overload of UpdateRspEntrust. Every entrust command checks it to
        /// choose between the combination path and the single-contract path.
        /// </summary>
        private CombinationType combType;
        private char _hedgeType;
        private bool _isHedgeEnable = true;
        private BusiType _heBusType = BusiType.BusiFutu;
        private char _entrustBs;
        private char _entrustKp;
        /// <summary>
        /// While true and the follow type is '0', the next UpdateWithHq copies the last price into
        /// EntrustPrice once and then clears the flag. It starts true so the first quote fills the
        /// price box.
        /// </summary>
        private bool isLockPrice = true;
        /// <summary>
        /// '0' means the price box is left alone apart from the one-time fill; '1', '2' and '3'
        /// make UpdateWithHq rewrite the price from each quote.
        /// </summary>
        private char _followPriceType = '0';
        private double _entrustPrice;
        private decimal _priceStep = 0.1m;
        private double _buy1Price;
        private double _sale1Price;
        private int _entrustAmount;
        private decimal _amountStep = 1m;
        private List<RspStrategy> _strategyInfo;
        private RspStrategy _strategy;
        private string _buyBtnCount;
        private string _saleBtnCount;
        private string _dropBtnCount;
        private double _sbPrice;
        private double _bbPrice;
        private double _dropPrice;
        /// <summary>
        /// Only the value '2' is tested. In follow types '1' and '2' it makes UpdateWithHq use the
        /// last price instead of a bid or ask.
        /// </summary>
        private char _tradeModel = '0';

        public StrategyOrderInsertViewModel()
        {
            AllCode = PublicDataService.GetInstance().GetAllMarketCode();
            // EntrustBs is set while _followPriceType is still '0', so its setter skips the quote
            // refresh. No code is selected at this point anyway.
            EntrustBs = '1';
            EntrustKp = '1';
            EntrustPrice = 0;
            FollowPriceType = '0';
            HedgeType = '0';
            BuyBtnContent = "page_entrust_order_button_buy_short";
            SaleBtnContent = "page_entrust_order_button_sale_short";
            DropBtnContent = "page_entrust_order_button_close_short";
            Locked = false;
            HEBusType = BusiType.BusiFutu;
            StrategyInfos = ClientService.GetInstance().GetStrategyList();
            // Must exist before any code is selected, because the snapshot overload of
            // UpdateRspEntrust clears and refills it.
            CombEntrustLegsList = new ObservableCollection<CombEntrustLeg>();
            // Must run before a combination code is selected, because each generated leg takes
            // AccountNameList[0] as its default account.
            InitAccountName();
            InitHedgeName();
            InitKpFlagName();
            // Registers with the event aggregator so the two MsgHandle overloads receive EntrustHq
            // and ReqEntrustField messages from other views.
            UcfContext.EventAggregator.Subscribe(this, null);
            ClientService.GetInstance().RspEntrustNotice += RspEntrustRecv;
        }

        /// <summary>
        /// 锁定委托合约
        /// </summary>
        public bool Locked
        {
            get { return _locked; }
            set
            {
                _locked = value;
                RaisePropertyChanged("Locked");
            }
        }

        /// <summary>
        /// Lock Command
        /// </summary>
        public ICommand LockCommand
        {
            // Each read builds a new RelayCommand. The command objects hold no state of their own;
            // all state lives in this view model.
            get => new RelayCommand(LockCommandExect);
        }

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
        
        /// <summary>
        /// 选择的代码
        /// </summary>
        public RspQryHQSnapshot SelectedCode
        {
            get { return _selectedCode; }
            set
            {
                // Setting the same instance again does nothing. This avoids repeating the button,
                // leg and handler work.
                if (_selectedCode != value)
                {
                    if (_selectedCode != null)
                    {
                        // Detaches from the previous snapshot so that only the current selection's
                        // quote notices can move prices.
                        _selectedCode.PropertyChanged -= SelectedCode_PropertyChanged;
                    }
                    _selectedCode = value;
                    RaisePropertyChanged("SelectedCode");

                    // Passes a RspQryHQSnapshot, so this calls the snapshot overload. That
                    // overload sets CombType, the combination legs and the shift option; it does
                    // not change button labels.
                    UpdateRspEntrust(_selectedCode);

                    if (_selectedCode != null)
                    {
                        _selectedCode.PropertyChanged += SelectedCode_PropertyChanged;
                    }
                }
            }
        }

        void SelectedCode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Snapshots raise other property names as well. Only "UpdateHQ" is treated as a fresh
            // quote and triggers a price refresh.
            if (e.PropertyName == "UpdateHQ")
            {
                var hq = sender as RspQryHQSnapshot;
                if (hq != null)
                {
                    UpdateWithHq(hq);
                }
            }
        }

        /// <summary>
        /// 代码名称
        /// </summary>
        public string CodeName
        {
            get { return _codeName; }
            set
            {
                _codeName = value;
                RaisePropertyChanged("CodeName");
            }
        }


        /// <summary>
        /// 证券类型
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

        /// <summary>
        /// Builds a successful check result straight from the snapshot, with ErrorNo 0 and the
        /// shared request id. It publishes the result to other listeners and also feeds it to
        /// CodeCheckCallback, which sets the price and amount steps.
        /// </summary>
        private void OnRspCheckCode(RspQryHQSnapshot e)
        {
            RspCheckCode rsp = new RspCheckCode
            {
                EntrustCode = e.Code,
                PriceStep = e.TickSize,
                ExchangeType = e.ExchangeType,
                LastPrice = e.LastPx,
                RequestID = _requestID,
                ErrorNo = 0
            };
            UcfContext.EventAggregator.Publish(rsp);

            CodeCheckCallback(rsp);
        }

        /// <summary>
        /// 代码焦点改变Command
        /// </summary>
        public ICommand CodeCheckedCommand
        {
            get => new RelayCommand<object>(CodeCheckCommandExect);
        }

        /// <summary>
        /// Acts only when the selection differs from the subscribed code. Re-running the command on
        /// the same code keeps the current subscription and prices.
        /// </summary>
        private void CodeCheckCommandExect(object e)
        {
            if (SelectedCode != null && _subscribedCode != SelectedCode)
            {
                // 取消订阅行情
                if(_subscribedCode != null)
                    ClientService.GetInstance().ReqCancelSubHq(quoteSubscriber, _subscribedCode);
                // 重新赋值
                OnSubHq(SelectedCode);
            }
        }

        /// <summary>
        /// Order matters here. The legs and combination type are set first, then the steps, then
        /// _subscribedCode and the name, and only then is the cached quote applied. UpdateWithMemHq
        /// reads SelectedCode, which CodeCheckCommandExect has made equal to e.
        /// </summary>
        private void OnSubHq(RspQryHQSnapshot e)
        {

            UpdateRspEntrust(e);
            OnRspCheckCode(e);
            _subscribedCode = e;
            CodeName = _subscribedCode.CodeName;
            UpdateWithMemHq();

            HEBusType = PublicDataService.GetInstance().GetCodeType(e.Code, e.ExchangeType);
            // For securities the open flag is forced to '1' and the hedge to '0', and both inputs
            // are disabled. Other business types re-enable them.
            if(HEBusType == BusiType.BusiSecu)
            {
                EntrustKp = '1';
                HedgeType = '0';
                IsHedgeEnable = false;
                IsKpEnable = false;
            }
            else
            {
                IsHedgeEnable = true;
                IsKpEnable = true;
            }

            // 请求行情
            ClientService.GetInstance().ReqQuoteQry(_subscribedCode.Code, _subscribedCode.ExchangeType);
            // 订阅行情
            ClientService.GetInstance().ReqSubHq(quoteSubscriber, _subscribedCode);

            // Announces the newly subscribed code to other listeners on the event aggregator.
            TradeHQCode hq = new TradeHQCode { HQ = e };
            UcfContext.EventAggregator.Publish(hq);
        }

        /// <summary>
        /// 套保类型
        /// </summary>
        public char HedgeType
        {
            get { return _hedgeType; }
            set
            {
                _hedgeType = value;
                RaisePropertyChanged("HedgeType");
            }
        }

        /// <summary>
        /// 是否可修改套保类型
        /// </summary>
        public bool IsHedgeEnable
        {
            get { return _isHedgeEnable; }
            set
            {
                _isHedgeEnable = value;
                RaisePropertyChanged("IsHedgeEnable");
            }
        }

        /// <summary>
        /// 业务类型
        /// </summary>
        public BusiType HEBusType
        {
            get { return _heBusType; }
            set
            {
                _heBusType = value;
                RaisePropertyChanged("HEBusType");
            }
        }

        private Visibility _shiftVisibility = Visibility.Collapsed;
        /// <summary>
        /// 移仓是否可视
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
        
        private bool _isComboShift;
        /// <summary>
        /// 是否组合移仓
        /// </summary>
        public bool IsComboShift
        {
            get { return _isComboShift; }
            set
            {
                _isComboShift = value;
                RaisePropertyChanged("IsComboShift");
            }
        }


        /// <summary>
        /// 多空类型
        /// </summary>
        public char EntrustBs
        {
            get { return _entrustBs; }
            set
            {
                _entrustBs = value;
                RaisePropertyChanged("EntrustBs");

                //根据多空方向，行情跟随价带入价格
                if (FollowPriceType != '0')
                {
                    UpdateWithMemHq();
                }
            }
        }

        /// <summary>
        /// 开平方向
        /// </summary>
        public char EntrustKp
        {
            get { return _entrustKp; }
            set
            {
                _entrustKp = value;
                RaisePropertyChanged("EntrustKp");
            }
        }

        private bool _isKpEnable = true;

        /// <summary>
        /// 开平方向是否可选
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
        /// 根据业务类型设置开平方向是否可选
        /// </summary>
        public void SetKpEnable(BusiType tp)
        {
            // Only securities lock the open/close selector. Every other business type, including
            // unknown ones, enables it.
            switch (tp)
            {
                case BusiType.BusiSecu:
                    IsKpEnable = false;
                    break;
                default:
                    IsKpEnable = true;
                    break;
            }
        }



        /// <summary>
        /// 行情跟随类型
        /// </summary>
        public char FollowPriceType
        {
            get { return _followPriceType; }
            set
            {
                _followPriceType = value;
                RaisePropertyChanged("FollowPriceType");
            }
        }
        
        /// <summary>
        /// 行情跟随类型Command
        /// </summary>
        public ICommand FollowPriceTypeCommand
        {
            get => new RelayCommand(FollowPriceTypeCommandExect);
        }
        /// <summary>
        /// Cycle example: '0' → '1' → '3' → '0'. For user combination codes, '1' goes straight back
        /// to '0' because the limit-price mode is skipped for them. Type '2' has no branch here, so
        /// the command leaves it unchanged.
        /// </summary>
        private void FollowPriceTypeCommandExect()
        {
            if(FollowPriceType == '0')
            {
                UpdatePriceType('1', true);
            }
            else if(FollowPriceType == '1')
            {
                if (SelectedCode != null && SelectedCode.ExchangeType == GlobalConstants.USERCOMBTYPE)
                {
                    UpdatePriceType('0', true);
                }
                else
                {
                    UpdatePriceType(FollowType_SCJ, true);
                }
            }
            else if(FollowPriceType == FollowType_SCJ)
            {
                UpdatePriceType('0', true);
            }
        }

        /// <summary>
        /// 更改行情跟随类型并按最新行情刷新价格
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="enable"></param>
        private void UpdatePriceType(char pt, bool enable = true)
        {
            // The follow type changes even with no code selected. The price refresh below needs a
            // selected code.
            FollowPriceType = pt;
            if (SelectedCode == null)
                return;

            // With enable true and pt '0', the next quote writes the last price into the box. With
            // false, a price the user typed is kept.
            isLockPrice = enable;
            // The cached quote may be null for a code not yet quoted. UpdateWithHq ignores a null
            // quote.
            RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(SelectedCode.Code, "");
            UpdateWithHq(hq);
        }

        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice
        {
            get { return _entrustPrice; }
            set
            {
                _entrustPrice = value;
                RaisePropertyChanged("EntrustPrice");

                //手工修改委托价，修改行情跟随类型为手动价格
                if (new System.Diagnostics.StackTrace().GetFrames()[1].GetMethod().Name == "PriceTextBox_PreviewLostKeyboardFocus")
                {
                    if (FollowPriceType != '0')
                        UpdatePriceType('0', false);
                }
            }
        }

        /// <summary>
        /// 输入框步长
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
        /// 买一价格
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
        /// 卖一价格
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
        /// 初始化最新，买一，卖一概念
        /// </summary>
        public void UpdateWithMemHq()
        {
            if (null == SelectedCode)
                return;
            // Forces the one-time copy of the last price when the follow type is '0'. Other follow
            // types recompute the price regardless.
            isLockPrice = true;  //刷新报价，将价格锁定

            RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(SelectedCode.Code, "");
            UpdateWithHq(hq);
        }


        /// <summary>
        /// 根据快照刷新显示
        /// </summary>
        public void UpdateWithHq(RspQryHQSnapshot hq)
        {
            // A missing quote leaves every price, including Buy1Price and Sale1Price, unchanged.
            if (hq == null)
                return;
            // Manual mode: the entrust price is filled once from LastPx while isLockPrice is set.
            // After that all three button prices just mirror whatever is in the price box.
            if (FollowPriceType == '0')
            {
                if (isLockPrice)  //是否不改动输入框的价格
                {
                    //没有买卖，默认取价格
                    EntrustPrice = hq.LastPx;
                    isLockPrice = false;
                }

                BuyBtnPrice = EntrustPrice;
                SaleBtnPrice = EntrustPrice;
                DropBtnPrice = EntrustPrice;
            }

            // Best bid and ask are refreshed on every quote, whatever the follow type.
            Buy1Price = hq.BuyPx;
            Sale1Price = hq.SalePx;

            // Opposite-side pricing. Example: BuyPx 100.0 and SalePx 100.2 with EntrustBs '1' and
            // TradeModel not '2' give EntrustPrice 100.2, BuyBtnPrice 100.2, and SaleBtnPrice and
            // DropBtnPrice 100.0.
            if (FollowPriceType == '1')
            {
                BuyBtnPrice = hq.SalePx;
                SaleBtnPrice = hq.BuyPx;
                DropBtnPrice = hq.BuyPx;
                if (TradeModel == '2')
                {
                    EntrustPrice = hq.LastPx;
                }
                else if (EntrustBs == '1')
                {
                    EntrustPrice = hq.SalePx;
                }
                else if (EntrustBs == '2')
                {
                    EntrustPrice = hq.BuyPx;
                }
            }
            else if (FollowPriceType == '2')
            {
                BuyBtnPrice = hq.BuyPx;
                SaleBtnPrice = hq.SalePx;
                DropBtnPrice = hq.SalePx;
                if (TradeModel == '2')
                {
                    EntrustPrice = hq.LastPx;
                }
                else if (EntrustBs == '1')
                {
                    EntrustPrice = hq.BuyPx;
                }
                else if (EntrustBs == '2')
                {
                    EntrustPrice = hq.SalePx;
                }
            }
            else if(FollowPriceType == FollowType_SCJ)//涨跌停
            {
                BuyBtnPrice = hq.UpPx;
                SaleBtnPrice = hq.DownPx;
                if (EntrustBs == '1')
                {
                    EntrustPrice = hq.UpPx;
                }
                else if (EntrustBs == '2')
                {
                    EntrustPrice = hq.DownPx;
                }
                else
                {
                    EntrustPrice = 0;
                }
            }

        }


        /// <summary>
        /// No range check is done here. Reset sets it to 0 and MsgHandle sets per-type defaults.
        /// </summary>
        public int EntrustAmount
        {
            get { return _entrustAmount; }
            set
            {
                _entrustAmount = value;
                RaisePropertyChanged("EntrustAmount");
            }
        }

        /// <summary>
        /// 委托量检查Command
        /// </summary>
        public ICommand CheckAmountCommand
        {
            get => new RelayCommand(CheckAmountCommandExect);
        }

        private void CheckAmountCommandExect()
        {
            RspQryHQSnapshot hq = SelectedCode;
        }

        /// <summary>
        /// 委托量步长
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
        /// 策略信息
        /// </summary>
        public List<RspStrategy> StrategyInfos
        {
            get { return _strategyInfo; }
            set
            {
                _strategyInfo = value;
                RaisePropertyChanged("StrategyInfos");
            }
        }

        /// <summary>
        /// 用户选择的策略信息
        /// </summary>
        public RspStrategy SelectedStrategy
        {
            get { return _strategy; }
            set
            {
                _strategy = value;
                RaisePropertyChanged("SelectedStrategy");
            }
        }
        
        /// <summary>
        /// Entrust Command
        /// </summary>
        public ICommand EntrustCommand
        {
            get => new RelayCommand(EntrustCommandExect);
        }

        /// <summary>
        /// 委托买入Command
        /// </summary>
        public ICommand EntrustBuyCommand
        {
            get => new RelayCommand(EntrustBuyCommandExect);
        }

        /// <summary>
        /// 委托卖出Command
        /// </summary>
        public ICommand EntrustSaleCommand
        {
            get => new RelayCommand(EntrustSaleCommandExect);
        }

        /// <summary>
        /// 买入按钮名称
        /// </summary>
        public string BuyBtnContent
        {
            get { return _buyBtnCount; }
            set
            {
                _buyBtnCount = value;
                RaisePropertyChanged("BuyBtnContent");
            }
        }

        /// <summary>
        /// 卖出按钮名称
        /// </summary>
        public string SaleBtnContent
        {
            get { return _saleBtnCount; }
            set
            {
                _saleBtnCount = value;
                RaisePropertyChanged("SaleBtnContent");
            }
        }

        /// <summary>
        /// 平仓按钮名称
        /// </summary>
        public string DropBtnContent
        {
            get { return _dropBtnCount; }
            set
            {
                _dropBtnCount = value;
                RaisePropertyChanged("DropBtnContent");
            }
        }

        /// <summary>
        /// 卖出按钮价格
        /// </summary>
        public double SaleBtnPrice
        {
            get { return _sbPrice; }
            set
            {
                _sbPrice = value;
                RaisePropertyChanged("SaleBtnPrice");
            }
        }

        /// <summary>
        /// 买入按钮价格
        /// </summary>
        public double BuyBtnPrice
        {
            get { return _bbPrice; }
            set
            {
                _bbPrice = value;
                RaisePropertyChanged("BuyBtnPrice");
            }
        }

        /// <summary>
        /// 平仓按钮价格
        /// </summary>
        public double DropBtnPrice
        {
            get { return _dropPrice; }
            set
            {
                _dropPrice = value;
                RaisePropertyChanged("DropBtnPrice");
            }
        }

        public ICommand ThreeBuyCommand
        {
            get => new RelayCommand(ThreeBuyCommandExec);
        }

        public ICommand ThreeSaleCommand
        {
            get => new RelayCommand(ThreeSaleCommandExec);
        }

        public ICommand ThreeDropCommand
        {
            get => new RelayCommand(ThreeDropCommandExec);
        }

        /// <summary>
        /// 更新委托按钮显示
        /// </summary>
        /// <param name="e"></param>
        private void UpdateRspEntrust(ReqEntrustField e = null)
        {
            // Sets resource keys, not display text. A null request restores the default keys.
            // Directions other than '1' and '2' leave the current labels in place.
            if(e != null)
            {
                if(e.EntrustBs == '1')
                {
                    BuyBtnContent = "page_entrust_order_button_buy_short";
                    SaleBtnContent = "page_entrust_order_button_sale_short_buy";
                    DropBtnContent = "page_entrust_order_button_close_short_buy";
                }
                else if(e.EntrustBs == '2')
                {
                    BuyBtnContent = "page_entrust_order_button_sale_short_buy";
                    SaleBtnContent = "page_entrust_order_button_sale_short";
                    DropBtnContent = "page_entrust_order_button_sale2_short";
                }
            }
            else
            {
                BuyBtnContent = "page_entrust_order_button_buy_short";
                SaleBtnContent = "page_entrust_order_button_sale_short";
                DropBtnContent = "page_entrust_order_button_close_short";
            }
            
        }

        /// <summary>
        /// Reset Command
        /// </summary>
        public ICommand ResetCommand
        {
            get => new RelayCommand(ResetCommandExect);
        }

        /// <summary>
        /// TradeModel - 买卖下单模式
        /// </summary>
        public char TradeModel
        {
            get { return _tradeModel; }
            set
            {
                _tradeModel = value;
                RaisePropertyChanged("TradeModel");
            }
        }

        private void OnSendEntrust(ReqEntrustField e)
        {
            // An empty code ends the send with a logged error before any dialog, which covers
            // commands fired with no selected code.
            if (string.IsNullOrEmpty(e.EntrustCode))
            {
                NLogger.LogBusiError("请输入有效的交易代码", "");
                return;
            }

            var userbase = ClientService.GetInstance().CurUserBase;
            // Orders are refused with a warning when the current user's business type is unknown
            // and the account name contains a specific marker text.
            if (userbase.BusiType == BusiType.BusiUnknow && userbase.AccountName.Contains("模拟"))
            {
                HsMessageBox.Show(ResourceUtility.LoadString("page_entrust_order_simulate_account_illegal"), ResourceUtility.LoadString("public_msg_warn"));
                return;
            }

            // The confirmation dialog appears only while NewOrderPrompt is on. Cancelling it drops
            // the order.
            if(ConfigManager.GetInstance().BizConfig.NewOrderPrompt)
            {
                BusiType busitype = PublicDataService.GetInstance().GetCodeType(e.EntrustCode, e.ExchangeType);
                string kpFlag = EntrustConverter.GetKp(e.EntrustKp) as string;
                string bs = EntrustConverter.GetBs(e.EntrustBs) as string; 
                string hd = EntrustConverter.GetHedge(e.Hedge) as string;
                string showContent = ResourceUtility.LoadString("page_entrust_order_confirm_window_code")
                    + "[" + e.EntrustCode + "] " +
                    ResourceUtility.LoadString("page_entrust_order_confirm_window_busi")
                    + "[" + bs + "] ";
                // For options the open/close part is left out of the confirmation text.
                if(busitype != BusiType.BusiSopt)
                {
                    showContent += ResourceUtility.LoadString("page_entrust_order_confirm_window_kp")
                        + "[" + kpFlag + "] ";
                }
                showContent += ResourceUtility.LoadString("page_entrust_order_confirm_window_price")
                    + "[" + e.EntrustPrice + "] " +
                    ResourceUtility.LoadString("page_entrust_order_confirm_window_amount")
                    + "[" + e.EntrustAmount + "] " +
                    ResourceUtility.LoadString("page_entrust_order_confirm_window_hedge")
                    + "[" + hd + "] ";


                string extendContent = "";
                // The extra notes below are built only for options, using the cached quote for
                // that code and exchange.
                RspQryHQSnapshot hq = busitype == BusiType.BusiSopt ? PublicDataService.GetInstance().GetLastHQ(e.EntrustCode,e.ExchangeType) : null;
                if(hq != null)
                {
                    // The trade date plus seven days is turned back into a yyyyMMdd integer. Plain
                    // integer comparison then works because that format sorts in date order.
                    DateTime dateTime = DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                    int date = int.Parse(dateTime.AddDays(7).ToString("yyyyMMdd"));


                    // At most one of the two date notes is added. A near exercise end date takes
                    // priority over a near exercise date.
                    if (hq.ExeEndDate <= date)
                    {
                        extendContent += ResourceUtility.LoadString("page_entrust_order_confirm_window_lastdate")
                        + hq.ExeEndDate + "] ";

                    }
                    else if(hq.ExeDate <= date)
                    {
                        extendContent += ResourceUtility.LoadString("page_entrust_order_confirm_window_exeprice")
                        + hq.ExeDate + "] ";
                    }

                    if(hq.OptionUpdatedStatus != 'M')
                    {
                        extendContent += ResourceUtility.LoadString("page_entrust_order_confirm_window_optionupdatedstatus")
                        + hq.OptionUpdatedStatus.ToString() + "] ";
                    }

                    if(hq.TradeStatus != null && hq.TradeStatus.Contains("max_long_hold") && hq.TradeStatus.Contains("1073741824"))
                    {
                        extendContent += ResourceUtility.LoadString("page_entrust_order_confirm_window_long_trade")
                        + (hq.TradeStatus.Contains("max_long_hold")? ResourceUtility.LoadString("page_entrust_order_confirm_window_only_close") : ResourceUtility.LoadString("page_entrust_order_confirm_window_no_trade")) + "] ";
                    }
                }



                MTOrderConfirmDialog dlg = new MTOrderConfirmDialog(System.Windows.Application.Current.FindResource("page_entrust_order_confirm_window").ToString(), showContent, extendContent);
                if (!dlg.ShowModal())
                    return;

                // Unticking the "prompt again" box turns NewOrderPrompt off, so later orders skip
                // the dialog.
                if (!dlg.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.NewOrderPrompt = false;
                }
            }

            // 用户账号
            e.FundAccount = ClientService.GetInstance().CurUserBase.AccountID;
            // 价格类型
            e.Pt = (PriceType)(FollowPriceType - '0');

            NLogger.LogBusiBasic(string.Format(ResourceUtility.LoadString("page_entrust_order_report_msg"),ResourceUtility.LoadString("page_entrust_order_report_sendentrust"),ResourceUtility.LoadString("page_entrust_order_report_code"), e.EntrustCode,ResourceUtility.LoadString("page_entrust_order_report_price"), e.EntrustPrice,ResourceUtility.LoadString("page_entrust_order_report_amount"), EntrustAmount,ResourceUtility.LoadString("page_entrust_order_report_bs"),
                                EntrustConverter.GetBs(e.EntrustBs), ResourceUtility.LoadString("page_entrust_order_report_kp"), EntrustConverter.GetKp(e.EntrustKp), 
                                ResourceUtility.LoadString("page_entrust_order_report_hedge"), EntrustConverter.GetHedge(e.Hedge)), "");
            // 发送委托
            ClientService.GetInstance().Entrust(e, userbase);
        }

        /// <summary>
        /// Reads SelectedCode rather than the code in e, so it relies on being called while that
        /// selection is the checked code. The price step comes from the data service, not from the
        /// snapshot.
        /// </summary>
        private void CodeCheckCallback(RspCheckCode e)
        {
            RspQryHQSnapshot hq = SelectedCode;
            PriceStep = (decimal)PublicDataService.GetInstance().GetStepPrice(e.EntrustCode, e.ExchangeType);
            BusiType tp = PublicDataService.GetInstance().GetCodeType(e.EntrustCode, e.ExchangeType);
            // Lot size falls back when SharesPerHand is 0. Example: a security with SharesPerHand
            // 0 gets AmountStep 100; a future or any other type gets 1.
            if (tp == BusiType.BusiFutu)
                AmountStep = hq.SharesPerHand == 0 ? 1 : hq.SharesPerHand;
            else if (tp == BusiType.BusiSecu)
                AmountStep = hq.SharesPerHand == 0 ? 100 : hq.SharesPerHand;
            else
                AmountStep = hq.SharesPerHand == 0 ? 1 : hq.SharesPerHand;
            SetKpEnable(tp);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Only responses carrying this form's fixed request id are reported. The log shows
        /// ArbitCode when it is not blank and otherwise the plain code. A failure also plays the
        /// failure sound.
        /// </summary>
        public void RspEntrustRecv(RspEntrust rsp)
        {
            if (rsp == null)
                return;
            if(rsp.RequestID == _requestID)
            {
                if(rsp.ErrorNo == 0)
                {
                    NLogger.LogBusiInfo("下单成功,合约:" + (string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.EntrustCode : rsp.ArbitCode) + ",委托号:" + rsp.EntrustNo, "");
                }
                else
                {
                    SoundUtility.GetInstance().PlayEntrustFailed();
                    NLogger.LogBusiError("下单失败,合约:" + (string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.EntrustCode : rsp.ArbitCode) + ",详情:" + rsp.ErrorInfo, "");
                }
            }
        }

        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
            // While Locked, messages from other views cannot replace the contract or fields on
            // this form.
            if (Locked)
                return;
            // FirstOrDefault returns null for a code missing from AllCode. The switch below then
            // falls to the default amount.
            SelectedCode = AllCode.FirstOrDefault(x => x.Code == value.HQ.Code && x.ExchangeType == value.HQ.ExchangeType);
            if(value.TradeDirection == '1' || value.TradeDirection == '2')
            {
                // For custom combinations the direction on the form is left as the user set it.
                // The follow type still switches to '1'.
                if(CombType != CombinationType.CustomComb)
                {
                    EntrustBs = value.TradeDirection;
                }
                // Runs after EntrustBs so the opposite-side price uses the new direction. Example:
                // direction '2' sets EntrustPrice to BuyPx.
                UpdatePriceType('1', true);
            }
            // Default amounts: 100 for securities and 1 for every other type, including a code not
            // found in AllCode.
            switch(SelectedCode?.BusiType)
            {
                case BusiType.BusiFutu:
                    EntrustAmount = 1;
                    break;
                case BusiType.BusiSecu:
                    EntrustAmount = 100;
                    break;
                case BusiType.BusiSopt:
                    EntrustAmount = 1;
                    break;
                    default:
                    EntrustAmount = 1;
                    break;
            }
        }

        /// <summary>
        /// 刷新Command
        /// </summary>
        public ICommand RefreshCommand
        {
            get => new RelayCommand( () => {});
        }

        public void MsgHandle(ReqEntrustField value, string srcHandleID = null)
        {
            if (Locked)
                return;

            // The form is filled only when a cached quote exists for the requested code and
            // exchange. Otherwise the message is ignored.
            RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(value.EntrustCode, value.ExchangeType);
            if (hq != null)
            {
                // The cached snapshot itself becomes the selection, so its "UpdateHQ" notices now
                // drive prices.
                SelectedCode = hq;
                HedgeType = value.Hedge;
                EntrustBs = value.EntrustBs;
                EntrustKp = value.EntrustKp;
                EntrustAmount = value.EntrustAmount;
                // Here the request overload runs, so the button labels follow the incoming
                // direction.
                UpdateRspEntrust(value);
                UpdatePriceType('1', true);
            }
        }

        /// <summary>
        /// 账户信息列表
        /// </summary>
        public ObservableCollection<UserBase> AccountNameList { get; set; }

        /// <summary>
        /// Filled once at construction. Combination legs default to the first entry.
        /// </summary>
        private void InitAccountName()
        {
            AccountNameList = new ObservableCollection<UserBase>();
            var users = ClientService.GetInstance().GetAllUsers();
            foreach (UserBase user in users)
            {
                AccountNameList.Add(user);
            }
        }

        /// <summary>
        /// 套保类型列表
        /// </summary>
        public ObservableCollection<string> HedgeNameList { get; set; }

        /// <summary>
        /// The order of the Add calls sets the list positions: flags '0', '2', '1'. A list position
        /// is therefore not the flag character.
        /// </summary>
        private void InitHedgeName()
        {
            HedgeNameList = new ObservableCollection<string>();
            HedgeNameList.Add(EntrustConverter.GetSpecFlagStr('0'));
            HedgeNameList.Add(EntrustConverter.GetSpecFlagStr('2'));
            HedgeNameList.Add(EntrustConverter.GetSpecFlagStr('1'));
        }

        /// <summary>
        /// 开平方向名字列表
        /// </summary>
        public ObservableCollection<string> KpFlagNameList { get; set; }

        /// <summary>
        /// Display positions map to open/close flags '1', '2', '4' and '5', in that order.
        /// </summary>
        private void InitKpFlagName()
        {
            KpFlagNameList = new ObservableCollection<string>();
            KpFlagNameList.Add(EntrustConverter.GetKp('1'));
            KpFlagNameList.Add(EntrustConverter.GetKp('2'));
            KpFlagNameList.Add(EntrustConverter.GetKp('4'));
            KpFlagNameList.Add(EntrustConverter.GetKp('5'));
        }

        /// <summary>
        /// 组合委托时的席位指令列表集合 
        /// </summary>
        private ObservableCollection<CombEntrustLeg> _combEntrustLegsList;
        public ObservableCollection<CombEntrustLeg> CombEntrustLegsList
        {
            get { return _combEntrustLegsList; }
            set
            {
                _combEntrustLegsList = value;
                RaisePropertyChanged("CombEntrustLegsList");
            }
        }

        /// <summary>
        /// 组合委托
        /// </summary>

        public void EntrustUserCombOrder()
        {
            UserCombEntrust order = new UserCombEntrust();
            order.EntrustCode = SelectedCode.Code;
            order.ExchangeType = SelectedCode.ExchangeType;
            order.EntrustBs = EntrustBs;
            order.EntrustAmount = EntrustAmount;
            order.EntrustPrice = EntrustPrice;
            order.combContract = ((SelectedCode as IUserCombContractMarketData).GetUserCombContract());
            order.entrustLegInfo = new List<CombEntrustLeg>();
            // Legs are cloned, so edits made on the form after sending do not change the order
            // object.
            foreach(CombEntrustLeg leg in CombEntrustLegsList)
            {
                order.entrustLegInfo.Add(leg.Clone());
            }

            if (!OrderConfirmDlgForUserCombPrompt(order))
                return;

            // Sent with the same fixed request id used by single-contract orders.
            CMDClientService.GetInstance().EntrustUserComb(order, _requestID);
        }

        private bool OrderConfirmDlgForUserCombPrompt(UserCombEntrust order)
        {

            // Lists the combination order, then each leg's direction, code and account. Cancelling
            // returns false and nothing is sent. Opting out of further prompts turns
            // CombNewOrderPrompt off and saves the system settings.
            if (ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt)
            {
                string showContent = ResourceUtility.LoadString("page_entrust_order_confirm_window_code") + "[" + order.EntrustCode + "] " +
                    ResourceUtility.LoadString("page_entrust_order_confirm_window_busi") + "[" + EntrustConverter.GetBs(order.EntrustBs) + "] " +
                    ResourceUtility.LoadString("page_entrust_order_confirm_window_price") + "[" + order.EntrustPrice.ToString() + "] " +
                    ResourceUtility.LoadString("page_entrust_order_confirm_window_amount") + "[" + order.EntrustAmount.ToString() + "] ";
                foreach (var v in order.entrustLegInfo)
                {
                    showContent += EntrustConverter.GetBs(v.EntrustBS) + "[" + v.Code + "]" + "[" + v.Account + "] ";
                }
                MTOrderConfirmDialog dlg = new MTOrderConfirmDialog(System.Windows.Application.Current.FindResource("page_entrust_order_confirm_window").ToString(), showContent, "");
                if (!dlg.ShowModal())
                    return false;

                if (!dlg.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt = false;
                    ConfigManager.GetInstance().SystemConfig.SaveSystemSetting();
                }

            }

            return true;
        }

        /// <summary>
        /// Null input changes nothing, which keeps the previous combination state when the
        /// selection is cleared.
        /// </summary>
        private void UpdateRspEntrust(RspQryHQSnapshot e)
        {
            if (e == null)
                return;

            if (e.ExchangeType == GlobalConstants.USERCOMBTYPE)
            {
                // Limit-price following is reset to '0' for user combinations, matching the
                // follow-type cycle that skips it for them.
                if (FollowPriceType == FollowType_SCJ)
                {
                    FollowPriceType = '0';
                }

                CombType = CombinationType.CustomComb;
                ShiftVisibility = Visibility.Collapsed;
                // Legs are rebuilt from the contract's leg list with default hedge '0' and open
                // flag '1'. Any leg edits from a previous combination are discarded.
                CombEntrustLegsList.Clear();
                foreach (UserCombLegModel leg in (e as IUserCombContractMarketData).GetUserCombContract().GetUserCombLegList())
                {
                    CombEntrustLeg item = new CombEntrustLeg();
                    item.Code = leg.Contract;
                    item.ExchangeType = leg.ExchangeType;
                    item.EntrustBS = leg.Direction;
                    item.Account = AccountNameList[0];
                    item.Hedge = '0';
                    item.KpFlag = '1';
                    CombEntrustLegsList.Add(item);
                }
                // The price step comes from SelectedCode rather than e. The return keeps CombType
                // at CustomComb.
                PriceStep = (decimal)SelectedCode.PriceStep;
                return;
            }

            // Both non-combination branches set CombType to Swap. Only a code containing '&' shows
            // the position-shift option.
            if (e.Code.Contains('&'))
            {
                CombType = CombinationType.Swap;
                ShiftVisibility = Visibility.Visible;
                // 移仓：(卖平买建)
            }
            else
            {
                CombType = CombinationType.Swap;
                ShiftVisibility = Visibility.Collapsed;
            }
        }

        private void LockCommandExect()
        {
            Locked = !Locked;
        }

        private void EntrustCommandExect()
        {
            if(this.CombType == CombinationType.CustomComb)
            {
                EntrustUserCombOrder();
                return;
            }

            // Single-contract order built from the form's current direction, open flag, hedge and
            // strategy; without a strategy CombiNo is an empty string.
            ReqEntrustField re = new ReqEntrustField
            {
                RequestID = _requestID,
                EntrustCode = SelectedCode?.Code,
                ExchangeType = SelectedCode?.ExchangeType,
                EntrustAmount = EntrustAmount,
                EntrustBs = EntrustBs,
                EntrustKp = EntrustKp,
                EntrustPrice = EntrustPrice,
                Hedge = HedgeType,
                CombiNo = SelectedStrategy == null ? "" : SelectedStrategy.CombiNo,
                EntrustProp = MTTxtType.LimitOrder
            };
            // The weave type is set only when the shift option is both ticked and visible. A tick
            // left over from an earlier '&' code is ignored once the option is hidden.
            if (IsComboShift && ShiftVisibility == Visibility.Visible)
            {
                re.Weave_type = '6';
            }
            OnSendEntrust(re);
            
        }

        private void EntrustBuyCommandExect()
        {
            if (this.CombType == CombinationType.CustomComb)
            {
                EntrustUserCombOrder();
                return;
            }

            // Direction and open flag are fixed to '1' here, and no strategy number is attached,
            // whatever the form shows.
            ReqEntrustField re = new ReqEntrustField
            {
                RequestID = _requestID,
                EntrustCode = SelectedCode?.Code,
                ExchangeType = SelectedCode?.ExchangeType,
                EntrustAmount = EntrustAmount,
                EntrustBs = '1',
                EntrustKp = '1',
                EntrustPrice = EntrustPrice,
                Hedge = HedgeType,
                EntrustProp = MTTxtType.LimitOrder
            };
            OnSendEntrust(re);
        }

        private void EntrustSaleCommandExect()
        {
            if (this.CombType == CombinationType.CustomComb)
            {
                EntrustUserCombOrder();
                return;
            }

            // Fixed direction '2' with open flag '1', and no strategy number.
            ReqEntrustField re = new ReqEntrustField
            {
                RequestID = _requestID,
                EntrustCode = SelectedCode?.Code,
                ExchangeType = SelectedCode?.ExchangeType,
                EntrustAmount = EntrustAmount,
                EntrustBs = '2',
                EntrustKp = '1',
                EntrustPrice = EntrustPrice,
                Hedge = HedgeType,
                EntrustProp = MTTxtType.LimitOrder
            };
            OnSendEntrust(re);
        }

        private void ThreeBuyCommandExec()
        {
            // Unlike the entrust commands, this one does not check CombType, so a combination code
            // goes through the single-contract path.
            ReqEntrustField re = new ReqEntrustField
            {
                RequestID = _requestID,
                EntrustCode = SelectedCode?.Code,
                ExchangeType = SelectedCode?.ExchangeType,
                EntrustAmount = EntrustAmount,
                EntrustBs = '1',
                EntrustKp = '1',
                EntrustPrice = EntrustPrice,
                Hedge = HedgeType,
                EntrustProp = MTTxtType.LimitOrder
            };
            OnSendEntrust(re);
        }

        private void ThreeSaleCommandExec()
        {
            ReqEntrustField re = new ReqEntrustField
            {
                RequestID = _requestID,
                EntrustCode = SelectedCode?.Code,
                ExchangeType = SelectedCode?.ExchangeType,
                EntrustAmount = EntrustAmount,
                EntrustBs = '2',
                EntrustKp = '1',
                EntrustPrice = EntrustPrice,
                Hedge = HedgeType,
                EntrustProp = MTTxtType.LimitOrder
            };
            OnSendEntrust(re);
        }

        private void ThreeDropCommandExec()
        {
            ReqEntrustField re = new ReqEntrustField
            {
                RequestID = _requestID,
                EntrustCode = SelectedCode?.Code,
                ExchangeType = SelectedCode?.ExchangeType,
                EntrustAmount = EntrustAmount,
                EntrustBs = '2',
                EntrustKp = '2',
                EntrustPrice = EntrustPrice,
                Hedge = HedgeType,
                EntrustProp = MTTxtType.LimitOrder
            };
            // For the SHFE exchange the open/close flag '2' is replaced by '4'. All other
            // exchanges keep '2'.
            if (re.ExchangeType == ExchangeType.SHFE)
            {
                re.EntrustKp = '4';
            }
            OnSendEntrust(re);
        }

        private void ResetCommandExect()
        {
            // The setter is called from here, not from the price box handler, so the follow type
            // stays as it was. With a non-'0' follow type the next quote overwrites the 0.
            EntrustPrice = 0;
            EntrustAmount = 0;
        }
    }
}
