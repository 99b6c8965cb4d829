/*
 * Drives a screen that closes option combination positions. It queries combined positions from the
 * client service and keeps every reply in AllPositionCombCloseList, including positions with zero
 * available volume. PositionCombCloseList shows only entries with available volume that pass the
 * exchange and strategy filters; full rebuilds also keep to the bound account. Choosing a position
 * fills the option code list with one or both legs, and choosing a code subscribes to its quotes,
 * which set bid, ask and, depending on FollowPriceType, the order price. Price changes request the
 * maximum closable quantity, and the close command sends an order tagged with localId, after an
 * optional confirmation dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Core;

using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Request;
using Prironor.Log;
using Prironor.Plugin.Trade.Engine;

namespace Prironor.Plugin.OptComb.Model
{
    /// <summary>
    /// 组合平仓
    /// </summary>
    public class OptCloseViewModel : ViewModelBase
    {

        /// <summary>
        /// AllPositionCombCloseList must exist before InitData runs, because InitData assigns
        /// BindUserBase and that setter rebuilds the shown list from it. localId tags both close
        /// orders and check-amount requests, so RspEntrustRecv can pick out replies meant for this
        /// page.
        /// </summary>
        public OptCloseViewModel()
        {
            this.AllPositionCombCloseList = new List<OptPositionCombInfo>();
            // These default steps stay in place until UpdateWithOptCodeChange replaces them with
            // the option's price tick and shares per hand.
            this.amountStep = 1;
            this.priceStep = 0.1m;
            this.localId = -10114;
            this.InitData();
        }
        #region 定义

        /// <summary>
        /// The same instance is passed to both ReqSubHq and ReqCancelSubHq, so it has to be kept
        /// for the whole life of the view model.
        /// </summary>
        private QuoteSubscriber m_QuoteSubscriber;


        /// <summary>
        /// Only UpdateWithUserChange enters this lock. SpinLock is a struct, so this must stay a
        /// mutable field and never be copied; otherwise Enter and Exit would act on different
        /// copies.
        /// </summary>
        private SpinLock lockAllPositionList = new SpinLock();

        private UserBase bindUserBase;

        public UserBase BindUserBase
        {
            get { return bindUserBase; }
            set
            {
                // Assigning a different account clears PositionCombCloseList and refills it from
                // the stored positions of that account. Assigning null leaves the list empty.
                if (bindUserBase != value)
                {
                    bindUserBase = value;
                    this.UpdateWithUserChange(this.bindUserBase);
                    OnPropertyChanged("BindUserBase");
                }
            }
        }

        /// <summary>
        /// 所有Combine持仓详细信息列表
        /// </summary>
        public List<OptPositionCombInfo> AllPositionCombCloseList;

        /// <summary>
        /// 操作员可操作账户列表
        /// </summary>
        public ObservableCollection<UserBase> BindUserBases
        {
            get { return GetValue(() => this.BindUserBases); }
            set { SetValue(() => this.BindUserBases, value); }
        }

        /// <summary>
        /// 组合平仓明显列表
        /// </summary>
        public ObservableCollection<OptPositionCombInfo> PositionCombCloseList
        {
            get { return GetValue(() => this.PositionCombCloseList); }
            set { SetValue(() => this.PositionCombCloseList, value); }
        }


        /// <summary>
        /// The row chosen in the grid. ReqCheckAmount and RecvCheckAmountNotice key on it, while
        /// the close order takes its position from ComboboxSelectedPositionComb.
        /// </summary>
        private OptPositionCombInfo selectedPositionComb;

        public OptPositionCombInfo SelectedPositionComb
        {
            get { return selectedPositionComb; }
            set
            {
                if (selectedPositionComb != value)
                {
                    selectedPositionComb = value;
                    this.OnPropertyChanged("SelectedPositionComb");
                }
            }
        }

        /// <summary>
        /// The position picked in the combo box. ReqPositionCombCloseSide returns early when it is
        /// null, and it supplies the CombPositionID of the order.
        /// </summary>
        private OptPositionCombInfo comboboxSelectedPositionComb;
        /// <summary>
        /// 组合比例
        /// </summary>
        public OptPositionCombInfo ComboboxSelectedPositionComb
        {
            get { return comboboxSelectedPositionComb; }
            set
            {
                if (comboboxSelectedPositionComb != value)
                {
                    comboboxSelectedPositionComb = value;
                    this.OnPropertyChanged("ComboboxSelectedPositionComb");
                }
            }
        }

        public ObservableCollection<Exchange> ExchangeCodes
        {
            get { return GetValue(() => this.ExchangeCodes); }
            set { SetValue(() => this.ExchangeCodes, value); }
        }

        /// <summary>
        /// An Exchange whose ExchangeID is empty or blank, or no selection at all, turns exchange
        /// filtering off.
        /// </summary>
        public Exchange ExchCode
        {
            get { return GetValue(() => this.ExchCode); }
            set { SetValue(() => this.ExchCode, value); }
        }

        public ObservableCollection<CombStrategy> CloseStrategyList
        {
            get { return GetValue(() => this.CloseStrategyList); }
            set { SetValue(() => this.CloseStrategyList, value); }
        }

        /// <summary>
        /// A CombStrategy whose code is empty or blank, or no selection at all, turns strategy
        /// filtering off.
        /// </summary>
        public CombStrategy CloseStrategy
        {
            get { return GetValue(() => this.CloseStrategy); }
            set { SetValue(() => this.CloseStrategy, value); }
        }

        /// <summary>
        /// 申报跟价
        /// </summary>
        public char FollowPriceType
        {
            // UpdateWithHq reads this mode on every quote: '1' follows the ask, '2' follows the
            // bid, and '0' keeps the price as it was set.
            get { return GetValue(() => this.FollowPriceType); }
            set { SetValue(() => this.FollowPriceType, value); }
        }

        /// <summary>
        /// 期权代码
        /// </summary>
        public MtOptCode OptCode
        {
            get { return GetValue(() => this.OptCode); }
            set { SetValue(() => this.OptCode, value); }
        }

        public ObservableCollection<MtOptCode> OptCodeList
        {
            get { return GetValue(() => this.OptCodeList); }
            set { SetValue(() => this.OptCodeList, value); }
        }

        private decimal amountStep;
        /// <summary>
        /// 数量调整步长
        /// </summary>
        public decimal AmountStep
        {
            get { return this.amountStep; }
            set
            {
                this.amountStep = value;
                OnPropertyChanged("AmountStep");
            }
        }

        /// <summary>
        /// 数量
        /// </summary>
        public int EntrustAmount
        {
            get { return GetValue(() => this.EntrustAmount); }
            set { SetValue(() => this.EntrustAmount, value); }
        }

        private decimal priceStep;
        /// <summary>
        /// 价格调整步长
        /// </summary>
        public decimal PriceStep
        {
            get { return this.priceStep; }
            set
            {
                this.priceStep = value;
                OnPropertyChanged("PriceStep");
            }
        }

        /// <summary>
        ///买价
        /// </summary>
        public string StrBuy1Price
        {
            get { return GetValue(() => this.StrBuy1Price); }
            set
            {
                SetValue(() => this.StrBuy1Price, value);
            }
        }

        /// <summary>
        /// 买价双精度
        /// </summary>
        private double douB1Price;

        /// <summary>
        /// 卖价
        /// </summary>
        public string StrSale1Price
        {
            get { return GetValue(() => this.StrSale1Price); }
            set { SetValue(() => this.StrSale1Price, value); }
        }

        /// <summary>
        /// 卖价双精度
        /// </summary>
        private double douS1Price;

        private double entrustPrice;
        /// <summary>
        /// 申报价双精度
        /// </summary>
        public double EntrustPrice
        {
            get { return this.entrustPrice; }
            set
            {
                // An equal value returns at once, so setting the same price neither notifies the
                // view nor triggers the mode switch below.
                if (this.entrustPrice == value)
                {
                    return;
                }

                this.entrustPrice = value;
                this.OnPropertyChanged("EntrustPrice");

                // The caller's method name decides the behaviour: a price set from anywhere other
                // than a quote push, UpdateWithHq or a code change while not in mode '0' switches
                // to mode '0' and asks again for the maximum quantity. Renaming those methods, or
                // letting the JIT inline them, changes this without any compile error.
                var caller = new StackTrace().GetFrames()[1].GetMethod().Name;
                // For example, BuyPriceCommandFunction while the mode is '2' reaches this point:
                // the mode becomes '0' and a new maximum is requested.
                if (caller != "OnQuotePushReceived" && caller != "UpdateWithHq" && caller != "UpdateWithOptCodeChange")
                {
                    if (this.FollowPriceType != '0')
                    {
                        // Passing false stops the next UpdateWithHq from replacing the price just
                        // set with the last traded price. ReqCheckAmount follows because the
                        // maximum quantity depends on the price.
                        this.UpdateFollowPriceType('0', false);
                        this.ReqCheckAmount();
                    }
                }

            }
        }

        /// <summary>
        /// 最大可平仓 最大委托数量
        /// </summary>
        public string StrMaxAmount
        {
            // Holds "--" until a result arrives or after a failed calculation; otherwise it holds
            // the maximum in parentheses.
            get { return GetValue(() => this.StrMaxAmount); }
            set
            {
                SetValue(() => this.StrMaxAmount, value);
            }
        }
        #endregion

        #region 属性

        /// <summary>
        /// 平仓命令/按钮
        /// </summary>
        public ICommand CloseSide
        {
            // Each command getter here builds a new RelayCommand every time it is read.
            get { return new RelayCommand(this.ReqPositionCombCloseSide); }
        }


        /// <summary>
        /// 申报跟价类型
        /// </summary>
        public ICommand FollowPriceTypeCommand
        {
            get { return new RelayCommand(this.FollowPriceTypeCommandFuncton); }
        }

        /// <summary>
        /// 组合比例选择
        /// </summary>
        public ICommand ComboBoxPositionComboChangeCmd
        {
            get { return new RelayCommand<OptPositionCombInfo>(this.ComboBoxPositionComboChangeCmdFunction); }
        }

        /// <summary>
        /// 期权代码选择
        /// </summary>
        public ICommand ComboBoxCodeSelectedCommand
        {
            get { return new RelayCommand(this.ComboBoxCodeSelectedCommandFunction); }
        }

        /// <summary>
        /// GridView行变化
        /// </summary>
        public ICommand GridPositionComboChangeCmd
        {
            get { return new RelayCommand<OptPositionCombInfo>(this.GridPositionComboChangeCmdFunction); }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public ICommand RefreshCommand
        {
            get { return new RelayCommand<object>(this.RefreshCommandFunction); }
        }

        /// <summary>
        /// 交易所代码变化
        /// </summary>
        public ICommand ExchangeChanged
        {
            // Exchange and strategy changes share one rebuild, so both filters are always applied
            // together.
            get { return new RelayCommand(this.UpdateWithPropertyChange); }
        }

        /// <summary>
        /// 组合策略变化
        /// </summary>
        public ICommand CloseStrategyChanged
        {
            get { return new RelayCommand(this.UpdateWithPropertyChange); }
        }

        /// <summary>
        ///  卖价
        /// </summary>
        public ICommand SalePriceCommand
        {
            get { return new RelayCommand(this.SalePriceCommandFunction); }
        }

        /// <summary>
        /// 买价
        /// </summary>
        public ICommand BuyPriceCommand
        {
            get { return new RelayCommand(this.BuyPriceCommandFunction); }
        }

        #endregion

        #region 方法
        /// <summary>
        /// 数据初始化
        /// </summary>
        public void InitData()
        {
            // 行情订阅实例化
            this.m_QuoteSubscriber = new QuoteSubscriber
            {
                Priority = SubscribePriority.High,
                Subscriber = "OptCombClose",
                QuotePushReceived = this.OnQuotePushReceived,
            };

            // The collections are created before BindUserBase is assigned below, because that
            // setter clears PositionCombCloseList.
            this.PositionCombCloseList = new ObservableCollection<OptPositionCombInfo>();
            this.BindUserBases = new ObservableCollection<UserBase>();
            this.ExchangeCodes = new ObservableCollection<Exchange>();
            this.OptCodeList = new ObservableCollection<MtOptCode>();
            this.CloseStrategyList = new ObservableCollection<CombStrategy>();

            // Replies of these three kinds from the shared service all reach this object. The
            // order handler filters them by localId and the check-amount handler by the selected
            // position.
            ClientService.GetInstance().RspQryPositionCombineDetailFieldNotify += this.RspQryPositionCombineDetailRecv;
            ClientService.GetInstance().RspCheckAmountNotice += this.RecvCheckAmountNotice;
            ClientService.GetInstance().RspEntrustNotice += this.RspEntrustRecv;

            // 操作员界面账户列表
            if (ClientService.GetInstance().GetOprUsers() == null)
            {
                // Without operator users, the list holds every account of the stock-option
                // business type and the first one is bound. With operator users, the list is set
                // to null and no account is bound here.
                foreach (var key in ClientService.GetInstance().GetUserBasesByBusiType(BusiType.BusiSopt))
                {
                    this.BindUserBases.Add(key);
                }

                this.BindUserBase = this.BindUserBases.FirstOrDefault();
            }
            else
            {
                this.BindUserBases = null;
            }


            //初始化申报价格类型
            this.FollowPriceType = '1';
            // The initial mode '1', set just above, follows the ask. "--" marks the maximum, bid
            // and ask as not yet known until RecvCheckAmountNotice and UpdateWithHq replace it.
            this.StrMaxAmount = "--";

            this.douB1Price = 0d;
            this.StrBuy1Price = "--";

            this.douS1Price = 0d;
            this.StrSale1Price = "--";

            // 交易所默认 不限
            this.ExchangeCodes.Add(new Exchange { ExchangeID = "", ExchangeName = ResourceUtility.LoadString("cCombPositionCapital_ALL") });
            // The "all" entry has an empty ExchangeID, so selecting it by default lets
            // IsCompliantWithExchanges accept every position.
            this.ExchCode = this.ExchangeCodes.FirstOrDefault();


            // 组合策略 不限
            this.CloseStrategyList.Add(new CombStrategy { CombStrategyCode = "", CombStrategyName = ResourceUtility.LoadString("cCombPositionCapital_ALL") });
            // Each strategy code is the integer value of an OptionStragyType written as a string.
            // Positions' CombStrategyID is compared against these strings in the filters and in
            // UpdateWithPositionCombChange.
            this.CloseStrategyList.Add(new CombStrategy { CombStrategyCode = ((int)OptionStragyType.BE).ToString(), CombStrategyName = ResourceUtility.LoadString("Combine_CalendarSpread") });
            this.CloseStrategyList.Add(new CombStrategy { CombStrategyCode = ((int)OptionStragyType.BC).ToString(), CombStrategyName = ResourceUtility.LoadString("CombineType_Call") });
            this.CloseStrategyList.Add(new CombStrategy { CombStrategyCode = ((int)OptionStragyType.BP).ToString(), CombStrategyName = ResourceUtility.LoadString("CombineType_Put") });
            this.CloseStrategyList.Add(new CombStrategy { CombStrategyCode = ((int)OptionStragyType.BDK).ToString(), CombStrategyName = ResourceUtility.LoadString("CombineType_Three") });

            this.CloseStrategyList.Add(new CombStrategy { CombStrategyCode = ((int)OptionStragyType.BBC).ToString(), CombStrategyName = ResourceUtility.LoadString("CombineType_CallShanL") });
            this.CloseStrategyList.Add(new CombStrategy { CombStrategyCode = ((int)OptionStragyType.BBP).ToString(), CombStrategyName = ResourceUtility.LoadString("CombineType_PutBull") });

            // The first entry has an empty code, which leaves the strategy filter off.
            this.CloseStrategy = this.CloseStrategyList.FirstOrDefault();
        }

        /// <summary>
        /// RefreshCombPosition, Loading, CloseContractParam and the refresh command all run the
        /// same query.
        /// </summary>
        internal void RefreshCombPosition()
        {
            this.GetCombPosition();
        }

        /// <summary>
        /// 首次加载: 查询组合持仓
        /// </summary>
        public void Loading()
        {
            this.GetCombPosition();
        }

        /// <summary>
        /// 首次加载平仓合约参数: 查询组合持仓
        /// </summary>
        public void CloseContractParam()
        {
            this.Loading();
        }

        /// <summary>
        /// 查询组合持仓
        /// </summary>
        public void GetCombPosition()
        {
            // 组合持仓查询
            var req = new ReqQryPositionCombineDetailField();
            // The RequestID is fixed. Replies are not told apart by it, since
            // RspQryPositionCombineDetailRecv matches positions by CombPositionID.
            req.RequestID = 9000102;
            var ret = ClientService.GetInstance().ReqQryPositionCombineDetail(req, this.BindUserBase);
            // A zero return means the request was sent, and the records arrive later through
            // RspQryPositionCombineDetailRecv. A failure is only written to the console, so the
            // lists stay as they were.
            if (ret != 0)
            {
                Console.WriteLine(string.Format("[组合平仓页面-查询组合持仓信息]发送失败,错误代码:{0}", ret));
            }
        }

        /// <summary>
        /// 查询组合持仓 回报
        /// </summary>
        public void RspQryPositionCombineDetailRecv(RspQryPositionCombineDetailField obj)
        {
            // A reply without an object or without InstrumentID is ignored before any list is
            // touched.
            if (obj == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(obj.InstrumentID))
            {
                return;
            }

            Console.WriteLine(string.Format("RspQryPositionCombineDetail:requestID-{0},CombPositionID-{1},CombStrategyID-{2},AvailablePositionVolume-{3},TotalCombVolume-{4}", obj.RequestID, obj.CombPositionID, obj.CombStrategyID, obj.AvailablePositionVolume, obj.TotalCombVolume));

            // Positions are identified by CombPositionID alone, across all accounts. A known
            // position gets its volumes refreshed; an unknown one is created.
            var holdComb = this.AllPositionCombCloseList.FirstOrDefault(x => x.CombPositionID == obj.CombPositionID);
            if (holdComb == null)
            {
                var comb = new OptPositionCombInfo(obj);
                // InstrumentID holds the two leg codes joined by '&'; for example "A&B" gives leg
                // 1 "A" and leg 2 "B". A leg name stays null when no quote snapshot is cached for
                // that code.
                var arr = obj.InstrumentID.Split(new[] { '&' });
                var hq = PublicDataService.GetInstance().GetLastHQ(arr[0], "");
                comb.InstrumentID1 = arr[0];
                comb.InstrumentID1Name = hq == null ? null : hq.CodeName;
                hq = PublicDataService.GetInstance().GetLastHQ(arr[1], "");
                comb.InstrumentID2 = arr[1];
                comb.InstrumentID2Name = hq == null ? null : hq.CodeName;
                // A new position is stored in the full list even with zero available volume, so
                // later account or filter changes can still find it. AddOrUpdateResult decides
                // whether it is shown.
                this.AllPositionCombCloseList.Add(comb);
 
                this.AddOrUpdateResult(comb);
            }
            else
            {
                // 向UI线程提交(保证回报是通知到位的)
                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                {
                    // The updated object may be the same instance the grid shows, so these writes
                    // run on the UI thread.
                    holdComb.TotalSplitVolume = obj.TotalSplitVolume;
                    holdComb.AvailablePositionVolume = obj.AvailablePositionVolume;
                    holdComb.PositionMargin = obj.PositionMargin;

                    // A shown position whose available volume drops to zero leaves the screen but
                    // stays in AllPositionCombCloseList.
                    if (obj.AvailablePositionVolume.IsZero())
                    {
                        this.PositionCombCloseList.Remove(holdComb);
                    }
                }));
            }
        }


        /// <summary>
        /// Runs synchronously on the dispatcher, so the caller waits until the shown list is
        /// updated. A position not yet shown is added only if it has volume and passes both
        /// filters. A shown one is removed if it fails any of these tests. The account is not
        /// checked here.
        /// </summary>
        private void AddOrUpdateResult(OptPositionCombInfo o)
        {
            Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                lock (this.PositionCombCloseList)
                {
                    NLogger.LogSysInfo(string.Format("组合平仓页面挑选组合持仓:组合合约代码=[{0}],交易所=[{1}],组合策略=[{2}],可用仓位=[{3}]", o.CombPositionID, o.ExchangeID, o.CombStrategyID, o.AvailablePositionVolume), "OptComb插件 -> AddOrUpdateResult");
                    // 找到当前界面展示的组合持仓
                    var current = this.PositionCombCloseList.FirstOrDefault(p => p.CombPositionID == o.CombPositionID);
                    if (current == null)
                    {
                        // 界面没有显示，现在可以显示
                        if (o.AvailablePositionVolume.IsZero() == false
                            && this.IsCompliantWithExchanges(o)
                            && this.IsCompliantWithCombStrategy(o))
                        {
                            this.PositionCombCloseList.Add(o);
                        }
                    }
                    else
                    {
                        // 界面显示，但不符合交易所代码以及组合策略过滤条件
                        if (o.AvailablePositionVolume.IsZero() || !this.IsCompliantWithExchanges(o) || !this.IsCompliantWithCombStrategy(o))
                        {
                            this.PositionCombCloseList.Remove(current);
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// Returns true when no exchange is selected or its ID is blank. Otherwise the IDs must be
        /// equal as strings, compared ordinally.
        /// </summary>
        private bool IsCompliantWithExchanges(OptPositionCombInfo o)
        {
            if (this.ExchCode == null || string.IsNullOrWhiteSpace(this.ExchCode.ExchangeID))
            {
                return true;
            }

            if (o.ExchangeID == this.ExchCode.ExchangeID)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true when no strategy is selected or its code is blank. Otherwise CombStrategyID
        /// must equal the code exactly.
        /// </summary>
        private bool IsCompliantWithCombStrategy(OptPositionCombInfo o)
        {
            if (this.CloseStrategy == null || string.IsNullOrWhiteSpace(this.CloseStrategy.CombStrategyCode))
            {
                return true;
            }

            if (o.CombStrategyID == this.CloseStrategy.CombStrategyCode)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// 交易所变更 组合策略变更
        /// </summary>
        private void UpdateWithPropertyChange()
        {
            // Both filters are rebuilt from the current account's part of the full list. An empty
            // exchange ID or an empty strategy code acts as "no filter", the same as in the
            // IsCompliant checks.
            IEnumerable<OptPositionCombInfo> result;
            // Positions are narrowed to an account only when one is bound; with none bound,
            // positions of every account qualify.
            var user = this.BindUserBase;
            // result is a deferred query. Contains enumerates it once and the loop below again,
            // and each pass reads the current ExchCode and CloseStrategy.
            var all = this.AllPositionCombCloseList.Where(x => user == null || x.AccountID == user.AccountID);
            if (this.ExchCode == null || string.IsNullOrWhiteSpace(this.ExchCode.ExchangeID))
            {
                if (this.CloseStrategy == null || string.IsNullOrWhiteSpace(this.CloseStrategy.CombStrategyCode))
                {
                    result = all;
                }
                else
                {
                    result = all.Where(o => o.CombStrategyID == this.CloseStrategy.CombStrategyCode);
                }
            }
            else
            {
                var temp = all.Where(o => o.ExchangeID == this.ExchCode.ExchangeID);
                if (this.CloseStrategy == null || string.IsNullOrWhiteSpace(this.CloseStrategy.CombStrategyCode))
                {
                    result = temp;
                }
                else
                {
                    result = temp.Where(o => o.CombStrategyID == this.CloseStrategy.CombStrategyCode);
                }
            }

            // A selected position that no longer passes the filters is deselected. A zero-volume
            // position that does pass stays selected, even though the loop below hides it.
            if (result.Contains(this.SelectedPositionComb) == false)
            {
                this.SelectedPositionComb = null;
            }

            // 刷新属性
            this.PositionCombCloseList.Clear();
            foreach (var o in result)
            {
                // 去掉可用量为0的组合持仓，便于操作
                if (o.AvailablePositionVolume.IsZero())
                {
                    continue;
                }
                this.PositionCombCloseList.Add(o);
            }
        }

        /// <summary>
        /// 选定组合变化
        /// </summary>
        public void UpdateWithPositionCombChange(OptPositionCombInfo hold)
        {
            // A null position clears both the option code and its list, so no quote is subscribed
            // from this path.
            if (hold == null)
            {
                this.OptCode = null;
                this.OptCodeList.Clear();
                return;
            }

            this.OptCodeList.Clear();
            // The four strategies BE, BC, BP and BDK offer only the second leg. BBC and BBP offer
            // both legs, first leg first. Any other code leaves the list empty, so OptCode becomes
            // null.
            if (hold.CombStrategyID == ((int)OptionStragyType.BE).ToString() ||
                hold.CombStrategyID == ((int)OptionStragyType.BC).ToString() ||
                hold.CombStrategyID == ((int)OptionStragyType.BP).ToString() ||
                hold.CombStrategyID == ((int)OptionStragyType.BDK).ToString())
            {
                this.OptCodeList.Add(new MtOptCode { Code = hold.InstrumentID2, Name = hold.InstrumentID2Name, ExchangeID = hold.ExchangeID });
            }
            else if (hold.CombStrategyID == ((int)OptionStragyType.BBC).ToString() ||
                hold.CombStrategyID == ((int)OptionStragyType.BBP).ToString())
            {
                this.OptCodeList.Add(new MtOptCode { Code = hold.InstrumentID1, Name = hold.InstrumentID1Name, ExchangeID = hold.ExchangeID });
                this.OptCodeList.Add(new MtOptCode { Code = hold.InstrumentID2, Name = hold.InstrumentID2Name, ExchangeID = hold.ExchangeID });
            }

            // Setting OptCode here only notifies the view. The quote subscription changes only
            // when ComboBoxCodeSelectedCommandFunction calls UpdateWithOptCodeChange.
            this.OptCode = this.OptCodeList.FirstOrDefault();
        }

        /// <summary>
        /// 选定期权代码变化
        /// </summary>
        /// <param name="code"></param>
        public void UpdateWithOptCodeChange(MtOptCode code)
        {
            // innerOptCode remembers the code last handled here. Choosing the same code again does
            // nothing, and the old subscription is cancelled only when the code really changes.
            if (this.innerOptCode == code)
            {
                return;
            }

            // 取消老代码订阅
            if (this.innerOptCode != null)
            {
                // 取消老的行情订阅
                var last = PublicDataService.GetInstance().GetLastHQ(this.innerOptCode.Code, this.innerOptCode.ExchangeID);
                // ReqCancelSubHq is given the cached snapshot of the old code. If no snapshot is
                // cached, no cancel is sent.
                if (last != null)
                {
                    ClientService.GetInstance().ReqCancelSubHq(this.m_QuoteSubscriber, last);
                }
            }

            this.innerOptCode = code;
            if (code == null)
            {
                // EntrustPrice is set from this method, so its setter keeps the current
                // FollowPriceType and sends no check request.
                this.EntrustPrice = 0;
                this.douB1Price = 0;
                this.douS1Price = 0;

                this.StrBuy1Price = "--";
                this.StrSale1Price = "--";
                return;
            }

            // 获取期权合约属性与最新回报，并订阅
            var hq = PublicDataService.GetInstance().GetLastHQ(this.OptCode.Code, this.OptCode.ExchangeID);
            // Steps, subscription and the first price apply only when a cached snapshot exists.
            // The lookup uses the OptCode property, which ComboBoxCodeSelectedCommandFunction
            // passes in as code.
            if (hq != null)
            {
                // PriceStep becomes the tick for the code and AmountStep the shares per hand, both
                // converted from the service's values.
                this.PriceStep = (decimal)PublicDataService.GetInstance().GetStepPrice(hq.Code, hq.ExchangeType);
                this.AmountStep = (decimal)hq.SharesPerHand;
                ClientService.GetInstance().ReqSubHq(this.m_QuoteSubscriber, hq);

                // Setting this flag lets UpdateWithHq, in mode '0', seed EntrustPrice once with
                // the last traded price of the new code.
                this.credit2 = true;

                this.UpdateWithHq(hq);
            }

            // 再次计算组合最大可下单量
            this.ReqCheckAmount();
        }

        /// <summary>
        /// 切换账号以后需要的操作
        /// </summary>
        /// <param name="user"></param>
        private void UpdateWithUserChange(UserBase user)
        {
            // lockTaken starts false and Enter sets it, so finally calls Exit only when the lock
            // was actually acquired.
            bool lockTaken = false;
            try
            {
                this.lockAllPositionList.Enter(ref lockTaken);

                // The list is cleared first, so a null account leaves it empty. The early return
                // still passes through finally and releases the lock.
                this.PositionCombCloseList.Clear();
                if (user == null)
                {
                    return;
                }

                //把旧库的筛选出来
                foreach (var x in this.AllPositionCombCloseList.Where(x => x.AccountID == user.AccountID))
                {
                    // Applies the same three tests as AddOrUpdateResult, on top of the account
                    // match above.
                    if (x.AvailablePositionVolume.IsZero())
                    {
                        continue;
                    }

                    if (this.IsCompliantWithExchanges(x) == false)
                    {
                        continue;
                    }

                    if (this.IsCompliantWithCombStrategy(x) == false)
                    {
                        continue;
                    }

                    this.PositionCombCloseList.Add(x);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, and the list keeps whatever was added
                // before it.
                NLogger.LogSysError(ex, "");
            }
            finally
            {
                if (lockTaken)
                {
                    this.lockAllPositionList.Exit();
                }
            }
        }

        /// <summary>
        /// credit defaults to true, so the toggle command reloads the last traded price when
        /// switching to '0'. The EntrustPrice setter passes false so the price just set is kept.
        /// </summary>
        private void UpdateFollowPriceType(char type, bool credit = true)
        {
            this.FollowPriceType = type;
            if (this.OptCode == null)
            {
                return;
            }

            this.credit2 = credit;

            // The snapshot is looked up with an empty exchange, unlike UpdateWithOptCodeChange,
            // which passes ExchangeID. A null result makes UpdateWithHq do nothing.
            var hq = PublicDataService.GetInstance().GetLastHQ(this.OptCode.Code, "");
            this.UpdateWithHq(hq);
        }

        /// <summary>
        /// The code whose quotes are currently subscribed. It is kept apart from the bound OptCode
        /// so UpdateWithOptCodeChange can cancel the old subscription.
        /// </summary>
        private MtOptCode innerOptCode;

        /// <summary>
        /// A one-shot flag: while set, the next UpdateWithHq in mode '0' copies the last traded
        /// price into EntrustPrice and then clears it.
        /// </summary>
        private bool credit2;

        /// <summary>
        /// Fixed request tag, -10114 from the constructor, used for both order and check-amount
        /// requests.
        /// </summary>
        private int localId;

        public void UpdateWithHq(RspQryHQSnapshot hq)
        {
            if (hq == null)
            {
                return;
            }

            // After copying the last price once, credit2 is cleared, so later quotes leave a
            // manually set price alone.
            if (this.FollowPriceType == '0' && this.credit2)
            {
                this.EntrustPrice = hq.LastPx;
                this.credit2 = false;
            }

            // The price is rounded to the quote's decimal places; for example, SalePx 0.12346 with
            // Digits 4 gives 0.1235. Every quote in these modes overwrites the price. Math.Round
            // throws if Digits is outside 0 to 15.
            if (this.FollowPriceType == '1')
            {
                this.EntrustPrice = Math.Round(hq.SalePx, hq.Digits);
            }
            else if (this.FollowPriceType == '2')
            {
                this.EntrustPrice = Math.Round(hq.BuyPx, hq.Digits);
            }

            // The raw bid and ask are kept as doubles for the buy and sell price commands.
            this.douB1Price = hq.BuyPx;
            this.douS1Price = hq.SalePx;

            // "F" with Digits fixes the number of decimals; for example, Digits 4 turns 0.12 into
            // "0.1200".
            string f = string.Format("F{0}", hq.Digits);
            this.StrBuy1Price = douB1Price.ToString(f);
            this.StrSale1Price = douS1Price.ToString(f);
        }

        /// <summary>
        /// 行情推送
        /// </summary>
        public void OnQuotePushReceived(RspQryHQSnapshot hq, bool bPush)
        {
            // Only forwards to UpdateWithHq, and bPush is not used. Price changes made from here
            // keep the current mode, because the EntrustPrice setter recognises this method's
            // name.
            this.UpdateWithHq(hq);
        }

        /// <summary>
        /// 平仓命令
        /// </summary>
        public void ReqPositionCombCloseSide()
        {
            // The order's CombPositionID comes from the combo box choice, while the code, price
            // and amount come from OptCode, EntrustPrice and EntrustAmount. If OptCode is null,
            // the code and exchange are sent as null.
            if (this.ComboboxSelectedPositionComb == null)
            {
                return;
            }

            // 委托请求
            var req = new ReqEntrustField
            {
                RequestID = this.localId,
                EntrustCode = this.OptCode?.Code,
                ExchangeType = this.OptCode?.ExchangeID,
                EntrustAmount = this.EntrustAmount,
                EntrustBs = '1',
                EntrustKp = '6',
                EntrustPrice = this.EntrustPrice,
                Hedge = '0',
                CombPositionID = this.ComboboxSelectedPositionComb.CombPositionID,
                EntrustProp = PublicMessageDefine.GENERAL_ORDER
            };

            // 委托确认 拼凑数据
            string strOrder = string.Format("{0}{1}{2},{3}{4},{5}{6},{7}{8},{9}{10},{11}{12}", ResourceUtility.LoadString("lblOrderPrompt"), ResourceUtility.LoadString("lblCode"), req.EntrustCode, ResourceUtility.LoadString("lblPrice"), req.EntrustPrice, ResourceUtility.LoadString("lblAmount"), this.EntrustAmount, ResourceUtility.LoadString("lblMatchBS"), EntrustConverter.GetBs(req.EntrustBs), ResourceUtility.LoadString("lblMatchKP"), EntrustConverter.GetKp(req.EntrustKp), ResourceUtility.LoadString("lblMatchHedge"), EntrustConverter.GetHedge(req.Hedge));

            // 如果配置了打开订单提示
            if (ConfigManager.GetInstance().BizConfig.NewOrderPrompt)
            {

                // The confirmation text is built only when NewOrderPrompt is on; strOrder above is
                // logged in every case.
                var busiType = PublicDataService.GetInstance().GetCodeType(req.EntrustCode, req.ExchangeType);

                var bsString = EntrustConverter.GetBs(req.EntrustBs) as string;

                var hgString = EntrustConverter.GetHedge(req.Hedge) as string;
                // message1 lists the code, EntrustBs, EntrustKp, price, amount and hedge values.
                // Each appears as a label, a colon, the value and a comma separator.
                var message1 = ResourceUtility.LoadString("lblCode") + PublicMessageDefine.COLON + req.EntrustCode + PublicMessageDefine.SEPARATOR_COMMA + ResourceUtility.LoadString("lblMatchBS") + PublicMessageDefine.COLON + bsString + PublicMessageDefine.SEPARATOR_COMMA;

                message1 += ResourceUtility.LoadString("lblMatchKP") + PublicMessageDefine.COLON + EntrustConverter.GetKp(req.EntrustKp) + PublicMessageDefine.SEPARATOR_COMMA;

                message1 += ResourceUtility.LoadString("cBidPrice") + PublicMessageDefine.COLON + req.EntrustPrice + PublicMessageDefine.SEPARATOR_COMMA;

                message1 += ResourceUtility.LoadString("lblOrderNumber") + PublicMessageDefine.COLON + req.EntrustAmount + PublicMessageDefine.SEPARATOR_COMMA;

                // 组合平仓不增加委托属性提示信息，共享这个页面的组合建仓和备兑开仓暂不考虑
                message1 += ResourceUtility.LoadString("lblMatchHedge") + PublicMessageDefine.COLON + hgString + PublicMessageDefine.SEPARATOR_COMMA;

                var message2 = string.Empty;
                // Expiry and adjustment notes go into message2 only for codes of the stock-option
                // business type that have a cached snapshot.
                if (busiType == BusiType.BusiSopt)
                {
                    // 虚实值信息
                    var lastHq = PublicDataService.GetInstance().GetLastHQ(req.EntrustCode, req.ExchangeType);
                    if (lastHq != null)
                    {
                        // The trade date is parsed as yyyyMMdd and moved seven days ahead. Written
                        // back as a yyyyMMdd integer, it compares correctly with ExeEndDate and
                        // ExeDate, because that layout orders the same way as the dates.
                        var now = DateTime.ParseExact($"{PBoxContext.TradeDate}", "yyyyMMdd", CultureInfo.CurrentCulture);

                        var option = lastHq;

                        var nowDay = int.Parse(now.AddDays(7).ToString("yyyyMMdd"));
                        // The end-date note takes precedence over the exercise-date note, so at
                        // most one of the two is added.
                        if (option.ExeEndDate <= nowDay)
                        {
                            message2 += ResourceUtility.LoadString("lblCodeDayLastReduce") + option.ExeEndDate + PublicMessageDefine.SEPARATOR_COMMA;
                        }
                        else if (option.ExeDate <= nowDay)
                        {
                            message2 += ResourceUtility.LoadString("lblCodeDayReduce") + option.ExeDate + PublicMessageDefine.SEPARATOR_COMMA;
                        }

                        // 期权 契约调整类型，普通合约 M 为正常状态，其余为契约调整状态
                        if (option.OptionUpdatedStatus != 'M')
                        {
                            message2 += ResourceUtility.LoadString("lblOptionUpdatedStatus") + option.OptionUpdatedStatus.ToString() + PublicMessageDefine.SEPARATOR_COMMA;
                        }

                        // 组合委托控制
                        if (option.TradeStatus != null && option.TradeStatus.Contains(PublicMessageDefine.CONTRACT_CORRECTION_STATUS) && option.TradeStatus.Contains(PublicMessageDefine.CONTRACT_CORRECTION_NORMAL))
                        {
                            // This note is added only when TradeStatus contains both markers
                            // checked above.
                            message2 += ResourceUtility.LoadString("lblTradeStatus") + (option.TradeStatus.Contains(PublicMessageDefine.CONTRACT_CORRECTION_STATUS) ? ResourceUtility.LoadString("lblContractCorrectionYes") : ResourceUtility.LoadString("lblContractCorrectionNo")) + PublicMessageDefine.SEPARATOR_COMMA;
                        }
                    }
                }

                MTOrderConfirmDialog dlgOrderConfirm = new MTOrderConfirmDialog(Application.Current.FindResource("TradConfirmWindow_Title").ToString(), message1, message2);
                // If ShowModal returns false, the order is cancelled and nothing is sent.
                if (dlgOrderConfirm.ShowModal() == false)
                {
                    return;
                }

                // When the user declines to be prompted again, the shared NewOrderPrompt setting
                // is switched off, so later orders skip this dialog.
                if (dlgOrderConfirm.promptAgain == false)
                {
                    // 重置
                    ConfigManager.GetInstance().BizConfig.NewOrderPrompt = false;
                }

            }

            // 日志信息输出
            NLogger.LogBusiBasic(strOrder);

            // 发送委托请求
            var result = ClientService.GetInstance().Entrust(req, this.BindUserBase);
            // After a successful send, positions are queried again after 300 ms on a pool thread.
            // The changed volumes come back through RspQryPositionCombineDetailRecv, which
            // marshals its list updates to the UI thread.
            if (result)
            {
                Task.Factory.StartNew(() =>
                {
                    Thread.Sleep(300);
                    this.GetCombPosition();
                });
            }
        }

        /// <summary>
        /// 申报价格影响可委托量
        /// </summary>
        public void ReqCheckAmount()
        {
            // Needs a grid selection, an option code and a bound account. Otherwise nothing is
            // sent and StrMaxAmount keeps its last text.
            if (SelectedPositionComb == null || OptCode == null || this.BindUserBase == null)
            {
                return;
            }

            // Uses the same EntrustBs, EntrustKp and RequestID as the close order, with the
            // exchange from the selected position and a limit command at the current EntrustPrice.
            var checkAmountReq = new ReqCheckAmountField
            {
                CombPositionID = SelectedPositionComb.CombPositionID,
                EntrustBs = '1',
                EntrustKp = '6',
                EntrustCode = OptCode.Code,
                ExchangeType = SelectedPositionComb.ExchangeID,
                OrderCommand = OrderCommand.Limit,
                RequestID = localId,
                EntrustPrice = EntrustPrice,
            };

            ClientService.GetInstance().ReqCheckAmount(checkAmountReq, this.BindUserBase);
        }

        /// <summary>
        /// 组合委托计算最大可委托量 回报
        /// </summary>
        public void RecvCheckAmountNotice(RspCheckAmount obj)
        {
            // Any error resets the text to "--", whichever position the request was for.
            if (obj.ErrorNo != 0)
            {
                NLogger.LogSysError(string.Format("[组合平仓页面-最大可平仓量]计算发生异常，内容:{0},{1}", obj.ErrorNo, obj.ErrorInfo));
                this.StrMaxAmount = "--";
            }
            else
            {
                // A successful reply is shown only if it matches the current grid selection, so an
                // answer for an earlier selection is dropped. For example, MaxEntrustAmount 5
                // shows "(5)".
                if (this.SelectedPositionComb?.CombPositionID == obj.CombPositionID)
                {
                    this.StrMaxAmount = string.Format("({0})", obj.MaxEntrustAmount);
                }
            }
        }

        /// <summary>
        /// 下单回报
        /// </summary>
        public void RspEntrustRecv(RspEntrust rsp)
        {
            if (rsp == null)
            {
                return;
            }

            // Only replies carrying this page's localId are handled here; other order replies are
            // ignored.
            if (rsp.RequestID == this.localId)
            {
                if (rsp.ErrorNo == 0)
                {
                    NLogger.LogBusiInfo("报单成功:" + rsp.EntrustCode + ", 合同序号:" + rsp.EntrustNo);
                }
                else
                {
                    // A failed order plays the failure sound and is logged; no property of this
                    // view model changes.
                    SoundUtility.GetInstance().PlayEntrustFailed();
                    NLogger.LogBusiError("报单失败:" + rsp.EntrustCode + ", 错误信息:" + rsp.ErrorInfo);
                }
            }
        }
        #endregion

        /// <summary>
        /// 切换申报价格类型
        /// </summary>
        private void FollowPriceTypeCommandFuncton()
        {
            // Toggles only between '0' and '1'; in mode '2' the command does nothing. With credit
            // left true, switching to '0' loads the last price from the cached snapshot.
            if (this.FollowPriceType == '0')
            {
                this.UpdateFollowPriceType('1');
            }
            else if (this.FollowPriceType == '1')
            {
                this.UpdateFollowPriceType('0');
            }
        }

        private void ComboBoxPositionComboChangeCmdFunction(OptPositionCombInfo o)
        {
            // Compares the two current selections rather than the argument. The grid selection
            // takes o only when they differ, and the code list is then rebuilt from the combo box
            // choice.
            if (this.ComboboxSelectedPositionComb != this.SelectedPositionComb)
            {
                this.SelectedPositionComb = o;
            }

            this.UpdateWithPositionCombChange(this.ComboboxSelectedPositionComb);
        }

        private void ComboBoxCodeSelectedCommandFunction()
        {
            this.UpdateWithOptCodeChange(this.OptCode);
        }

        private void GridPositionComboChangeCmdFunction(OptPositionCombInfo o)
        {
            // A null row is ignored; otherwise the argument itself is not used beyond this check.
            if (o == null)
            {
                return;
            }

            // Copies the grid selection into the combo box. Setting that property only notifies
            // the view; the code list is rebuilt when the combo box command runs.
            if (this.ComboboxSelectedPositionComb != this.SelectedPositionComb)
            {
                this.ComboboxSelectedPositionComb = this.SelectedPositionComb;
            }
        }

        private void RefreshCommandFunction(object o)
        {
            // Re-queries positions; replies update or add entries by CombPositionID rather than
            // rebuilding the lists.
            this.GetCombPosition();
        }

        // 申报出价格卖价
        private void SalePriceCommandFunction()
        {
            // Switching out of mode '1' here means the EntrustPrice setter sees mode '0' and sends
            // no new check. From mode '2', the setter itself switches to '0' and requests the
            // maximum.
            if (this.FollowPriceType == '1')
            {
                this.FollowPriceType = '0';
            }

            // douS1Price stays 0 until a quote arrives, so before that the price becomes 0.
            this.EntrustPrice = this.douS1Price;
        }

        // 申报出价格买价
        private void BuyPriceCommandFunction()
        {
            // Works like the sell-price command, but uses the stored bid.
            if (this.FollowPriceType == '1')
            {
                this.FollowPriceType = '0';
            }

            this.EntrustPrice = this.douB1Price;
        }

    }
}
