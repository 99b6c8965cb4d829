/*
 * Code-behind for a WPF window that builds a new conditional order, or edits a monitored one,
 * around a ConditionInfo object used as the DataContext. Each constructor seeds that object: a
 * blank one, one converted from an EntrustCondition, or a copy of an existing condition. InitData
 * then fills the account, contract, stop-loss and time-type combos, and in FutuMaster mode also
 * the trader, product and strategy combos. It runs the trader → account → product → strategy
 * cascade by hand, and each step writes IDs into the ConditionInfo. Event-aggregator messages
 * retarget the contract, and the Sure button runs CheckValue before sending an add or modify
 * request through ConditionModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common.Public;
using Prironor.Common.Extend;
using Prironor.DataModel.Request;
using Prironor.DataModel.Common;
using Prironor.DataModel.Combine;
using Prironor.CustomControls.MTControl;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.Log;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Hq.Rsponse;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System.Windows.Input;
using Prironor.DataModel;
using Prironor.Common.Utilities;
using System.Collections.ObjectModel;
using Prironor.Business.Cmd;
using System.ComponentModel;

namespace Prironor.Plugin.Trade.View
{
    public partial class ConditionView : HsWindow, IHandle<Prironor.DataModel.Common.EntrustHq>, IHandle<Prironor.DataModel.Request.ReqEntrustField>
    {
        /// <summary>
        /// Holds the most recently constructed window. Every constructor overwrites it, and
        /// UcWindow_Closed clears it only if the closing window is still the one stored.
        /// </summary>
        private static ConditionView _conditionview;


        /// <summary>
        /// Unfiltered source lists, loaded by InitData only under BusiType.FutuMaster. In other
        /// modes they stay empty, so the product filter in cbAccount_selectChanged and the strategy
        /// filters in SetProd find nothing.
        /// </summary>
        private List<TraderInfo> traderlist = new List<TraderInfo>();      //全部交易员
        private List<RspProduct> proctlist = new List<RspProduct>();    //全部产品
        private List<RspStrategy> straList = new List<RspStrategy>();    //全部策略

        /// <summary>
        /// InitData replaces this instance before binding it to cbAccount.
        /// ClientService_TraderInfoNotify then clears and refills that same bound instance, so the
        /// combo sees later trader changes.
        /// </summary>
        public ObservableCollection<UserBase> BindUserBases = new ObservableCollection<UserBase>();                 // 期货账户列表
        /// <summary>
        /// Holds only the products of the selected account. cbAccount_selectChanged clears and
        /// refills it, and it is bound to cbProd in InitData.
        /// </summary>
        public ObservableCollection<RspProduct> Prods = new ObservableCollection<RspProduct>();                     //产品集合
        /// <summary>
        /// InitData replaces this in FutuMaster mode before binding it to cbStrategy. SetProd then
        /// clears and refills the bound instance per product.
        /// </summary>
        public ObservableCollection<RspStrategy> StrategyInfos = new ObservableCollection<RspStrategy>();            //策略集合

        /// <summary>
        /// InitData replaces this with the market code list from PublicDataService and binds it to
        /// cmbCode.
        /// </summary>
        private ObservableCollection<RspQryHQSnapshot> BindContractCodes = new ObservableCollection<RspQryHQSnapshot>();                //合约
        /// <summary>
        /// InitData fills these once. The selection handlers map the chosen entry back to
        /// ConditionInfo through its Key.
        /// </summary>
        private ObservableCollection<CommonInfo<StopLossType>> CmbSLTypes = new ObservableCollection<CommonInfo<StopLossType>>();       //下拉框止损绑定类型

        private ObservableCollection<CommonInfo<TimeType>> CmbTimeType = new ObservableCollection<CommonInfo<TimeType>>();      //下拉框合约绑定类型

        /// <summary>
        /// A single shared item that IEnumList adds to or removes from boxKp depending on the
        /// exchange. IndexOf and Remove find it by reference, so it must stay the same instance for
        /// the window's lifetime.
        /// </summary>
        private ComboBoxItem cbi = null;  //开平标记：平今//组和平今

        //监控快捷输入合约
        private ConditionInfo _old = null;
        /// <summary>
        /// These are set only by the ConditionInfo constructor, where the form edits _new and _old
        /// is the instance passed in. btn_Click treats both null as adding a condition and both set
        /// as modifying one.
        /// </summary>
        private ConditionInfo _new = null;



        /// <summary>
        /// Stays true while InitData fills cmbCode and selects its initial item. That makes
        /// cmbCode_SelectedChanged return early instead of zeroing the loss/profit prices and
        /// resetting HedgeType and IsComboShift on the seeded data.
        /// </summary>
        private bool ckEvent;

        /// <summary>
        /// The inner text box of boxprice, looked up on first focus and reused afterwards.
        /// </summary>
        private HsTextBox _priceTextBox;

        public ConditionView()
        {
            InitializeComponent();
            ClientService.GetInstance().TraderInfoNotify -= ClientService_TraderInfoNotify;
            ClientService.GetInstance().TraderInfoNotify += ClientService_TraderInfoNotify;           
            _conditionview = this;
            ConditionInfo ci = new ConditionInfo();
            // DataContext must be a ConditionInfo before InitData runs, because InitData casts it
            // with as and dereferences it without a null check.
            ci.GenerateData = PBoxContext.TradeDate;//新增时候过滤时间为交易日
            DataContext = ci;
            InitData();
            // Subscribes to the event aggregator after InitData, so EntrustHq and ReqEntrustField
            // messages only arrive once the combos are bound.
            UcfContext.EventAggregator.Subscribe(this);
        }


        /// <summary>
        /// 界面输入，添加条单用
        /// </summary>
        /// <param name="eninfo"></param>
        public ConditionView(EntrustCondition eninfo)
        {
            InitializeComponent();
            ClientService.GetInstance().TraderInfoNotify -= ClientService_TraderInfoNotify;
            ClientService.GetInstance().TraderInfoNotify += ClientService_TraderInfoNotify;
            string last = "";
            // When PriceType is '0', the numeric EntrustPx becomes the price text. Any other type
            // shows the RunPrice resource string, which CheckValue accepts as a non-numeric price.
            if (eninfo.PriceType == '0')
            {
                last =  eninfo.EntrustPx.ToString();
            }
            else
            {
                last = Application.Current.FindResource("RunPrice").ToString();
            }
            //转换为ConditionInfo类型

            ConditionInfo info = new ConditionInfo
                {
                    EntrustCode = eninfo.Code,
                    ExchangeType = eninfo.ExchangeType,
                    LastPriceEx = eninfo.LastPx,
                    AddPriceEx = eninfo.LastPx,
                    EntrustBs = eninfo.EntrustBs,
                    EntrustKp = eninfo.EntrustKp,
                    HedgeType = eninfo.HedgeType,
                    IsComboShift = eninfo.IsComboShift,
                    EntrustAmount = eninfo.EntrustAmount,
                    EntrustPrice = last,
                    FundAccount = eninfo.FundAccount
                };
            info.GenerateData = PBoxContext.TradeDate;//新增时候过滤时间为交易日
            DataContext = info;
            _conditionview = this;
            // StepPrice is later used by CheckValue's additional-price check and by the rounding
            // in ComboBox_LostFocus.
            info.StepPrice = PublicDataService.GetInstance().GetStepPrice(info.EntrustCode,info.ExchangeType);
            UcfContext.EventAggregator.Subscribe(this);
            // For CZCE or GFEX, a blank ConditionInfo carrying only the trade date replaces the
            // DataContext and a message is shown. InitData below then binds the controls to that
            // blank object, while SetExchange still receives the converted info.
            if (eninfo.ExchangeType == "CZCE" || eninfo.ExchangeType == "GFEX")
            {
                DataContext = new ConditionInfo
                {
                    GenerateData = PBoxContext.TradeDate//新增时候过滤时间为交易日
                };
                HsMessageBox.Show(ResourceUtility.LoadString("NotSUPPortCZCEvalue"), ResourceUtility.LoadString("BSHardTips"));
            }
            InitData();
            // SetExchange runs after InitData, so the shift visibility and hedge model type are
            // set on info once the combos exist.
            SetExchange(info);

        }

        /// <summary>
        /// 数值输入，启动监控用
        /// </summary>
        /// <param name="info"></param>
        public ConditionView(ConditionInfo info)
        {
            InitializeComponent();
            ClientService.GetInstance().TraderInfoNotify -= ClientService_TraderInfoNotify;
            ClientService.GetInstance().TraderInfoNotify += ClientService_TraderInfoNotify;
            UcfContext.EventAggregator.Subscribe(this);
            _conditionview = this;
            _old = info; //监控快捷输入合约
            _new = info.AutoCopy();//监控快捷输入合约
            DataContext = _new;

            // For BookType.New the kp and bs combos are disabled, so the user cannot change those
            // two fields in the copy.
            if (info.BookType == BooksType.New)
            {
                boxKp.IsEnabled = false;
                boxBs.IsEnabled = false;
            }
            InitData();
        }


        #region data
        /// <summary>
        /// Fills every combo from ClientService, PublicDataService and the current DataContext. It
        /// then calls the trader, account and product handlers directly so the dependent fields are
        /// filled before any user change. It is called once per constructor, and CmbSLTypes and
        /// CmbTimeType would gain duplicate entries if it ran twice.
        /// </summary>
        private void InitData()
        {
            ConditionInfo info = DataContext as ConditionInfo;

            TraderInfo currTrader = null;
            // Replaced on each call. ClientService_TraderInfoNotify below may narrow it to the
            // chosen trader's accounts.
            BindUserBases = new ObservableCollection<UserBase>(ClientService.GetInstance().GetAllUsers());     //绑定登录号

            cbAccount.ItemsSource = BindUserBases;
            // Suppresses cmbCode_SelectedChanged while the initial contract is assigned.
            ckEvent = true;
            BindContractCodes = PublicDataService.GetInstance().GetAllMarketCode();//绑定交易所+合约
            cmbCode.ItemsSource = BindContractCodes;
            // Selects the snapshot whose exchange and code both match the condition. If nothing
            // matches, CheckedItem becomes null.
            cmbCode.CheckedItem = BindContractCodes.FirstOrDefault(x=>x.ExchangeType == info.ExchangeType && x.Code == info.EntrustCode);

            ckEvent = false;

                // Only FutuMaster shows the product, strategy and trader controls and loads the
                // trader, product and strategy lists. A blank TraderID takes the logged-in trader
                // and writes its ID into info. Otherwise the trader is looked up in traderlist,
                // and currTrader can stay null if it is not found.
                if (ClientService.GetInstance().CurUserMgrBase.BusiType == BusiType.FutuMaster)
                {
                    cbProd.Visibility = Visibility.Visible;
                    cbStrategy.Visibility = Visibility.Visible;
                    labProd.Visibility = Visibility.Visible;
                    labStrategy.Visibility = Visibility.Visible;
                    labTrader.Visibility = Visibility.Visible;
                    //交易员
                    traderlist = new List<TraderInfo>(ClientService.GetInstance().AllTraderInfos);
                    //产品
                    proctlist = new List<RspProduct>(ClientService.GetInstance().AllProducts);
                    //策略
                    straList = new List<RspStrategy>(ClientService.GetInstance().GetStrategyList());
                    StrategyInfos = new ObservableCollection<RspStrategy>(straList);
                    if (string.IsNullOrWhiteSpace(info.TraderID))
                    {
                        info.TraderID = ClientService.GetInstance().TraderInfo?.TraderID;
                        currTrader = ClientService.GetInstance().TraderInfo;
                    }
                    else
                    {
                        currTrader = traderlist.FirstOrDefault(p => p.TraderID == info.TraderID);
                    }
                }
                else
                {
                    // Outside FutuMaster, currTrader stays null, so the later
                    // ClientService_TraderInfoNotify call only clears the trader label and leaves
                    // the full account list.
                    cbProd.Visibility = Visibility.Collapsed;
                    cbStrategy.Visibility = Visibility.Collapsed;
                    labProd.Visibility = Visibility.Collapsed;
                    labStrategy.Visibility = Visibility.Collapsed;
                    labTrader.Visibility = Visibility.Collapsed;
                }

            // With no FundAccount, the current user is chosen unless it is null or its AccountID
            // is the literal "NULL", in which case the first account is used. With a FundAccount,
            // the matching account is chosen, or null if absent.
            if (string.IsNullOrEmpty(info.FundAccount))
            {
                //在预登录和动态获取配置下，资金账号不存在，请选择正确的资金账号
                if (ClientService.GetInstance().CurUserBase == null || ClientService.GetInstance().CurUserBase.AccountID == "NULL")      //为空 则不选择
                {
                    cbAccount.CheckedItem = BindUserBases.FirstOrDefault();
                }
                else
                {
                    cbAccount.CheckedItem = ClientService.GetInstance().CurUserBase;        //为不为空
                }
            }
            else
            {
                cbAccount.CheckedItem = BindUserBases.FirstOrDefault(x => x.AccountID == info.FundAccount);
            }

            // The product and strategy combos are bound here, whatever the mode; outside
            // FutuMaster they stay empty and collapsed.
            cbProd.ItemsSource = Prods;
            cbStrategy.ItemsSource = StrategyInfos;

            // Order matters here. The trader step may refill BindUserBases and reselect the
            // account. The account step then fills Prods and may pick a product. SetProd then
            // fills strategies for whatever product that left in cbProd.
            ClientService_TraderInfoNotify(currTrader);
            cbAccount_selectChanged(cbAccount.CheckedItem as UserBase);
            SetProd(cbProd.CheckedItem as RspProduct);
            //止损类型绑定

            CmbSLTypes.Add(new CommonInfo<StopLossType>() { Key = StopLossType.None, Name = ResourceUtility.LoadString("SimpleCondition") });  //无
            // The None entry added just above is index 0. ComboBox_SelectedChanged relies on that
            // when it resets boxSLType to SelectedIndex 0.
            CmbSLTypes.Add(new CommonInfo<StopLossType>() { Key = StopLossType.LimitProfitAndLoss, Name = ResourceUtility.LoadString("ProfitCondition") });
            CmbSLTypes.Add(new CommonInfo<StopLossType>() { Key = StopLossType.LimitLoss, Name = ResourceUtility.LoadString("LossCondition") });
            CmbSLTypes.Add(new CommonInfo<StopLossType>() { Key = StopLossType.LimitProfit, Name = ResourceUtility.LoadString("LeastProfitCondition") });
            CmbSLTypes.Add(new CommonInfo<StopLossType>() { Key = StopLossType.SpecifiedProfitAndLoss, Name = ResourceUtility.LoadString("TrailingStopCondition") });//移动止损
            CmbSLTypes.Add(new CommonInfo<StopLossType>() { Key = StopLossType.SpecifiedProfit, Name = ResourceUtility.LoadString("TrailingStopLoss") });//移动止盈止损
            CmbSLTypes.Add(new CommonInfo<StopLossType>() { Key = StopLossType.SpecifiedLoss, Name = ResourceUtility.LoadString("IntelligenceConditionLoss") });  //智能止盈止损

            // Only two validity types are offered. CheckValue checks the trigger time only for
            // Forever.
            CmbTimeType.Add(new CommonInfo<TimeType>() { Key = TimeType.Forever, Name = ResourceUtility.LoadString("Timeingly") });   //有效期类型绑定
            CmbTimeType.Add(new CommonInfo<TimeType>() { Key = TimeType.Today, Name = ResourceUtility.LoadString("ThatDayEffective") });
            boxSLType.ItemsSource = CmbSLTypes;
            boxTimeType.ItemsSource = CmbTimeType;
            // Selects the entries matching the condition's SLType and timetype. A value with no
            // entry leaves the combo without a selection.
            boxSLType.CheckedItem = CmbSLTypes.FirstOrDefault(x => (x.Key == info.SLType));
            boxTimeType.CheckedItem = CmbTimeType.FirstOrDefault(x => (x.Key == info.timetype));
            // Created before IEnumList runs, because IEnumList adds or removes this exact item.
            cbi = new ComboBoxItem() { Content = ResourceUtility.LoadString("ClosingdayYesOrNo") };

            // Registered with handledEventsToo set to true, so Combobox_GotFocus still runs when
            // an inner element of boxprice has already marked GotFocus as handled.
            boxprice.AddHandler(ComboBox.GotFocusEvent, new RoutedEventHandler(Combobox_GotFocus), true);

            // Runs last, because it needs cbi and reads the exchange already placed in the
            // DataContext.
            IEnumList();     //开平标记绑定

      
        }

        /// <summary>
        /// Undoes the constructor's registrations: it clears the static instance if it is this one,
        /// leaves the event aggregator and drops the trader notification. It then returns focus to
        /// the owner window when there is one.
        /// </summary>
        void UcWindow_Closed(object sender, EventArgs e)
        {
            if (this == _conditionview)
            {
                _conditionview = null;
            }
            UcfContext.EventAggregator.Unsubscribe(this);
            ClientService.GetInstance().TraderInfoNotify -= ClientService_TraderInfoNotify;

            if (Owner != null)
            {
                Owner.Focus();
            }
        }

       
        #region 绑定开平标记

        /// <summary>
        /// 枚举类型集合
        /// </summary>
        /// <param name="combox"></param>
        /// <param name="type"></param>
        private void EnumItemCollection(ItemCollection combox, Type type)
        {
            // Reflection returns the type's public fields. Only those carrying a
            // DescriptionAttribute add their Description text, in reflection order; the rest are
            // skipped.
            FieldInfo[] items = type.GetFields();
            if (items == null || items.Length < 1)
            {
                return;
            }
            foreach (FieldInfo field in items)
            {
                Attribute attribute = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                if (attribute != null)
                {
                    combox.Add(((DescriptionAttribute)attribute).Description);
                }
            }

        }

        /// <summary>
        /// 绑定枚举类型
        /// </summary>
        private void IEnumList()
        {
            // Needs both a contract code and an exchange; without them the kp and stop-loss combos
            // are left as they are.
            ConditionInfo info = DataContext as ConditionInfo;
            if (info == null || string.IsNullOrWhiteSpace(info.EntrustCode) || string.IsNullOrWhiteSpace(info.ExchangeType))
            {
                return;
            }
            string exchange = info.ExchangeType;
            // Dispatcher.Invoke runs the update synchronously on the combo's UI thread, so
            // IEnumList can be called from the message handlers on any thread.
            boxKp.Items.Dispatcher.Invoke(new Action(() =>
            {
                // If the exchange supports close-today, cbi is added once; the IndexOf check
                // prevents a duplicate. Otherwise, if cbi is selected, the selection is first
                // moved to the Close resource value, and cbi is then removed.
                if (ExchangeConvert.IsSupportCloseToday(exchange))
                {
                    if (boxKp.Items.IndexOf(cbi) < 0)
                    {
                        boxKp.Items.Add(cbi);
                    }
                }
                else
                {
                    if (boxKp.SelectedItem == cbi)
                    {
                        boxKp.SelectedValue = ResourceUtility.LoadString("Close");
                    }
                    boxKp.Items.Remove(cbi);
                }
            }));
            boxSLType.Dispatcher.Invoke(new Action(() =>
            {
                // For CZCE and GFEX, stop-loss choice is locked to the None description.
                // CheckValue rejects these exchanges anyway.
                if (exchange == "CZCE" || exchange == "GFEX")
                {
                    boxSLType.IsEnabled = false;
                    boxSLType.SelectedValue = Prironor.Plugin.Trade.ViewModel.ConditionModel.GetDescriByEnumValue(StopLossType.None);
                }
                else
                {
                    boxSLType.IsEnabled = true;
                }
            }));

        }


        #endregion

        #endregion

        #region event

        /// <summary>
        /// Only the Sure button triggers validation and a request. Any other sender just closes the
        /// window.
        /// </summary>
        private void btn_Click(object sender, RoutedEventArgs e)
        {
            if (sender == Sure)
            {
                // An empty account text or no selected account logs the problem and focuses the
                // combo, and the window stays open.
                if (string.IsNullOrWhiteSpace(cbAccount.InnerText) || cbAccount.SelectedIndex == -1)
                {
                    NLogger.LogBusiError("LoginNoNotBeanEmpty", "");
                    cbAccount.Focus();
                    return;
                }

                ConditionInfo cidinfo = DataContext as ConditionInfo;
                // CheckValue shows its own message on failure, so the window simply stays open for
                // correction.
                if (CheckValue(cidinfo) == false)
                {
                    return;
                }

                // Both fields null means the window came from the blank or EntrustCondition
                // constructor, so a new condition is added.
                if (_new == null && _old == null)       //添加条单
                {
                    ConditionInfo cinfo = (DataContext as ConditionInfo);
                    ConditionModel.GetInstance().AddConditionRequest(cinfo, false);


                    // Logs the submitted fields of the new condition at basic business level.
                    NLogger.LogBusiBasic(string.Format("I:{0} BS:{1} C:{2} LE:{3} LP:{4} TK:{5} PR:{6} DR:{7} KP:{8} NU:{9}",
                        cinfo.ConditionID, cinfo.CDType, cinfo.EntrustCode, cinfo.LastExpress, cinfo.LastPriceEx,cinfo.OverTick, cinfo.EntrustPrice, cinfo.EntrustBs, cinfo.EntrustKp, cinfo.EntrustAmount)
                     + " VolControl:False,SLType:{0},EXPT:{1}，IsAD:{2},AE:{3},AP:{4},SP:{5},WP:{6}"
                     + string.Format(",SLType:{0}，timetype:{1}，IsAdditional:{2},AddPriceExpress:{3},AddPriceEx:{4},LProfitPrice:{5},LLossPrice:{6}", cinfo.SLType, cinfo.timetype, cinfo.IsAdditional, cinfo.AddPriceExpress, cinfo.AddPriceEx, cinfo.LProfitPrice, cinfo.LLossPrice), "");

                }
                else if (_new != null && _old != null)  //监控条件修改
                {
                    // The modify request receives both the instance first passed in and the edited
                    // copy.
                    ConditionModel.GetInstance().ModifyConditionRequest(_old, _new);
                }
            }
            // The window closes right after the request is sent; no result from ConditionModel is
            // checked here.
            Close();//关闭窗口
        }
        #endregion

        #region method

        /// <summary>
        /// 校验页面控件输入合法性（提示用户弹窗）
        /// </summary>
        /// <returns></returns>
        private bool CheckValue(ConditionInfo info)
        {
            // Checks run in order, and the first failure shows a message and returns false. Code,
            // exchange and fund account must be present, and CZCE and GFEX are always rejected.
            if (info == null || string.IsNullOrWhiteSpace(info.EntrustCode) || string.IsNullOrWhiteSpace(info.ExchangeType))
            {
                HsMessageBox.Show(ResourceUtility.LoadString("ChoeseHQ"), ResourceUtility.LoadString("BSHardTips"));

                return false;
            }
            if (string.IsNullOrWhiteSpace(info.FundAccount))
            {
                HsMessageBox.Show(ResourceUtility.LoadString("ChooseAccount"), ResourceUtility.LoadString("BSHardTips"));

                return false;
            }
            if (info.ExchangeType == "CZCE" || info.ExchangeType == "GFEX")
            {
                HsMessageBox.Show(ResourceUtility.LoadString("NotSUPPortCZCEvalue"), ResourceUtility.LoadString("BSHardTips"));

                return false;
            }
            //如果辅助价格类型勾选，判断输入的追加价格是否合法（必须小于最新价一个最小跳动或者大于最新价一个最小跳动）
            #region 外盘默认下不允许登录条件单
            if (info.IsAdditional && info.CDType == CoditionType.PriceEntrust)
            {
                // Builds two expressions for JudgeParam, and both must pass. Example: LastPriceEx
                // 100, AddPriceEx 98 and StepPrice 1 give price 99. The strings are then "99" +
                // LastExpress + "100" and "99" + AddPriceExpress + "98".
                double price = Math.Min(info.LastPriceEx, info.AddPriceEx) + info.StepPrice;
                string jsonExpress = string.Concat(price, info.LastExpress, info.LastPriceEx);
                bool rsl1 = ConditionModel.GetInstance().JudgeParam(jsonExpress, null);
                jsonExpress = string.Concat(price, info.AddPriceExpress, info.AddPriceEx);
                bool rsl2 = ConditionModel.GetInstance().JudgeParam(jsonExpress, null);
                if (!(rsl1 && rsl2))
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("BuDeYDYZDDDJG"), ResourceUtility.LoadString("BSHardTips")); return false;
                }
            }
            #endregion

            //成交时间限制 时间立即执行，时间小于当前时间提示
            if (info.CDType == CoditionType.TimeEntrust && info.timetype == TimeType.Forever && info.TriggerTime < DateTime.Now)
            {
                HsMessageBox.Show(ResourceUtility.LoadString("ZhDSHuXiaoYZDDSJSZD"), ResourceUtility.LoadString("BSHardTips"));
                return false;
            }

            #region 限判断价格是否合法，再判断现价是否合法        
            // For SpecifiedProfitAndLoss, EntrustKp '2' or '4' is rejected. EntrustBs '1' with
            // EntrustKp '1' needs LProfitPrice above LLossPrice, and EntrustBs '2' with EntrustKp
            // '1' needs it below. Other bs/kp pairs skip the ordering check.
            if (info.SLType ==StopLossType.SpecifiedProfitAndLoss)
            {
                if (info.EntrustKp == '2' || info.EntrustKp == '4')
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("PleGuan"), ResourceUtility.LoadString("BSHardTips")); return false;
                }
                else
                {
                    if (info.EntrustBs == '1' && info.EntrustKp == '1')
                    {
                        if (info.LProfitPrice <= info.LLossPrice)
                        {
                            HsMessageBox.Show(ResourceUtility.LoadString("LossProfit3"), ResourceUtility.LoadString("BSHardTips")); return false;
                        }
                    }
                    else
                    {
                        if (info.EntrustBs == '2' && info.EntrustKp == '1')
                        {
                            if (info.LProfitPrice >= info.LLossPrice)
                            {
                                HsMessageBox.Show(ResourceUtility.LoadString("LossProfit4"), ResourceUtility.LoadString("BSHardTips")); return false;
                            }
                        }
                    }
                }
                //先判断止盈止损价格是否合法，再判断现价是否合法        
                var currPrice = ConditionModel.GetInstance().JudgeLastPrice(PublicDataService.GetInstance().GetLastHQ(info.EntrustCode, info.ExchangeType), info);

                // The product is negative only when the current price lies strictly between the
                // two prices. Example: loss 95 and profit 105 with current 100 give 5 × -5 = -25,
                // which passes. Current 110 gives 15 × 5 = 75, and current 95 gives 0; both fail.
                if ((currPrice - info.LLossPrice) * (currPrice - info.LProfitPrice) >= 0)
                {
                    HsMessageBox.Show(string.Format(ResourceUtility.LoadString("ZQXSRZDLZDDXYJPM"), currPrice), ResourceUtility.LoadString("BSHardTips")); return false;
                }
            }
            else if (info.SLType == StopLossType.SpecifiedProfit)
            {

                if (info.EntrustKp == '2' || info.EntrustKp == '4')
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("PleGuan"), ResourceUtility.LoadString("BSHardTips")); return false;
                }


                // For SpecifiedProfit only LProfitPrice is compared with the current price. Bs
                // '1'/kp '1' needs it above the current price, bs '2'/kp '1' needs it below, and
                // other pairs are not checked.
                var currPrice = ConditionModel.GetInstance().JudgeLastPrice(PublicDataService.GetInstance().GetLastHQ(info.EntrustCode, info.ExchangeType), info);
                if (info.EntrustBs == '1' && info.EntrustKp == '1')
                {
                    if (info.LProfitPrice <= currPrice)
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString("ZNZYZDDHYDQJ"), ResourceUtility.LoadString("BSHardTips")); return false;
                    }
                }
                else
                {
                    if (info.EntrustBs == '2' && info.EntrustKp == '1')
                    {
                        if (info.LProfitPrice >= currPrice)
                        {
                            HsMessageBox.Show(ResourceUtility.LoadString("ZNZYZDDXYDQJ"), ResourceUtility.LoadString("BSHardTips")); return false;
                        }
                    }
                }
            }
            else if (info.SLType == StopLossType.SpecifiedLoss)
            {
                if (info.EntrustKp == '2' || info.EntrustKp == '4')
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("PleGuan"), ResourceUtility.LoadString("BSHardTips")); return false;
                }

                // For SpecifiedLoss only LLossPrice is compared. Bs '1'/kp '1' needs it below the
                // current price, bs '2'/kp '1' needs it above, and other pairs are not checked.
                var currPrice = ConditionModel.GetInstance().JudgeLastPrice(PublicDataService.GetInstance().GetLastHQ(info.EntrustCode, info.ExchangeType), info);

                if (info.EntrustBs == '1' && info.EntrustKp == '1')
                {

                    if (info.LLossPrice >= currPrice)
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString("YDZYSZYYQJ"), ResourceUtility.LoadString("BSHardTips")); return false;
                    }
                }
                else
                {
                    if (info.EntrustBs == '2' && info.EntrustKp == '1')
                    {
                        if (info.LLossPrice <= currPrice)
                        {
                            HsMessageBox.Show(ResourceUtility.LoadString("YDZYSZYDQJ"), ResourceUtility.LoadString("BSHardTips")); return false;
                        }
                    }
                }
            }
            else
            {
                // Every remaining stop-loss type except None also rejects EntrustKp '2' or '4'.
                if (info.SLType != StopLossType.None)
                {
                    if (info.EntrustKp == '2' || info.EntrustKp == '4')
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString("PleGuan"), ResourceUtility.LoadString("BSHardTips")); return false;
                    }
                }
                //判断止盈止损类型
                switch (info.SLType)
                {
                    case StopLossType.LimitProfit:
                        if (info.LLossPrice <= 0)
                        {
                            HsMessageBox.Show(ResourceUtility.LoadString("ZYJGBhDDYDZYB"), ResourceUtility.LoadString("BSHardTips"));
                            return false;
                        }
                        break;
                    case StopLossType.LimitLoss:
                        if (info.LProfitPrice <= 0)
                        {
                            HsMessageBox.Show(ResourceUtility.LoadString("ZSJGBhDDYDZSB"), ResourceUtility.LoadString("BSHardTips"));
                            return false;
                        }
                        break;
                    // A product of zero or less fails. Both prices must therefore be nonzero with
                    // the same sign: 2 and -3 give -6 and fail, and 0 with anything fails.
                    case StopLossType.LimitProfitAndLoss:
                        if (info.LProfitPrice * info.LLossPrice <= 0)
                        {
                            HsMessageBox.Show(ResourceUtility.LoadString("ZYZSBhJGbNWFS"), ResourceUtility.LoadString("BSHardTips")); return false;
                        }
                        break;
                    default:
                        break;
                }
            }
            #endregion

            // The price must parse as a double under the current culture, or equal one of the
            // OpenUpper, RunPrice or Trigger resource strings.
            double Value = 0;
            if (!double.TryParse(info.EntrustPrice, out Value) && info.EntrustPrice != Prironor.Common.Utilities.ResourceUtility.LoadString("OpenUpper")&& info.EntrustPrice != Prironor.Common.Utilities.ResourceUtility.LoadString("RunPrice")
                 && info.EntrustPrice != Prironor.Common.Utilities.ResourceUtility.LoadString("Trigger"))
            {
                HsMessageBox.Show(ResourceUtility.LoadString("JiaGeBuHeFa")); return false;
            }

            return true;
        }


        /// <summary>
        /// Retargets the form to a quote pushed through the event aggregator; GFEX quotes are
        /// ignored. Both LastPriceEx and AddPriceEx take the quote's last price, and the loss and
        /// profit prices are zeroed so old bounds are not validated against a new contract.
        /// </summary>
        public void MsgHandle(Prironor.DataModel.Common.EntrustHq value, string srcHandleID = null)
        {
            ConditionInfo info = DataContext as ConditionInfo;
            if (info == null || value.ExchangeType == "GFEX")
            {
                return;
            }

            info.EntrustCode = value.Code;
            info.ExchangeType = value.ExchangeType;
            info.LastPriceEx = value.LastPx;
            info.AddPriceEx = value.LastPx;
            info.LLossPrice = 0;
            info.LProfitPrice = 0;

            // The step price is refreshed for the new contract before IEnumList adjusts the kp and
            // stop-loss combos to its exchange.
            info.StepPrice = PublicDataService.GetInstance().GetStepPrice(info.EntrustCode, info.ExchangeType);

            IEnumList();
            info.HedgeType = '0';
            // SelectedCode takes the latest snapshot, which may be null if none is cached.
            RspQryHQSnapshot selctedCode = PublicDataService.GetInstance().GetLastHQ(info.EntrustCode,info.ExchangeType);
            info.SelectedCode = selctedCode;
            SetExchange(info);



        }
        /// <summary>
        /// Shows the combination-shift option when the code contains '&amp;' and the exchange is
        /// not GFEX. HEBusType is then updated from the latest snapshot, or left unchanged when
        /// there is no snapshot.
        /// </summary>
        private void SetExchange(ConditionInfo info)
        {
            if (info == null)
            {
                return;
            }
            if (info.EntrustCode.Contains('&') && info.ExchangeType != "GFEX")
            {
                info.ShiftVisibility = Visibility.Visible;
            }
            else
            {
                info.ShiftVisibility = Visibility.Collapsed;
            }
            var rsp = PublicDataService.GetInstance().GetLastHQ(info.EntrustCode, info.ExchangeType);
            if (rsp != null)
            {
                info.HEBusType = HQExt.HQHedgeModelType(rsp);
            }
        }
        #endregion

        #region 快捷输入合约处理
        /// <summary>
        /// Applies a quick-entry order from the event aggregator, but only when a snapshot exists
        /// for its code and exchange; GFEX is ignored. The exchange is taken from the snapshot
        /// rather than the message, and the price is reset to the RunPrice text.
        /// </summary>
        public void MsgHandle(Prironor.DataModel.Request.ReqEntrustField value, string srcHandleID = null)
        {
            ConditionInfo info = DataContext as ConditionInfo;
            if (info == null || value.ExchangeType == "GFEX")
            {
                return;
            }
            RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(value.EntrustCode, value.ExchangeType);
            if (hq != null)
            {
                info.EntrustCode = value.EntrustCode;
                info.ExchangeType = hq.ExchangeType;
                IEnumList();
                info.EntrustBs = value.EntrustBs;
                info.EntrustKp = value.EntrustKp;
                info.EntrustPrice =   Prironor.Common.Utilities.ResourceUtility.LoadString("RunPrice");
                info.EntrustAmount = value.EntrustAmount;
                info.HedgeType = value.Hedge;
                info.SelectedCode = hq;
            }

           
            // Runs even when no snapshot was found, in which case it only refreshes the current
            // contract's settings.
            SetExchange(info);
        }
        #endregion

        #region 结果变化时相应绑定的数据也相应的变化(Model)

        /// <summary>
        /// 开平选择变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox_SelectedChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only string items are handled. Choosing the Close or ClosingdayYesOrNo text disables
            // boxSLType and resets it to index 0, the None entry; any other string re-enables it.
            if (e == null || e.AddedItems == null || e.AddedItems.Count == 0 || (e.AddedItems[0] as string == null))
            {
                return;
            }
            string itemValue = e.AddedItems[0] as string;
            if (itemValue == ResourceUtility.LoadString("Close") || itemValue == ResourceUtility.LoadString("ClosingdayYesOrNo"))
            {
                boxSLType.IsEnabled = false;
                if (boxSLType.Items.Count > 0)
                {
                    boxSLType.SelectedIndex = 0;
                }
            }
            else
            {
                boxSLType.IsEnabled = true;
            }
        }

        /// <summary>
        /// For price and time triggers, the validity type and the additional-price panel are
        /// enabled. For the open and radtrigmua triggers, the panel is hidden and disabled, and
        /// validity is forced to the ThatDayEffective text with its combo disabled.
        /// </summary>
        private void ConditionType_Checked(object sender, RoutedEventArgs e)
        {
            if (sender == radtrigprice || sender == radtrigtime)
            {

                boxTimeType.IsEnabled = true;
                boxTimeType.Visibility = System.Windows.Visibility.Visible;
                panaddition.Visibility = System.Windows.Visibility.Visible;
                panaddition.IsEnabled= true;
            }
            else if (sender == radtrigopen )
            {
                panaddition.Visibility = System.Windows.Visibility.Collapsed;
                panaddition.IsEnabled = false;

                boxTimeType.Visibility = System.Windows.Visibility.Visible;
                boxTimeType.IsEnabled = false;
                boxTimeType.SelectedValue = ResourceUtility.LoadString("ThatDayEffective");
            }
            else if (sender == radtrigmua)
            {
                boxTimeType.IsEnabled = false;
                boxTimeType.Visibility = System.Windows.Visibility.Visible;
                
                panaddition.Visibility = System.Windows.Visibility.Collapsed;
                panaddition.IsEnabled = false;
                boxTimeType.SelectedValue = ResourceUtility.LoadString("ThatDayEffective");
            }

        }
        //获取ComboBox下拉时触发事件
        private void Combobox_GotFocus(object sender, RoutedEventArgs e)
        { 
            // The inner text box is found once and cached, then fully selected on each focus so
            // typing replaces the shown price.
            HsComboBox cb = sender as HsComboBox;
            if (cb == null)
                return;
            if (_priceTextBox == null)
            {
                _priceTextBox = HSUCF.WPF.Controls.TreeHelper.FindChild<HsTextBox>(cb, "PART_ContentTextBox");
            }
            if (_priceTextBox != null)
            {
                _priceTextBox.SelectAll();
            }
        }

        /// <summary>
        /// A numeric price is rounded to the nearest multiple of StepPrice. Example: 100.37 with
        /// step 0.2 gives 501.85, which rounds to 502 and yields about 100.4. A numeric price also
        /// unchecks and disables _cbAddTick and zeroes _overtick. A non-numeric text re-enables
        /// _cbAddTick and leaves EntrustPrice unchanged.
        /// </summary>
        private void ComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            double Value = 0;
            if (double.TryParse((sender as HsComboBox).Text, out Value))
            {
                ConditionInfo info = DataContext as ConditionInfo;
                if (info != null)
                {
                    if (info.StepPrice != 0)
                    {
                        info.EntrustPrice = (Math.Round(Value / info.StepPrice, 0) * info.StepPrice).ToString();
                    }
                    else
                    {
                        info.EntrustPrice = Value.ToString();
                    }

                    _cbAddTick.IsChecked = false;
                    _cbAddTick.IsEnabled = false;
                    _overtick.Value = 0;
                }
            }
            else
            {
                _cbAddTick.IsEnabled = true;
            }
        }

        /// <summary>
        /// The int cast truncates toward zero to a multiple of Interval. For example, 17 with
        /// Interval 5 becomes 15, and -7 becomes -5. An Interval of 0 is skipped to avoid dividing
        /// by zero.
        /// </summary>
        private void NumericUpDown_LostFocus(object sender, RoutedEventArgs e)
        {
            var value = (sender as HsNumericUpDown);
            if (value == null || value.Interval == 0)
            {
                return;
            }

            value.Value = (int)(value.Value / value.Interval) * value.Interval;
        }
        #endregion

        #region 报单模块

        /// <summary>
        /// 绑定交易员信息
        /// </summary>
        /// <param name="res"></param>
        /// <returns></returns>
        private void ClientService_TraderInfoNotify(TraderInfo res)
        {
            // A null trader clears the label and changes nothing else. Otherwise the trader's ID
            // is written into the condition and the account list is rebuilt from that trader's
            // fund accounts.
            if (res == null)
            {
                labTrader.Text = "";
                return;
            }
            labTrader.Text = ResourceUtility.LoadString("Trader") + ":" + res.Name;
            var info = DataContext as ConditionInfo;
            info.TraderID = res.TraderID;
            //交易员对应登录号
            List<UserBase> baseList = ClientService.GetInstance().GetFundAccountsByTraderID(res.TraderID);
            BindUserBases.Clear();
            foreach (UserBase bs in baseList)
            {
                BindUserBases.Add(bs);
            }


            // The previous account stays selected if its user key is in the new list; otherwise
            // the first account, or null if the list is empty, is chosen.
            var ub = BindUserBases.FirstOrDefault(p => p.GetUserKey() == info.GetUserKey());
            if (ub != null)     //另一处调用查询trader调用最后一次的交易员信息，换个账户登录查询时传入id，用户key没变，故不变化
            {
                cbAccount.CheckedItem = ub;
            }
            else
            {
                cbAccount.CheckedItem = BindUserBases.FirstOrDefault();
            }


        }


        /// <summary>
        /// 登录账号变化
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private void cbAccount_selectChanged(UserBase c)
        {
            // Copies the broker, fund account and platform type into the condition. It then
            // rebuilds Prods: under the "gmp" system version products match on FundAccount,
            // otherwise on user key.
            if (c == null)
                return;

            var info = DataContext as ConditionInfo;
            info.BrokerID = c.BrokerID;
            info.FundAccount = c.AccountID;
            info.AccessPlatType = c.AccessPlatType;

            var res = proctlist.Where(p => UserLoginMgr.GetInstance().SystemVersion == "gmp" ? p.FundAccount == c.AccountID : p.GetUserKey() == c.GetUserKey());

            // Product and strategy selections are cleared before Prods is refilled, so no stale
            // product stays selected.
            cbProd.CheckedItem = null;
            cbStrategy.CheckedItem = null;
            Prods.Clear();

            foreach (RspProduct rp in res)
            {
                Prods.Add(rp);
            }

            // Reselects the product whose ProdAccount matches the condition's; if none matches, no
            // product is chosen.
            var r = Prods.FirstOrDefault(p => p.ProdAccount == info.ProdAccount);
            if (r != null)
            {
                cbProd.CheckedItem = r;
            }
        }

        /// <summary>
        /// 根据产品设置策略
        /// </summary>
        /// <param name="rsp"></param>
        /// <returns></returns>
        public void SetProd(RspProduct rsp)
        {

            // Strategies are cleared first, so a null product leaves an empty, unselected strategy
            // list.
            cbStrategy.CheckedItem = null;
            StrategyInfos.Clear();
            if (rsp == null)
            {
                return;
            }
            //选择新产品时更新所属账户号
            (DataContext as ConditionInfo).ProdAccount = rsp.ProdAccount;

            // Under "gmp", strategies are filtered by the selected account and product. Otherwise
            // they are filtered by the logged-in trader from ClientService and the product, not by
            // the condition's TraderID. The first match is selected.
            if (UserLoginMgr.GetInstance().SystemVersion == "gmp")
            {
                UserBase BindUserBase = cbAccount.CheckedItem as UserBase;
                if (BindUserBase != null)
                {
                    foreach (RspStrategy res in straList.Where(p => p.TradeAccount == BindUserBase.AccountID && p.ProductAccount == rsp.ProdAccount))
                    {
                        StrategyInfos.Add(res);
                    }
                }
            }
            else
            {
                TraderInfo currTrader = ClientService.GetInstance().TraderInfo;
                if (currTrader != null)
                {
                    foreach (RspStrategy res in straList.Where(p => p.TraderId == currTrader.TraderID && p.ProductAccount == rsp.ProdAccount))
                    {
                        StrategyInfos.Add(res);
                    }
                }
            }

            var r = StrategyInfos.FirstOrDefault();
            if (r != null)
            {
                cbStrategy.CheckedItem = r;
            }
        }
        /// <summary>
        /// 策略选择变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private void cbStrategy_selectChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection leaves the previously copied CombiNo in the condition.
            RspStrategy rsp = cbStrategy.CheckedItem as RspStrategy;
            if (rsp == null)
                return;
            (DataContext as ConditionInfo).CombiNo = rsp.CombiNo;
        }

        /// <summary>
        /// 产品选择变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private void cbProd_selectChanged(object sender, SelectionChangedEventArgs e)
        {

            // Delegates to SetProd so user changes and InitData's direct call rebuild strategies
            // the same way.
            SetProd(cbProd.CheckedItem as RspProduct);

        }


        private void cbAccount_selectChanged(object sender, SelectionChangedEventArgs e)
        {
            // Bridges the combo event to the typed overload that InitData also calls directly.
            cbAccount_selectChanged(cbAccount.CheckedItem as UserBase);
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Clears the window reference kept in PBoxContext when this window starts closing.
            PBoxContext.ConditianWnd = null;
        }

        /// <summary>
        /// Skipped while InitData sets the initial contract. A user pick zeroes the loss and profit
        /// prices, refreshes the step price and derives HEBusType from the snapshot.
        /// </summary>
        private void cmbCode_SelectedChanged(object sender, HsCheckedEventArgs e)
        {
            if (ckEvent)
                return;
            var ci = cmbCode.CheckedItem as RspQryHQSnapshot;
            if (ci == null)
            {
                return;
            }
            ConditionInfo info = DataContext as ConditionInfo;
            if (info == null)
            {
                return;
            }

            info.LLossPrice = 0;
            info.LProfitPrice = 0;

            info.StepPrice = PublicDataService.GetInstance().GetStepPrice(ci.Code,ci.ExchangeType);
            //需要查询这个合约的产品类型:   自主报价 '2' ,或者  询价的合约 '6' 才设置为'6'头寸合并类型
            HedgeModelType type = HedgeModelType.Futures;
            // ProductType '6' maps to Margin. '1', '2' or '3' map to SPOptions on exchange "SP"
            // and Futures elsewhere. '7' with OptionsType 'C' maps to Option, and anything else is
            // Margin, so '7' with 'P' also ends as Margin.
            if (ci.ProductType == '6')
            {
                type = HedgeModelType.Margin;
            }
            else if (ci.ProductType == '1' || ci.ProductType == '2' || ci.ProductType == '3')
            {
                if (ci.ExchangeType == "SP")
                {
                    type = HedgeModelType.SPOptions;
                }
                else
                {
                    type = HedgeModelType.Futures;
                }                
            }
            else if (ci.ProductType == '7' && ci.OptionsType == 'C')
            {
                type = HedgeModelType.Option;
            }
            else
            {
                type = HedgeModelType.Margin;
            }

            info.HEBusType = type;

            info.EntrustCode = ci.Code;
            info.ExchangeType = ci.ExchangeType;

            info.HedgeType = '0';

            // Both branches reset IsComboShift to false; only the visibility of the shift option
            // depends on the '&' test.
            if (ci.Code.Contains('&') && ci.ExchangeType != "GFEX")
            {
                info.ShiftVisibility = Visibility.Visible;
                info.IsComboShift = false;
            }
            else
            {
                info.ShiftVisibility = Visibility.Collapsed;
                info.IsComboShift = false;
            }
        }

        /// <summary>
        /// Writes the chosen entry's Key into SLType; a null selection leaves the previous value.
        /// </summary>
        private void boxSLType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var dataContext= DataContext as ConditionInfo;
            if (dataContext != null)
            {
                 var info = boxSLType.CheckedItem as CommonInfo<StopLossType>;
                if (info != null)
                {
                    dataContext.SLType = info.Key;
                }
            }
        }

        /// <summary>
        /// Writes the chosen entry's Key into timetype, which CheckValue reads for the trigger-time
        /// check; a null selection leaves the previous value.
        /// </summary>
        private void boxTimeType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var dataContext = DataContext as ConditionInfo;
            if (dataContext != null)
            {
                var item = boxTimeType.CheckedItem as CommonInfo<TimeType>;
                if (item != null)
                {
                    dataContext.timetype = item.Key;
                }
            }
        }




        #endregion

    }

}
