/*
 * Drives a T-shaped option quote board. It loads the underlyings and their months, and fills the
 * call (Up) and put (Down) lists for the chosen month. It also keeps a nine-row summary of the
 * underlying's or the month's quote. A selection runs from Init or UnderlyingCodeChangedCommand
 * into SottomContractChanged, which picks a month and calls SottomMonthChanged to swap
 * subscriptions and lists. Pushed snapshots reach HQSnapshotRecv, which formats them on the UI
 * dispatcher. Grid clicks publish EntrustHq messages and may open or retarget the chart plugin.
 * AllUpDownGridInit must receive the three grids before they load, so their Loaded handlers can
 * restore the put grid's saved columns, mirror them onto the call grid, and link scrolling and
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using HSUCF.WPF.Core.Dock.Layout;
using Prironor.Business.Core.Services;
using Prironor.CustomControls;
using Prironor.Plugin.HQ.View;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using System.Threading.Tasks;
using System.Windows.Media;
using Prironor.Business.Core;
using QUABERIX.Common.Models;
using System.Windows;
using Prironor.Plugin.KLines;

namespace Prironor.Plugin.HQ.ViewModel
{
    /// <summary>
    /// View model behind the quote board. Every settable property raises PropertyChanged with its
    /// own name, so bound controls refresh whenever a list or a price is reassigned rather than
    /// edited in place.
    /// </summary>
    public class TQuotesVm : INotifyPropertyChanged, Prironor.DataModel.Hq.IQuoteSubscriber
    {
        #region 【字段】

        /// <summary>
        /// Passed with every ReqSubHq, ReqSubHqList and ReqCancelSubHqList call below. Pushes
        /// arriving through its QuotePushReceived event are handled by HQSnapshotRecv, which is
        /// wired to it in the constructor.
        /// </summary>
        public Prironor.DataModel.Hq.QuoteSubscriber QuoteSubscriber { get; set; }

        /// 是否初始化完成
        private bool _init_flag = false;

        // 该对象中方法可能被多个线程同时调用, 初始化一把锁
        private object locker;

        char tradeModel;

        /// 合约编码集合
        private ObservableCollection<OptionUnderlying> _targetCodes;

        /// 选择的品种
        private OptionUnderlying _selectedCode;

        /// <summary>
        /// Backs DefaultMonth. HQSnapshotRecv compares incoming snapshot codes against this month's
        /// SubjectCode and month code to decide which branch formats the summary rows.
        /// </summary>
        private OptionMonth _selectedMonth;

        /// 当前月份下所有月份
        private ObservableCollection<OptionMonth> _allMonth;

        /// 显示的看涨合约集合
        private ObservableCollection<RspQryHQSnapshot> _upOptionActiveList;

        /// 显示的看跌合约集合
        private ObservableCollection<RspQryHQSnapshot> _downOptionActiveList;

        /// 行权价集合
        private ObservableCollection<ExerciseName> _exerciseNameList;
        /// <summary>
        /// Backs PreClosePx, the reference price that HQSnapshotRecv compares prices against when
        /// choosing row colours. On a selection it is set to the larger of a snapshot's PreClosePx
        /// and PrevSettlement. Each matching push then overwrites it with the pushed value.
        /// </summary>
        private double _prevSettlement;
        /*********************************************需要订阅的报价字段集合***********************************************/

        public ObservableCollection<Funds> _TargetHQInfoLst;


        /// <summary>
        /// True only while SottomContractChanged is replacing AllMonth. While it is set,
        /// SottomMonthChanged returns at once, so a month change fired during the swap does no
        /// work.
        /// </summary>
        bool _haveInited;

        // 不切换分时图的交易类别
        private const string NoKLineExchangeType1 = "NOKLINE_TYPE_1";
        /// <summary>
        /// Exchange-type values for which StartKline returns without touching the chart plugin.
        /// They are compared as plain strings with the contract's ExchangeType.
        /// </summary>
        private const string NoKLineExchangeType2 = "NOKLINE_TYPE_2";

        // 分时图插件
        private const string KLinePluginAssembly = PluginManager.TradePluginPath;
        /// <summary>
        /// Identify the chart plugin. StartKline looks it up among the opened plugins by
        /// KLinePluginId and, if it is not open, opens it with the assembly and type values.
        /// </summary>
        private const string KLinePluginType = PluginManager.TradePluginName;
        private const string KLinePluginId = PluginManager.TradePluginID;

        #endregion 【字段】

        #region 【构造函数】
        /// <summary>
        /// Setup order matters here. The lock, the lists and QuoteSubscriber must exist before Init
        /// runs, because Init reaches SottomContractChanged and SottomMonthChanged, which read the
        /// option lists and pass QuoteSubscriber to subscription calls.
        /// </summary>
        public TQuotesVm()
        {
            // Created first because Init locks on it.
            locker = new object();
            tradeModel = '0';

            // UpOptionList, DownOptionList, ExerciseNameList and TargetHQInfoLst must be non-null
            // before Init. The month code reads their Count, clears them, and iterates them.
            _TargetHQInfoLst = new ObservableCollection<Funds>();
            TargetHQInfoLst = new ObservableCollection<Funds>();
            DownOptionList = new ObservableCollection<RspQryHQSnapshot>();
            ExerciseNameList = new ObservableCollection<ExerciseName>();
            UpOptionList = new ObservableCollection<RspQryHQSnapshot>();

            // 监控合约初始化通知
            ClientService.GetInstance().CodeInfoInitNotify -= CodeInfoInitRecv;
            // Removing the handler before adding it keeps the singleton's event from holding this
            // instance's handler twice. It only affects registrations made by this same object.
            ClientService.GetInstance().CodeInfoInitNotify += CodeInfoInitRecv;
            // A fresh subscriber is built per view model with a fixed Subscriber label. Its push
            // event is then bound to HQSnapshotRecv, again removing before adding.
            QuoteSubscriber = new Prironor.DataModel.Hq.QuoteSubscriber { Subscriber = "快速下单模块" };
            QuoteSubscriber.QuotePushReceived -= HQSnapshotRecv;
            QuoteSubscriber.QuotePushReceived += HQSnapshotRecv;

            // 主题修改
            ConfigManager.GetInstance().MtThemeChangeNofity -= MtThemeRecv;
            // MtThemeRecv recolours the summary rows when the theme changes, but only for R-type
            // months.
            ConfigManager.GetInstance().MtThemeChangeNofity += MtThemeRecv;

            // False when no underlyings are available yet. CodeInfoInitRecv calls Init again when
            // contract data arrives and stores the new result.
            _init_flag = Init();

            // Runs after Init. During the constructor's Init, TargetHQInfoLst is still empty, so
            // per-row updates made there touch nothing. The rows then start with "-" values until
            // the first matching snapshot.
            CreatHQInfoObservableCollection();
        }
        #endregion 【构造函数】

        #region 【初始化】

        /// <summary>
        /// 控件Init
        /// </summary>
        public bool Init()
        {
            // Init is entered both from the constructor and from CodeInfoInitRecv. The lock lets
            // only one run proceed at a time for this instance, including the subscription changes
            // made inside SottomContractChanged.
            lock (locker)
            {
                TargetCodes = PublicDataService.GetInstance().GetUnderlyingCodes();  //获取所有品种

                // With no underlyings, nothing is selected and no subscription changes happen. The
                // false result tells callers that initialisation has not completed.
                if (TargetCodes.Count > 0)
                {
                    var tqConfig = ConfigManager.GetInstance().TQuoteConfigInfo;

                    if (!string.IsNullOrWhiteSpace(tqConfig.UnderlyingCode))
                    {
                        // Restores the underlying saved by SottomMonthChanged. If the saved code
                        // is no longer in TargetCodes, the first underlying is used instead.
                        SelectedCode = TargetCodes.FirstOrDefault(x => x.SubjectCode == tqConfig.UnderlyingCode);

                        if (SelectedCode == null)
                        {
                            SelectedCode = TargetCodes.FirstOrDefault();
                        }
                    }
                    else
                    {
                        SelectedCode = TargetCodes.FirstOrDefault();
                    }
     
                    // Loads months, lists and subscriptions for the chosen underlying.
                    // SelectedCode comes from a non-empty list here, so it holds the first element
                    // at worst.
                    SottomContractChanged(SelectedCode.SubjectCode);

                    return true;
                }

                return false;
            }
        }

        public char TradeModel
        {
            get
            {
                return tradeModel;
            }

            set
            {
                tradeModel = value;
                OnPropertyChanged(nameof(TradeModel));
            }
        }

        /// <summary>
        /// 合约初始化响应
        /// </summary>
        /// <param name="info"></param>
        public void CodeInfoInitRecv(CodeInfoInit info)
        {
            // The check on the notification decides whether a reload happens. When it fails,
            // _init_flag keeps its previous value.
            if (CodeInfoInitEx.CodeInfoInitCheck(info))
            {
                _init_flag = Init();
            }
        }
        #endregion 【初始化】

        #region 【标的切换】

        /// <summary>
        /// 期权合约
        /// </summary>
        public ObservableCollection<OptionUnderlying> TargetCodes
        {
            get
            {
                return _targetCodes;
            }

            set
            {
                _targetCodes = value;
                OnPropertyChanged(nameof(TargetCodes));
            }
        }  

        /// <summary>
        /// 当前合约
        /// </summary>
        public OptionUnderlying SelectedCode
        {
            get
            {
                return _selectedCode;
            }

            set
            {
                // Assigning SelectedCode only notifies bindings. Loading the underlying's months
                // happens when UnderlyingCodeChangedCommand or Init calls SottomContractChanged.
                _selectedCode = value;

                OnPropertyChanged(nameof(SelectedCode));
            }
        }

        /// <summary>
        /// 选中的主力合约
        /// </summary>
        public OptionMonth DefaultMonth
        {
            get
            {
                return _selectedMonth;
            }

            set
            {
                // Setting DefaultMonth changes no subscriptions by itself. Only
                // SottomMonthChanged, called explicitly, swaps the lists and subscriptions.
                _selectedMonth = value;
                OnPropertyChanged(nameof(DefaultMonth));
            }
        }

        /// <summary>
        /// 月份品种集合
        /// </summary>
        public ObservableCollection<OptionMonth> AllMonth
        {
            get
            {
                return _allMonth;
            }

            set
            {
                _allMonth = value;
                OnPropertyChanged(nameof(AllMonth));
            }
        }

        /// <summary>
        /// 看涨期权
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> UpOptionList
        {
            get
            {
                return _upOptionActiveList;
            }

            set
            {
                _upOptionActiveList = value;
                OnPropertyChanged(nameof(UpOptionList));
            }
        }

        /// <summary>
        /// 看跌期权
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> DownOptionList
        {
            get
            {
                return _downOptionActiveList;
            }

            set
            {
                _downOptionActiveList = value;
                OnPropertyChanged(nameof(DownOptionList));
            }
        }

        /// <summary>
        /// 行权价
        /// </summary>
        public ObservableCollection<ExerciseName> ExerciseNameList
        {
            get
            {
                return _exerciseNameList;
            }

            set
            {
                _exerciseNameList = value;
                OnPropertyChanged(nameof(ExerciseNameList));
            }
        }

        /// <summary>
        /// 昨收价
        /// </summary>
        public double PreClosePx
        {
            get
            {
                return _prevSettlement;
            }

            set
            {
                // Written from background-free paths during selection and from inside the
                // dispatcher callbacks in HQSnapshotRecv. Each write raises PropertyChanged for
                // bound price displays.
                _prevSettlement = value;
                OnPropertyChanged(nameof(PreClosePx));
            }
        }
        #endregion 【标的切换】

        #region 【报价详情初始化】

        /// <summary>
        /// 初始化报价详情
        /// </summary>
        public ObservableCollection<Funds> TargetHQInfoLst
        {
            get
            {
                return _TargetHQInfoLst;
            }

            set
            {
                _TargetHQInfoLst = value;
                OnPropertyChanged(nameof(TargetHQInfoLst));
            }
        }

        private void CreatHQInfoObservableCollection()
        {
            // Clearing first makes the method rebuild the same nine rows instead of appending
            // duplicates if it is called again.
            TargetHQInfoLst.Clear();

            ResourceUtility.LoadResource<SolidColorBrush>(eResource.IconCommon3);

            // Each row's Field holds an RspQryHQSnapshot property name. HQSnapshotRecv switches on
            // Field to decide which pushed value fills the row. The Value "-" stays until the
            // first matching snapshot, or until an R-type month sets HqNone.
            TargetHQInfoLst.Add(new Funds() { Name = ResourceUtility.LoadString(eString.Str_SalePx5), Field = nameof(RspQryHQSnapshot.LastPx), Value = "-" });
            TargetHQInfoLst.Add(new Funds() { Name = ResourceUtility.LoadString(eString.Str_BuyPx2), Field = nameof(RspQryHQSnapshot.BuyPx), Value = "-" });
            TargetHQInfoLst.Add(new Funds() { Name = ResourceUtility.LoadString(eString.Str_BuyAmount2), Field = nameof(RspQryHQSnapshot.BuyAmount), Value = "-" });
            TargetHQInfoLst.Add(new Funds() { Name = ResourceUtility.LoadString(eString.Str_SalePx2), Field = nameof(RspQryHQSnapshot.SalePx), Value = "-" });
            TargetHQInfoLst.Add(new Funds() { Name = ResourceUtility.LoadString(eString.Str_SaleAmount2), Field = nameof(RspQryHQSnapshot.SaleAmount), Value = "-" });
            TargetHQInfoLst.Add(new Funds() { Name = ResourceUtility.LoadString(eString.Str_PxChange), Field = nameof(RspQryHQSnapshot.PxChange), Value = "-" });
            TargetHQInfoLst.Add(new Funds() { Name = ResourceUtility.LoadString(eString.Str_PxChangeRate), Field = nameof(RspQryHQSnapshot.PxChangeRate), Value = "-" });
            TargetHQInfoLst.Add(new Funds() { Name = ResourceUtility.LoadString(eString.Str_Runhandle), Field = nameof(RspQryHQSnapshot.BusinessAmount), Value = "-" });
            TargetHQInfoLst.Add(new Funds() { Name = ResourceUtility.LoadString(eString.Str_Balance), Field = nameof(RspQryHQSnapshot.BusinessBalance), Value = "-" });
        }
        #endregion 【报价详情初始化】

        #region 【合约、月份切换】

        public ICommand UnderlyingCodeChangedCommand
        {
            // A new command object is built on every read. The command parameter is ignored, and
            // the reload always uses the current SelectedCode's SubjectCode.
            get { return new RelayCommand<object>((comboBox) => { SottomContractChanged(SelectedCode.SubjectCode); }); }
        }

        public ICommand MonthChangedCommand
        {
            // Arguments that are not an OptionMonth, including null, are ignored, so the month
            // lists and subscriptions stay as they were.
            get { return new RelayCommand<object>((comboBox) => { if(comboBox is OptionMonth cb) SottomMonthChanged(cb); }); }
        }
        /// <summary>
        /// 合约条件选择
        /// </summary>
        /// <param name="selectedCode"></param>
        private void SottomContractChanged(string selectedCode)
        {
            // A blank code returns before anything changes. Old subscriptions and lists are kept.
            if (string.IsNullOrWhiteSpace(selectedCode))
            {
                return;
            }
            // The flag brackets only the AllMonth replacement. Any SottomMonthChanged call made
            // while the collection is swapped returns early, and the real month switch is done by
            // the explicit call further down, after the flag is cleared.
            _haveInited = true;

            AllMonth = PublicDataService.GetInstance().GetOptionMonth(selectedCode);

            _haveInited = false;

            if (AllMonth.Count != 0)
            {
                var tqConfig = ConfigManager.GetInstance().TQuoteConfigInfo;

                // Prefers the month saved in TQuoteConfigInfo. If it is missing from the new month
                // list, for example after switching to a different underlying, the first month is
                // used.
                if (!string.IsNullOrWhiteSpace(tqConfig.Month))
                {
                    DefaultMonth = AllMonth.FirstOrDefault(x => x.month == tqConfig.Month);

                    if (DefaultMonth == null)
                    {
                        DefaultMonth = AllMonth.FirstOrDefault();
                    }
                }
                else
                {
                    DefaultMonth = AllMonth.FirstOrDefault();
                }

                // Runs the full month switch with the flag already cleared: it unsubscribes the
                // old lists, loads and subscribes the new ones, and rebuilds the strike names.
                SottomMonthChanged(DefaultMonth);
            }
            else
            {
                //退订之前的期权行情
                if (UpOptionList.Count > 0)
                {
                    // With no months, the old call and put subscriptions are cancelled before the
                    // lists are cleared, because the lists are what the cancel request is built
                    // from.
                    ClientService.GetInstance().ReqCancelSubHqList(QuoteSubscriber, UpOptionList.ToList());
                }
                if (DownOptionList.Count > 0)
                {
                    ClientService.GetInstance().ReqCancelSubHqList(QuoteSubscriber, DownOptionList.ToList());
                }
                UpOptionList.Clear();
                DownOptionList.Clear();
                PreClosePx = 0;
            }

            // Runs after the month switch. PreClosePx is first taken from the underlying's last
            // snapshot and, for option month types, replaced by the month's snapshot. For O, OC,
            // OZ and OU months the month value is therefore what remains.
            if (DefaultMonth != null && !string.IsNullOrWhiteSpace(DefaultMonth.SubjectCode))
            {
                //期货标的T型报    初始化默认订阅标的       订阅标的代码             标的交易中心类型
                var rSHQIns = PublicDataService.GetInstance().GetLastHQ(DefaultMonth.SubjectCode,DefaultMonth.ExchangeType);//标的

                if (rSHQIns != null)
                {
                    // The larger of the two prices wins. For example, PreClosePx 3.50 and
                    // PrevSettlement 3.52 give 3.52, and a missing value of 0 never beats a
                    // positive one.
                    PreClosePx = Math.Max(rSHQIns.PreClosePx, rSHQIns.PrevSettlement);
                }
                // Only F and ZYQH months subscribe the underlying code itself, so only for them do
                // underlying pushes reach the first branch of HQSnapshotRecv.
                if (DefaultMonth.ExchangeType == KeySettingHelper.F || DefaultMonth.ExchangeType == _InteValue.EXCHANGETYPE_ZYQH)
                {
                    ClientService.GetInstance().ReqSubHq(QuoteSubscriber, DefaultMonth.SubjectCode, DefaultMonth.ExchangeType);//订阅标的
                }
                //期权T型报       初始化默认订阅月份       订阅月份代码                期权交易月份合约交易中心类型
                if (DefaultMonth.ExchangeType == KeySettingHelper.O || DefaultMonth.ExchangeType == KeySettingHelper.OC || DefaultMonth.ExchangeType == KeySettingHelper.OZ || DefaultMonth.ExchangeType == KeySettingHelper.OU)
                {
                    // Month-level snapshot for option month types. SottomMonthChanged has already
                    // fetched it and subscribed for this same month, and this repeats both for the
                    // selected DefaultMonth.
                    rSHQIns = PublicDataService.GetInstance().GetLastHQ(DefaultMonth.month, DefaultMonth.ExchangeType);//月份

                    if (rSHQIns != null)
                    {
                        PreClosePx = Math.Max(rSHQIns.PreClosePx, rSHQIns.PrevSettlement);
                    }

                    ClientService.GetInstance().ReqSubHq(QuoteSubscriber, DefaultMonth.month, DefaultMonth.ExchangeType);//月份
                }

                // For R-type months the summary rows are set to HqNone and the IconCommon3 brush.
                // They change again only if a matching snapshot arrives.
                if (DefaultMonth.ExchangeType == KeySettingHelper.R)
                {
                    foreach (var item in TargetHQInfoLst)
                    {
                        item.Value = _InteValue.HqNone;
                        item.ForegroundColor = ResourceUtility.LoadResource<SolidColorBrush>(eResource.IconCommon3);
                    }
                }
            }
        }

        private void SottomMonthChanged(OptionMonth om)
        {
            // A null month leaves everything unchanged, including the saved configuration.
            if (om == null)
            {
                return;
            }

            // 切换品种加载月份期间不处理月份切换
            if (_haveInited)
            {
                return;
            }

            //保存本地配置：上次第的品种和月份
            ConfigManager.GetInstance().TQuoteConfigInfo.UnderlyingCode = SelectedCode?.SubjectCode ?? "";
            ConfigManager.GetInstance().TQuoteConfigInfo.Month = om?.month ?? "";

            // Cancels the old subscriptions before the lists are replaced. After replacement, the
            // old contract references are no longer reachable from this object.
            if (UpOptionList.Count > 0)
            {
                ClientService.GetInstance().ReqCancelSubHqList(QuoteSubscriber, UpOptionList.ToList());
            }
            if (DownOptionList.Count > 0)
            {
                ClientService.GetInstance().ReqCancelSubHqList(QuoteSubscriber, DownOptionList.ToList());
            }

            // Only O, OC, OZ and OU month contracts get a month-level snapshot and subscription on
            // a month switch.
            if (om.ExchangeType == KeySettingHelper.O || om.ExchangeType == KeySettingHelper.OC || om.ExchangeType == KeySettingHelper.OZ || om.ExchangeType == KeySettingHelper.OU)
            {
                var rSHQIns = PublicDataService.GetInstance().GetLastHQ(om.month, om.ExchangeType);

                if (rSHQIns != null)
                {
                    // Same rule as in SottomContractChanged: the larger of the month snapshot's
                    // PreClosePx and PrevSettlement becomes the reference price.
                    PreClosePx = Math.Max(rSHQIns.PreClosePx, rSHQIns.PrevSettlement);
                }

                ClientService.GetInstance().ReqSubHq(QuoteSubscriber, om.month, om.ExchangeType);
            }

            // Assigned through the setters, so PropertyChanged tells bound grids to switch to the
            // new call and put collections.
            UpOptionList = PublicDataService.GetInstance().GetOneMUpOption(om);
            DownOptionList = PublicDataService.GetInstance().GetOneMDownOption(om);

            // One strike label per put row, in the same order as DownOptionList. Row i of the
            // strike list therefore lines up with row i of the put list.
            ExerciseNameList.Clear();
            foreach (RspQryHQSnapshot item in DownOptionList)
            {
                ExerciseName exerciseName = new ExerciseName();
                exerciseName.ExeName = item.ExePrice.ToString();

                // With ExePrice 2.5, a ProductType other than '7' gives "2.5". For ProductType
                // '7', a ContractUnit of 10000 gives "2.5000", and any other ContractUnit gives
                // "2.5000W".
                if (item.ProductType == '7')
                {
                    exerciseName.ExeName = item.ExePrice.ToString("F4");
                    if (item.ContractUnit != 10000)
                    {
                        exerciseName.ExeName = exerciseName.ExeName + "W";
                    }
                }

                ExerciseNameList.Add(exerciseName);
            }

            // The quota query is sent before the push subscription, for each non-empty side
            // separately. An empty side sends neither request.
            if (UpOptionList.Count > 0)
            {
                ClientService.GetInstance().ReqQuotaQry(UpOptionList.ToList());
                ClientService.GetInstance().ReqSubHqList(QuoteSubscriber, UpOptionList.ToList(), false);
            }

            if (DownOptionList.Count > 0)
            {
                ClientService.GetInstance().ReqQuotaQry(DownOptionList.ToList());
                ClientService.GetInstance().ReqSubHqList(QuoteSubscriber, DownOptionList.ToList(), false);
            }
        }
        /// <summary>
        /// 主题换肤：主要用来期货T型报
        /// </summary>
        /// <param name="theme"></param>
        public void MtThemeRecv(MtTheme theme)
        {
            // The brush is loaded once per theme change and shared by all rows. Rows are
            // recoloured only when the current month is R-type; other types get their colours from
            // the next snapshot.
            var rSBrush = ResourceUtility.LoadResource<SolidColorBrush>(eResource.IconCommon3);

            foreach (Funds item in TargetHQInfoLst)
            {

                if(DefaultMonth?.ExchangeType == KeySettingHelper.R)
                {
                    item.ForegroundColor = rSBrush;
                }
            }
        }

        /// <summary>
        /// 期权T型报行情Receive
        /// </summary>
        public void HQSnapshotRecv(RspQryHQSnapshot value, bool isPush)
        {
            // Only two codes are handled: the underlying's SubjectCode and the month code.
            // Snapshots for individual option contracts, or arrivals before a month is selected,
            // leave the summary rows untouched.
            if(SelectedCode != null && DefaultMonth != null && value != null)
            {
                // 标的行情
            if (value.Code == DefaultMonth.SubjectCode)
            {
                // Pushes can arrive off the UI thread. BeginInvoke queues the row updates on the
                // dispatcher so bound Funds values and PreClosePx change on the thread that owns
                // the controls.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Updated before the loop, so every price colour in this pass compares against
                    // the pushed PreClosePx rather than the value from the last selection.
                    PreClosePx = value.PreClosePx;

                    foreach (Funds item in TargetHQInfoLst)
                    {
                        switch (item.Field)
                        {
                            case nameof(RspQryHQSnapshot.LastPx):
                                // Rounds to the contract's Digits, using .NET's default to-even
                                // rounding, then always prints four decimals. For example, 3.12345
                                // with Digits 3 gives 3.123 and shows "3.1230". Digits outside
                                // 0–15 makes Math.Round throw.
                                item.Value = Math.Round(value.LastPx, value.Digits).ToString("F4");

                                if (value.LastPx < PreClosePx)
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.UpColor));
                                }
                                else
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.DownColor));
                                }

                                break;

                            case nameof(RspQryHQSnapshot.BuyAmount)://买量
                                // Underlying volumes are divided by 100 and rounded to whole
                                // numbers. For example, 12345 becomes 123.45, which rounds to
                                // "123"; 12350 becomes 123.5, which rounds to even and gives
                                // "124".
                                var saleAmount = Math.Round(value.BuyAmount/100d, 0).ToString();
                                item.Value = saleAmount.ToString();

                                if (value.BuyPx < PreClosePx)
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.UpColor));
                                }
                                else
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.DownColor));
                                }
                                break;
                            case nameof(RspQryHQSnapshot.SalePx):
                                item.Value = Math.Round(value.SalePx, value.Digits).ToString("F4");

                                if (value.SalePx < PreClosePx)
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.UpColor));
                                }
                                else
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.DownColor));
                                }
                                break;
                            case nameof(RspQryHQSnapshot.BuyPx):
                                item.Value = Math.Round(value.BuyPx, value.Digits).ToString("F4");

                                if (value.BuyPx < PreClosePx)
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.UpColor));
                                }
                                else
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.DownColor));
                                }
                                break;
                            case nameof(RspQryHQSnapshot.SaleAmount)://卖量
                                var buyAmount = Math.Round(value.SaleAmount / 100d, 0).ToString();
                                item.Value = buyAmount.ToString();
                                if (value.SalePx < PreClosePx)
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.UpColor));
                                }
                                else
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.DownColor));
                                }
                                break;

                            case nameof(RspQryHQSnapshot.PxChangeRate):
                                // Rounded and printed with two decimals; for example, 1.236 shows
                                // "1.24". The colour depends only on the sign of the rate, not on
                                // PreClosePx.
                                item.Value = Math.Round(value.PxChangeRate, 2).ToString("F2");

                                if (value.PxChangeRate < 0)
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.UpColor));
                                }
                                else
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.DownColor));
                                }
                                break;
                            case nameof(RspQryHQSnapshot.PxChange):
                                item.Value = Math.Round(value.PxChange, value.Digits).ToString("F4");

                                if (value.PxChange < 0)
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.UpColor));
                                }
                                else
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.DownColor));
                                }
                                break;
                            case nameof(RspQryHQSnapshot.BusinessAmount):// 成交量                    
                                // For the underlying, BusinessAmount 25,000,000 becomes 25 after
                                // division by 1,000,000 and shows "25.00万".
                                item.Value = (value.BusinessAmount / 1000000d).ToString("F2") + "万";

                                item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.WaveColor));
                                break;
                            case nameof(RspQryHQSnapshot.BusinessBalance):// 成交额                     
                                // BusinessBalance 3,200,000,000 divided by 1E8 shows "32.00亿".
                                item.Value = (value.BusinessBalance / 1E8).ToString("F2") + "亿";

                                item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.WaveColor));
                                break;
                        }
                    }
                }));
            }
            else if (value.Code == DefaultMonth.month)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // For the month snapshot, the reference price is PrevSettlement instead of
                    // PreClosePx, and the price comparisons below use it.
                    PreClosePx = value.PrevSettlement;

                    foreach (Funds item in TargetHQInfoLst)
                    {
                        switch (item.Field)
                        {
                            case nameof(RspQryHQSnapshot.LastPx):
                                item.Value = Math.Round(value.LastPx, value.Digits).ToString("F4");

                                if (value.LastPx < PreClosePx)
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.UpColor));
                                }
                                else
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.DownColor));
                                }

                                break;

                            case nameof(RspQryHQSnapshot.BuyAmount)://买量
                                // Unlike the underlying branch, month order sizes are shown as
                                // received, with no division or rounding.
                                item.Value = value.BuyAmount.ToString();
                                if (value.BuyPx < PreClosePx)
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.UpColor));
                                }
                                else
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.DownColor));
                                }
                                break;
                            case nameof(RspQryHQSnapshot.SalePx):
                                item.Value = Math.Round(value.SalePx, value.Digits).ToString("F4");

                                if (value.SalePx < PreClosePx)
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.UpColor));
                                }
                                else
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.DownColor));
                                }
                                break;
                            case nameof(RspQryHQSnapshot.BuyPx):
                                item.Value = Math.Round(value.BuyPx, value.Digits).ToString("F4");

                                if (value.BuyPx < PreClosePx)
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.UpColor));
                                }
                                else
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.DownColor));
                                }
                                break;
                            case nameof(RspQryHQSnapshot.SaleAmount)://卖量
                                item.Value = value.SaleAmount.ToString();
                                if (value.SalePx < PreClosePx)
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.UpColor));
                                }
                                else
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.DownColor));
                                }
                                break;

                            case nameof(RspQryHQSnapshot.PxChangeRate):
                                item.Value = Math.Round(value.PxChangeRate, 2).ToString("F2");

                                if (value.PxChangeRate < 0)
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.UpColor));
                                }
                                else
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.DownColor));
                                }
                                break;
                            case nameof(RspQryHQSnapshot.PxChange):
                                item.Value = Math.Round(value.PxChange, value.Digits).ToString("F4");

                                if (value.PxChange < 0)
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.UpColor));
                                }
                                else
                                {
                                    item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.DownColor));
                                }
                                break;
                            case nameof(RspQryHQSnapshot.BusinessAmount):// 成交量               
                                // Month volume is printed unscaled with two decimals; for example,
                                // 1500 shows "1500.00".
                                item.Value = (value.BusinessAmount).ToString("F2");
                                item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.WaveColor));
                                break;
                            case nameof(RspQryHQSnapshot.BusinessBalance):// 金额                
                                // Month turnover is divided by 10,000. For example, 12,345,678
                                // becomes 1234.5678 and shows "1234.57万".
                                var tmpbalance = (value.BusinessBalance / 10000d);
                                item.Value = tmpbalance.ToString("F2")+ "万";
                                item.ForegroundColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>(eResource.WaveColor));
                                break;
                        }
                    }
                }));
            }
        }
        }

        #endregion 【合约、月份切换】
        #region 【交易模块响应事件、询价、滚动】

        /// <summary>
        /// 鼠标双击：期权下单信息初始->发布快速下单开启响应操作
        /// </summary>
        public ICommand MouseDoubleClickCommand { get { return new RelayCommand<object>(DataGridMouseDoubleClick); } }

        /// <summary>
        /// A double click on a call or put row becomes either an order request or a chart request.
        /// Price and amount columns on the sale or buy side give an order with a direction and
        /// price; any other column opens the chart with the order box.
        /// </summary>
        private void DataGridMouseDoubleClick(object obj)
        {
            var param = obj as ExCommandParameter;
            var data = param.Parameter as RspQryHQSnapshot;
            // Rows that are not quote snapshots, such as blank space, are ignored before any
            // message is built.
            if (data == null) return;

            EntrustHq eh = new EntrustHq();

            var datagrid = param.Sender;

            var dataGrid = datagrid as HsDataGrid;

            // A CurrentCell without a column means the header row was hit, so nothing is
            // published.
            DataGridCellInfo currentCell = dataGrid.CurrentCell;
            //点击了列头
            if (currentCell.Column == null)
            {
                return;
            }

            // The header must be a string, because the cast throws for other header types. It is
            // compared with the same localized strings used for the sale and buy columns.
            string columnHeader = (string)currentCell.Column?.Header;

            eh.Type = EntrustHqType.DblClickQuote;

            eh.ExchangeType = data.ExchangeType;
            eh.LastPx = data.LastPx;
            eh.Code = data.Code;
            eh.SalePx = data.SalePx;
            eh.BuyPx = data.BuyPx;

            // A sale price or sale amount column gives direction '1' priced at SalePx. A buy price
            // or buy amount column gives direction '2' priced at BuyPx.
            if (columnHeader == ResourceUtility.LoadString(eString.Str_SalePx2) || columnHeader == ResourceUtility.LoadString(eString.Str_SaleAmount2))
            {
                eh.TradeDirection = '1';
                eh.EntrustPx = data.SalePx;
            }
            else if (columnHeader == ResourceUtility.LoadString(eString.Str_BuyPx2) || columnHeader == ResourceUtility.LoadString(eString.Str_BuyAmount2))
            {
                eh.TradeDirection = '2';
                eh.EntrustPx = data.BuyPx;
            }

            // The order screen is opened before the EntrustHq message is published. Any direction
            // other than '1' or '2', meaning no column matched, is treated as a chart request
            // instead.
            if (eh.TradeDirection == '1' || eh.TradeDirection == '2')
            {
                //开启快速下单界面
                OpenTradePg();

                UcfContext.EventAggregator.Publish<EntrustHq>(eh);
            }
            else
            {
                //到分时图
				StartKline(eh.Code, eh.ExchangeType, true);
            }
        }

		/// <summary>
        /// 左键单击事件
        /// </summary>
        public ICommand MouseLeftUpCommand { get { return new RelayCommand<object>(MouseLeftUpCommandCh); } }
        /// <summary>
        /// A single left click queries the clicked contract and publishes a ClickQuote message. It
        /// then retargets the chart only if the chart plugin is already floating, because
        /// StartKline is called with isShowOrderBox false.
        /// </summary>
        private void MouseLeftUpCommandCh(object obj)
        {
            var param = obj as ExCommandParameter;
            HsDataGrid dataGrid = param.Sender as HsDataGrid;
            // The row comes from the grid's SelectedItem rather than from the command parameter.
            RspQryHQSnapshot data = dataGrid.SelectedItem as RspQryHQSnapshot;

            if (data == null)
            {
                return;
            }

            //查询合约行情
            ClientService.GetInstance().ReqQuoteQry(data.Code, data.ExchangeType);

            // The contract query has already been sent at this point, so it still goes out when
            // the click later turns out to be on the header.
            EntrustHq eh = new EntrustHq();

            eh.Type = EntrustHqType.ClickQuote;
            //点击了列头
            if (dataGrid.CurrentColumn == null)
            {
                return;
            }

            eh.ExchangeType = data.ExchangeType;
            eh.LastPx = data.LastPx;
            eh.Code = data.Code;
            eh.SalePx = data.SalePx;
            eh.BuyPx = data.BuyPx;

            DataGridCellInfo currentCell1 = dataGrid.CurrentCell;

            if (currentCell1.Column == null)
            {
                return;
            }

            // Same header matching as the double-click path. With no match, the message is
            // published without a direction or EntrustPx being set here.
            string columnHeader = (string)currentCell1.Column?.Header;

            string eue = currentCell1.Column.Header.ToString();

            if (columnHeader == ResourceUtility.LoadString(eString.Str_SalePx2) || columnHeader == ResourceUtility.LoadString(eString.Str_SaleAmount2))
            {
                eh.TradeDirection = '1';
                eh.EntrustPx = data.SalePx;
            }
            else if (columnHeader == ResourceUtility.LoadString(eString.Str_BuyPx2) || columnHeader == ResourceUtility.LoadString(eString.Str_BuyAmount2))
            {
                eh.TradeDirection = '2';
                eh.EntrustPx = data.BuyPx;
            }

            UcfContext.EventAggregator.Publish<EntrustHq>(eh);

            // 切换到分时图
            StartKline(eh.Code, eh.ExchangeType, false);
        }

		/// <summary>
        /// 开始到分时
        /// </summary>
        /// <param name="code"></param>
        /// <param name="type"></param>
        private void StartKline(string code, string type, bool isShowOrderBox = true)
        {
            // For the two excluded exchange types no chart is opened or retargeted.
            if (type == NoKLineExchangeType1 || type == NoKLineExchangeType2)
            {
                return;
            }

            // Finds the chart plugin among the plugins that are already open. A null result means
            // it is not open.
            PluginBase plugin = UcfContext.PluginOper.GetOpenedPlugins().FirstOrDefault(p => p.PluginID == KLinePluginId);

            // With the order box, the chart is brought up: opened docked if absent, or activated
            // if it sits in a layout anchorable that is not selected. Then it is pointed at the
            // contract.
            if (isShowOrderBox)
            {
                if (plugin == null)
                {
                    object[] args = null;
                    PluginOpenParam openParam = new PluginOpenParam(KLinePluginAssembly, KLinePluginType, KLinePluginId, args);
                    openParam.IsFloat = false;
                    // Opened docked (IsFloat false) with no arguments. The returned plugin is
                    // retargeted in the step below if it is the chart type.
                    plugin = UcfContext.PluginOper.OpenPlugin(openParam);
                }
                else if (plugin.LayoutContent is LayoutAnchorable)
                {
                    LayoutAnchorable anchorable = plugin.LayoutContent as LayoutAnchorable;
                    if (anchorable != null && !anchorable.IsSelected)
                    {
                        plugin.Activate();
                    }
                }

                if (plugin != null)
                {
                    KLineFromQUABERIX kLine = plugin as KLineFromQUABERIX;
                    if (kLine != null)
                    {
                        // The code is upper-cased and the exchange type converted with
                        // Util.SelfTypeToH5 before the chart is set. A plugin of another type with
                        // the same ID is left alone.
                        kLine.SetCodeKey(new QuoteCode(code.ToUpper(), Util.SelfTypeToH5(type)));
                    }
                }
            }
            else if (plugin != null && plugin.IsFloat)
            {
                // Without the order box, the chart is only retargeted when it is already open and
                // floating; a docked or closed chart is untouched.
                KLineFromQUABERIX kLine = plugin as KLineFromQUABERIX;
                if (kLine != null)
                {
                    kLine.SetCodeKey(new QuoteCode(code.ToUpper(), Util.SelfTypeToH5(type)));
                }
            }
        }

        private void OpenTradePg()
        {
            // Publishes the open-order request only when the layout setting asks for the order
            // screen. Otherwise the caller's EntrustHq message is still published, but no screen
            // is requested.
            if (ConfigManager.GetInstance().CustomLayout.IsNeedShowOrder)
            {
                OpenPlugined openPlugined = new OpenPlugined(600);
                UcfContext.EventAggregator.Publish<OpenPlugined>(openPlugined);
            }
        }
        #endregion【交易模块响应事件、询价、滚动】

        #region 【报价表格滚动条、列宽】
        /// <summary>
        /// 自适应列宽
        /// </summary>
        public ICommand AdaptiveColumnWidthCommand { get { return new RelayCommand<DataGridColumnHeadersPresenter>((o) => On_Adaption(o)); } }

        /// <summary>
        /// 自定义列
        /// </summary> 
        public ICommand CustomColumnCommand { get { return new RelayCommand<DataGridColumnHeadersPresenter>((o) => On_SolumnCustom(o)); } }

        #region 【外部调用接口】

        /// <summary>
        /// Must be called with the three grids before they load: call grid, middle grid, put grid.
        /// The Loaded and Unloaded handlers attached here restore columns, cache scroll viewers,
        /// and link scrolling and selection.
        /// </summary>
        internal void AllUpDownGridInit(HsDataGrid upHGrid, HsDataGrid sourHGrid, HsDataGrid downHGrid)
        {
            upOptionQuoteGrid = upHGrid;
            midQuoteGrid = sourHGrid;
            downOptionQuoteGrid = downHGrid;

            // The put grid gets two Loaded handlers, and they run in registration order. The
            // column-config handler runs first and removes itself; the scroll-viewer handler stays
            // attached.
            downOptionQuoteGrid.Loaded += DownOptionQuote_OnLoaded;
            downOptionQuoteGrid.Unloaded += DownOptionQuote_OnUnload;

            upOptionQuoteGrid.Loaded += OptionCallQuoteList_Loaded;
            downOptionQuoteGrid.Loaded += OptionPutQuoteQuoteList_Loaded;
            midQuoteGrid.Loaded += MidQuoteGrid_Loaded;
        }

        #endregion 【外部调用接口】

        #endregion【报价表格滚动条、列宽】


        #region 【自适应列宽、列自定义】
        /// <summary>
        /// A single tick value is shared so both grids measure the wait from the same moment.
        /// </summary>
        private void On_Adaption(DataGridColumnHeadersPresenter dataGridColumnHeadersPresenter)
        {
            if (dataGridColumnHeadersPresenter != null)
            {
                int tick = Environment.TickCount;
                AdaptionListWithScrollbarVisibility(upOptionQuoteGrid, tick, false);
                AdaptionListWithScrollbarVisibility(downOptionQuoteGrid, tick, true);
            }
        }

        /// <summary>
        /// 自适应列宽操作中滚动条方向固定显示处理
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="tick"></param>
        /// <param name="autoScrollToLeft"></param>
        private void AdaptionListWithScrollbarVisibility(HsDataGrid grid, int tick, bool autoScrollToLeft)
        {
            if (grid != null)
            {
                foreach (var item in grid.Columns)
                {
                    // Every column is switched to Auto so the grid sizes it to its content before
                    // widths are read back.
                    item.Width = DataGridLength.Auto;
                }

                // Waits until 60 ms of TickCount have passed since the tick was taken. Only then
                // does it read ActualWidth values, on the dispatcher, where the controls can be
                // touched.
                Task.Factory.StartNew(() =>
                {
                    while ((Environment.TickCount - tick) < 60)
                    {
                    }

                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        double invisibleWidth = 0;

                        foreach (var col in grid.Columns)
                        {
                            if (col.Visibility == System.Windows.Visibility.Visible)
                            {
                                invisibleWidth = invisibleWidth + col.ActualWidth;
                            }
                        }

                        // Leftover width, minus 16, is shared equally among the visible columns.
                        // For example, a grid 800 wide with visible columns totalling 600 and 4
                        // visible columns gives each column (800-600-16)/4 = 46 more.
                        if (invisibleWidth + 16 < grid.ActualWidth)
                        {
                            double count = (grid.ActualWidth - invisibleWidth - 16) / grid.Columns.Count(col => col.Visibility == System.Windows.Visibility.Visible);
                            foreach (var col in grid.Columns)
                            {
                                if (col.Visibility == System.Windows.Visibility.Visible)
                                {
                                    double curentWidth = col.ActualWidth;

                                    col.Width = new DataGridLength(curentWidth + count);
                                }
                            }
                        }

                        var sViewer = grid.GetScrollViewer();

                        // The put grid is scrolled to its left end and the call grid to its right
                        // end, the same positions their Loaded handlers set.
                        if (autoScrollToLeft)
                        {
                            sViewer.ScrollToLeftEnd();
                        }
                        else
                        {
                            sViewer.ScrollToRightEnd();
                        }
                    }));
                });
            }
        }

        /// <summary>
        /// Opens the column dialog with both grids' current columns, ordered by DisplayIndex. On
        /// confirmation it applies the left list to the call grid and the right list to the put
        /// grid.
        /// </summary>
        private void On_SolumnCustom(DataGridColumnHeadersPresenter dataGridColumnHeadersPresenter)
        {
            // Returns until AllUpDownGridInit has supplied the grids.
            if (upOptionQuoteGrid == null || downOptionQuoteGrid == null)
            {
                return;
            }

            if (dataGridColumnHeadersPresenter != null)
            {
                var zhengI = new List<ColumnInfo>();
                foreach (var item in upOptionQuoteGrid.Columns)
                {
                    ColumnInfo columnInfo = new ColumnInfo()
                    {
                        ColumnName = item.Header.ToString(),
                        ColumnWidth = item.ActualWidth,
                        DisplayIndex = item.DisplayIndex,
                        IsShow = item.Visibility == System.Windows.Visibility.Visible
                    };
                    zhengI.Add(columnInfo);
                }

                var fuShu = new List<ColumnInfo>();
                foreach (var item in downOptionQuoteGrid.Columns)
                {
                    ColumnInfo columnInfo = new ColumnInfo()
                    {
                        ColumnName = item.Header.ToString(),
                        ColumnWidth = item.ActualWidth,
                        DisplayIndex = item.DisplayIndex,
                        IsShow = item.Visibility == System.Windows.Visibility.Visible
                    };
                    fuShu.Add(columnInfo);
                }

                TQuoteDataGridColumnSettingView r = new TQuoteDataGridColumnSettingView(
                    zhengI.OrderBy(c => c.DisplayIndex).ToList(), fuShu.OrderBy(c => c.DisplayIndex).ToList());
                r.Owner = PBoxContext.MainWindow;
                // A false result leaves both grids unchanged.
                if (r.ShowDialog().Value)
                {
                    List<ColumnInfo> cols = r.LeftColumnInfos;

                    foreach (var col in upOptionQuoteGrid.Columns)
                    {
                        foreach (var item in cols)
                        {
                            // Columns are matched by header text. Grid columns with no matching
                            // entry, and entries with no matching column, are left as they are.
                            if (col.Header.ToString() == item.ColumnName)
                            {
                                col.Width = item.ColumnWidth;
                                col.DisplayIndex = item.DisplayIndex;
                                col.Visibility = item.IsShow ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                            }
                        }
                    }

                    // 左边超显示
                    var leftRGrid = upOptionQuoteGrid.GetScrollViewer();
                    if (leftRGrid != null)
                    {
                        leftRGrid.ScrollToRightEnd();
                    }

                    List<ColumnInfo> rCols = r.RightColumnInfos;

                    foreach (var col in downOptionQuoteGrid.Columns)
                    {
                        foreach (var item in rCols)
                        {
                            if (col.Header.ToString() == item.ColumnName)
                            {
                                col.Width = item.ColumnWidth;
                                col.DisplayIndex = item.DisplayIndex;
                                col.Visibility = item.IsShow ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                            }
                        }
                    }

                    // 右边超显示
                    var rightRGrid = downOptionQuoteGrid.GetScrollViewer();
                    if (rightRGrid != null)
                    {
                        rightRGrid.ScrollToLeftEnd();
                    }

                    RefreshChart();
                }
            }
        }
        #endregion  【自适应列宽、列自定义】

        #region 【鼠标滚动条记忆处理处理、鼠标离开记忆处理】

        /// <summary>
        /// The same object that is stored in SettingDataGridConfig.DataGridInfos. Rewriting its
        /// Columns on unload or on layout save updates the stored settings without adding the entry
        /// again.
        /// </summary>
        private DataGridInfo _dataGridInfoSave = null;

        /// <summary>
        /// Set by AllUpDownGridInit. The call grid mirrors the put grid's columns in reverse order,
        /// and the middle grid drives vertical scrolling and row selection for both sides.
        /// </summary>
        private HsDataGrid upOptionQuoteGrid;
        private HsDataGrid midQuoteGrid;
        private HsDataGrid downOptionQuoteGrid;
        /// <summary>
        /// Cached on each grid's first successful Loaded. The scroll handlers use them to move the
        /// other two grids.
        /// </summary>
        private ScrollViewer _upScrollViewer;
        private ScrollViewer _midScrollViewer;
        private ScrollViewer _downScrollViewer;
        /// <summary>
        /// Restores the put grid's saved columns once. It removes itself after the first run, so
        /// later reloads keep the live layout.
        /// </summary>
        private void DownOptionQuote_OnLoaded(object sender, RoutedEventArgs e)
        {
            HsDataGrid dataGrid = sender as HsDataGrid;

            if (dataGrid != null)
            {
                var pluginBase = dataGrid.TryFindParent<HSUCF.WPF.Core.PluginBase>();

                if (pluginBase != null)
                {
                    // Removing before adding keeps the layout-saved event from holding this
                    // handler twice when the grid loads again.
                    pluginBase.PluginLayoutSaved -= PluginBase_LayoutSaved;
                    pluginBase.PluginLayoutSaved += PluginBase_LayoutSaved;
                }

                ((FrameworkElement)downOptionQuoteGrid).Loaded -= DownOptionQuote_OnLoaded;
                //报价表格Loaded事件, 请与报价表格的DataContext保持一致
                const string source = nameof(TQuotesVm.DownOptionList);
                var owner = this.GetType().FullName;

                // Saved layouts are keyed by this view model's full type name and the put list's
                // property name, matching the grid's DataContext source.
                var list = ConfigManager.GetInstance().SettingDataGridConfig.DataGridInfos.Where(di => di.OwnerClass == owner && di.SourceName == source).ToList();

                if (list != null && list.Count > 0)
                {
                    // The last matching entry is kept and all earlier duplicates are removed from
                    // the configuration.
                    _dataGridInfoSave = ConfigManager.GetInstance().SettingDataGridConfig.DataGridInfos.LastOrDefault(di => di.OwnerClass == owner && di.SourceName == source);

                    if (list.Count > 1)
                    {
                        foreach (var itemInfo in list)
                        {
                            if (itemInfo != _dataGridInfoSave)
                            {
                                ConfigManager.GetInstance().SettingDataGridConfig.DataGridInfos.Remove(itemInfo);
                            }
                        }
                    }

                    // A saved layout with any shown column at a negative DisplayIndex is removed
                    // and rebuilt from the grid's current columns.
                    if (_dataGridInfoSave.Columns.Any(col => col.IsShow && col.DisplayIndex < 0))
                    {
                        ConfigManager.GetInstance().SettingDataGridConfig.DataGridInfos.Remove(_dataGridInfoSave);
                        _dataGridInfoSave = null;
                    }
                }

                if (_dataGridInfoSave == null)
                {
                    // A new layout makes every column visible and Auto-sized with a header-based
                    // minimum width. It is recorded and added to the configuration.
                    _dataGridInfoSave = new DataGridInfo() { OwnerClass = owner, SourceName = source };
                    _dataGridInfoSave.Columns = new List<ColumnInfo>();
                    foreach (var item in dataGrid.Columns)
                    {
                        item.Visibility = System.Windows.Visibility.Visible;
                        item.MinWidth = CalculateMinWidth(item);
                        item.Width = DataGridLength.Auto;
                        ColumnInfo columnInfo = new ColumnInfo() { ColumnName = item.Header.ToString(), ColumnWidth = item.ActualWidth, DisplayIndex = item.DisplayIndex, IsShow = true };
                        _dataGridInfoSave.Columns.Add(columnInfo);
                    }

                    ConfigManager.GetInstance().SettingDataGridConfig.DataGridInfos.Add(_dataGridInfoSave);
                }
                else if (_dataGridInfoSave.Columns.Count != dataGrid.Columns.Count)
                {
                    // 表格的列发生修改时重建列配置
                    _dataGridInfoSave.Columns.Clear();
                    // A column count different from the saved one discards the saved details and
                    // records the grid's current columns, all made visible.
                    foreach (var item in dataGrid.Columns)
                    {
                        item.Visibility = System.Windows.Visibility.Visible;
                        item.MinWidth = CalculateMinWidth(item);
                        item.Width = DataGridLength.Auto;
                        ColumnInfo columnInfo = new ColumnInfo() { ColumnName = item.Header.ToString(), ColumnWidth = item.ActualWidth, DisplayIndex = item.DisplayIndex, IsShow = true };
                        _dataGridInfoSave.Columns.Add(columnInfo);
                    }
                }
                else
                {
                    // Saved width, position and visibility are applied by header text, and the
                    // first match per column wins. Minimum widths are always recomputed.
                    foreach (var col in dataGrid.Columns)
                    {
                        col.MinWidth = CalculateMinWidth(col);
                        foreach (var colInfo in _dataGridInfoSave.Columns)
                        {
                            if (col.Header.ToString() == colInfo.ColumnName)
                            {
                                col.Width = colInfo.ColumnWidth;
                                col.DisplayIndex = colInfo.DisplayIndex;
                                col.Visibility = colInfo.IsShow ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                            }
                        }
                    }
                }

                // The call grid is brought in line with the put grid's final columns.
                AutoAdjustColumnWidth();

                RefreshChart();
            }
        }

        /// <summary>
        /// Records the put grid's columns into the saved layout once, then detaches itself. Nothing
        /// is saved if no layout object was created on load.
        /// </summary>
        private void DownOptionQuote_OnUnload(object sender, RoutedEventArgs e)
        {
            HsDataGrid dataGrid = sender as HsDataGrid;

            if (dataGrid != null && _dataGridInfoSave != null)
            {
                ((FrameworkElement)downOptionQuoteGrid).Unloaded -= DownOptionQuote_OnUnload;
                if (_dataGridInfoSave.Columns == null)
                {
                    _dataGridInfoSave.Columns = new List<ColumnInfo>();
                }

                // Replaced wholesale, so columns removed from the grid also disappear from the
                // stored layout.
                _dataGridInfoSave.Columns.Clear();
                foreach (var item in dataGrid.Columns)
                {
                    ColumnInfo columnInfo = new ColumnInfo() { ColumnName = item.Header.ToString(), ColumnWidth = item.ActualWidth, DisplayIndex = item.DisplayIndex, IsShow = item.Visibility == System.Windows.Visibility.Visible };
                    _dataGridInfoSave.Columns.Add(columnInfo);
                }
            }
        }

        /// <summary>
        /// Copies each put-grid column's minimum width, width and visibility to the call-grid
        /// column with the same header, in mirrored positions. The two tables then read outward
        /// from the middle grid.
        /// </summary>
        private void AutoAdjustColumnWidth()
        {
            var cs = downOptionQuoteGrid.Columns.ToList().OrderBy(x => x.DisplayIndex).ToList();
            int count = cs.Count;

            for (int i = 0; i < cs.Count; i++)
            {
                foreach (var col in upOptionQuoteGrid.Columns)
                {
                    if (col.Header.ToString() == cs[i].Header.ToString())
                    {
                        col.MinWidth = cs[i].MinWidth;
                        col.Width = cs[i].Width;
                        // With 5 put columns, put index 0 becomes call index 4 and put index 4
                        // becomes call index 0. The call grid must have enough columns for these
                        // indexes, because DataGridColumn rejects out-of-range DisplayIndex
                        // values.
                        col.DisplayIndex = count - cs[i].DisplayIndex - 1;
                        col.Visibility = cs[i].Visibility;
                        break;
                    }
                }
            }

            // Keeps the call grid scrolled to its right end after the reorder, if its scroll
            // viewer is already cached.
            if (_upScrollViewer != null)
            {
                _upScrollViewer.ScrollToRightEnd();
            }
        }

        /// <summary>
        /// Measures the column's header text in the font its header style sets and turns the width
        /// into a minimum column width. A header with no style is measured with the defaults.
        /// </summary>
        private static double CalculateMinWidth(DataGridColumn column)
        {
            var fontFamily = new System.Windows.Media.FontFamily("微软雅黑");
            var fontStyle = new System.Windows.FontStyle();
            var fontWeight = new System.Windows.FontWeight();
            var fontStretch = new System.Windows.FontStretch();
            var fontSize = 12.0;
            var flowDirection = System.Windows.FlowDirection.LeftToRight;

            var hstyle = column.HeaderStyle;
            if (hstyle != null)
            {
                // Only one level of BasedOn is read, and it is read first, so the header style's
                // own setters below override it. Setters whose values have unexpected types are
                // ignored.
                var style = hstyle.BasedOn;

                if (style != null)
                {
                    foreach (var item in style.Setters)
                    {
                        var setter = item as Setter;

                        if (setter != null)
                        {
                            switch (setter.Property.Name)
                            {
                                case nameof(FontFamily):
                                    if (setter.Value is System.Windows.Media.FontFamily)
                                    {
                                        fontFamily = (System.Windows.Media.FontFamily)setter.Value;
                                    }

                                    break;

                                case nameof(Control.FontSize):
                                    if (setter.Value is double)
                                    {
                                        fontSize = (double)setter.Value;
                                    }

                                    break;

                                case nameof(FontStyle):
                                    if (setter.Value is System.Windows.FontStyle)
                                    {
                                        fontStyle = (System.Windows.FontStyle)setter.Value;
                                    }

                                    break;

                                case nameof(FontStretch):
                                    if (setter.Value is System.Windows.FontStretch)
                                    {
                                        fontStretch = (System.Windows.FontStretch)setter.Value;
                                    }

                                    break;

                                case nameof(FontWeight):
                                    if (setter.Value is System.Windows.FontWeight)
                                    {
                                        fontWeight = (System.Windows.FontWeight)setter.Value;
                                    }

                                    break;

                                case nameof(FlowDirection):
                                    if (setter.Value is System.Windows.FlowDirection)
                                    {
                                        flowDirection = (System.Windows.FlowDirection)setter.Value;
                                    }

                                    break;
                            }
                        }
                    }
                }

                foreach (var item in hstyle.Setters)
                {
                    var setter = item as Setter;

                    if (setter != null)
                    {
                        switch (setter.Property.Name)
                        {
                            case nameof(FontFamily):
                                if (setter.Value is System.Windows.Media.FontFamily)
                                {
                                    fontFamily = (System.Windows.Media.FontFamily)setter.Value;
                                }

                                break;

                            case nameof(Control.FontSize):
                                if (setter.Value is double)
                                {
                                    fontSize = (double)setter.Value;
                                }

                                break;

                            case nameof(FontStyle):
                                if (setter.Value is System.Windows.FontStyle)
                                {
                                    fontStyle = (System.Windows.FontStyle)setter.Value;
                                }

                                break;

                            case nameof(FontStretch):
                                if (setter.Value is System.Windows.FontStretch)
                                {
                                    fontStretch = (System.Windows.FontStretch)setter.Value;
                                }

                                break;

                            case nameof(FontWeight):
                                if (setter.Value is System.Windows.FontWeight)
                                {
                                    fontWeight = (System.Windows.FontWeight)setter.Value;
                                }

                                break;

                            case nameof(FlowDirection):
                                if (setter.Value is System.Windows.FlowDirection)
                                {
                                    flowDirection = (System.Windows.FlowDirection)setter.Value;
                                }

                                break;
                        }
                    }
                }
            }

            var typeFace = new System.Windows.Media.Typeface(fontFamily,
                                                             fontStyle,
                                                             fontWeight,
                                                             fontStretch);

            var formattedText = new
            System.Windows.Media.FormattedText(column.Header.ToString(),
                                Thread.CurrentThread.CurrentCulture,
                                flowDirection,
                                typeFace,
                                fontSize,
                                System.Windows.Media.Brushes.White);

            // Narrow headers get a fixed floor of 60. For example, text measuring 30 returns 60,
            // while text measuring 70 returns 92.
            if(formattedText.Width < 48)
            {
                return 60;
            }
            else
            {
                return formattedText.Width + 22;
            }
        }

        /// <summary>
        /// Writes the put grid's current columns into the saved layout when the hosting plugin
        /// saves its layout, in the same way as the unload handler.
        /// </summary>
        private void PluginBase_LayoutSaved(object sender, EventArgs e)
        {
            if (downOptionQuoteGrid != null && _dataGridInfoSave != null)
            {
                if (_dataGridInfoSave.Columns == null)
                {
                    _dataGridInfoSave.Columns = new List<ColumnInfo>();
                }

                _dataGridInfoSave.Columns.Clear();
                foreach (var item in downOptionQuoteGrid.Columns)
                {
                    ColumnInfo columnInfo = new ColumnInfo() { ColumnName = item.Header.ToString(), ColumnWidth = item.ActualWidth, DisplayIndex = item.DisplayIndex, IsShow = item.Visibility == System.Windows.Visibility.Visible };
                    _dataGridInfoSave.Columns.Add(columnInfo);
                }
            }
        }

        /// <summary>
        /// Caches the call grid's scroll viewer and starts it at the right end. A null viewer
        /// leaves the cache empty, so the next Loaded tries again.
        /// </summary>
        private void OptionCallQuoteList_Loaded(object sender, RoutedEventArgs e)
        {
            if (_upScrollViewer == null)
            {
                _upScrollViewer = upOptionQuoteGrid.GetScrollViewer();

                if (_upScrollViewer != null)
                {
                    _upScrollViewer.ScrollChanged -= OptionCallQuoteList_ScrollChanged;
                    _upScrollViewer.ScrollChanged += OptionCallQuoteList_ScrollChanged;
                    _upScrollViewer.ScrollToRightEnd();
                }                
            }
        }

        private void MidQuoteGrid_Loaded(object sender, RoutedEventArgs e)
        {
            if (_midScrollViewer == null)
            {
                _midScrollViewer = midQuoteGrid.GetScrollViewer();

                if (_midScrollViewer != null)
                {
                    _midScrollViewer.ScrollChanged -= MidQuoteGrid_ScrollChanged;
                    _midScrollViewer.ScrollChanged += MidQuoteGrid_ScrollChanged;
                }

                // Hooked inside the null check, so the middle grid's selection is linked to both
                // side grids when its viewer is first cached.
                midQuoteGrid.SelectionChanged += MidQuoteGrid_SelectionChanged;
            }
        }

        private void OptionPutQuoteQuoteList_Loaded(object sender, RoutedEventArgs e)
        {
            if (_downScrollViewer == null)
            {
                _downScrollViewer = downOptionQuoteGrid.GetScrollViewer();

                if (_downScrollViewer != null)
                {
                    _downScrollViewer.ScrollChanged -= OptionPutQuoteQuoteList_ScrollChanged;
                    _downScrollViewer.ScrollChanged += OptionPutQuoteQuoteList_ScrollChanged;
                    _downScrollViewer.ScrollToLeftEnd();
                }
            }
        }

        /// <summary>
        /// Acts only while the mouse is over the call grid. Scrolls forced onto the other grids
        /// raise their own events, but those handlers skip them because the mouse is elsewhere.
        /// </summary>
        private void OptionCallQuoteList_ScrollChanged(object sender, System.Windows.Controls.ScrollChangedEventArgs e)
        {
            if (_upScrollViewer.IsMouseOver)
            {
                if (e.HorizontalChange != 0.0)
                {
                    // Horizontal scrolling is mirrored: the call grid moving 20 to the right moves
                    // the put grid 20 to the left, for example from 100 to 80.
                    var ofset = _downScrollViewer.HorizontalOffset - e.HorizontalChange;
                    _downScrollViewer.ScrollToHorizontalOffset(ofset);
                }

                if (e.VerticalChange != 0.0)
                {
                    //报价列表有上下级，如果此方法两个方向还是执行滚动位移就会出现无限循环，所以应该单方向触发执行
                    _downScrollViewer.ScrollToVerticalOffset(e.VerticalOffset);
                    _midScrollViewer.ScrollToVerticalOffset(e.VerticalOffset);
                }
            }
        }

        /// <summary>
        /// The middle grid only drives vertical position. Both side grids are set to its exact
        /// vertical offset.
        /// </summary>
        private void MidQuoteGrid_ScrollChanged(object sender, System.Windows.Controls.ScrollChangedEventArgs e)
        {
            if (_midScrollViewer.IsMouseOver)
            {
                if (e.VerticalChange != 0.0)
                {
                    //报价列表有上下级，如果此方法两个方向还是执行滚动位移就会出现无限循环，所以应该单方向触发执行
                    _downScrollViewer.ScrollToVerticalOffset(e.VerticalOffset);
                    _upScrollViewer.ScrollToVerticalOffset(e.VerticalOffset);
                }
            }
        }

        /// <summary>
        /// Mirror of the call grid handler. A put-grid horizontal change moves the call grid the
        /// opposite way, and a vertical change is copied to the other two grids.
        /// </summary>
        private void OptionPutQuoteQuoteList_ScrollChanged(object sender, System.Windows.Controls.ScrollChangedEventArgs e)
        {
            if (_downScrollViewer.IsMouseOver)
            {
                if (e.HorizontalChange != 0.0)
                {
                    var ofset = _upScrollViewer.HorizontalOffset - e.HorizontalChange;
                    _upScrollViewer.ScrollToHorizontalOffset(ofset);
                }

                if (e.VerticalChange != 0.0)
                {
                    //报价列表有上下级，如果此方法两个方向还是执行滚动位移就会出现无限循环，所以应该单方向触发执行
                    _upScrollViewer.ScrollToVerticalOffset(e.VerticalOffset);
                    _midScrollViewer.ScrollToVerticalOffset(e.VerticalOffset);
                }
            }
        }

        /// <summary>
        /// 处理两个表格与标准表格选中行一致性操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MidQuoteGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The middle grid's index is assigned to the put grid and then to the call grid. An
            // index of -1, meaning no selection, clears both sides.
            upOptionQuoteGrid.SelectedIndex = downOptionQuoteGrid.SelectedIndex = midQuoteGrid.SelectedIndex;
        }

        #endregion 【期权报价滚动条记忆处理、鼠标离开记忆处理】

        private void RefreshChart()
        {
        }

        #region【INotifyPropertyChanged 成员】
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is read and called in place, raising the change for the given property name
        /// on the calling thread.
        /// </summary>
        private void OnPropertyChanged(string s)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(s));
            }
        }
        #endregion
    }

    #region【期权T型报内类集合】

    /// <summary>
    /// 为期权T型报产生行权价
    /// </summary>
    public class ExerciseName
    {
        /// <summary>
        /// Strike label shown alongside the put row at the same index. Its text is built in
        /// SottomMonthChanged.
        /// </summary>
        public string ExeName { get; set; }
    }

    #endregion
}
