/*
 * Backs a quote-list screen. It builds a left-hand exchange menu from PublicDataService.Market and
 * keeps a snapshot collection and a type list for each exchange. When the exchange changes, it
 * refills AllCode, reusing the existing DisplayHqCode rows. Quote subscriptions follow the grid's
 * row lifecycle: loading rows queue a subscribe, unloading rows queue a cancel, and every request
 * goes through actionQueue rather than straight to ClientService. Double-clicks and selection
 * changes build EntrustHq messages for the event aggregator and may point a K-line plugin at the
 * chosen code. The menu is built once in the constructor and rebuilt whenever CodeInfoInitNotify
 * reports that code loading has passed its check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Controls;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using System.Collections.ObjectModel;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Business.Core.Services;
using System.ComponentModel;
using Prironor.Common.Extend;
using System.Windows;
using Prironor.DataModel.Combine;
using Prironor.Plugin.HQ.Model;
using Prironor.DataModel.Common;
using Prironor.Plugin.HQ.View;
using Prironor.DataModel.Hq;
using Prironor.Common.Utilities;
using Prironor.Common.Config;
using Prironor.Plugin.KLines;
using Prironor.CustomControls;
using System.Windows.Controls.Primitives;
using HSUCF.WPF.Core.Dock.Layout;
using Prironor.Log;

namespace Prironor.Plugin.HQ.ViewModel
{
    /// <summary>
    /// Raises PropertyChanged for Code, AllCode, UserPageList, ExchangeOprs and HqTypeInfos. The
    /// HqViewSource and QuoteSubscriber setters do not notify, so bindings will not see later
    /// changes to them.
    /// </summary>
    public class MtHQVM : INotifyPropertyChanged, IQuoteSubscriber
    {
        /// <summary>
        /// Order matters here. ExchangeOprs, the queue and both dictionaries must exist before
        /// InitExchangeMenu runs, because it compares menu counts, fills the dictionaries and calls
        /// ChangeExchange, which enqueues work.
        /// </summary>
        public MtHQVM()
        {
            ExchangeOprs = new ObservableCollection<HqExchangeOpr>();

            subscribedCodes = new Dictionary<string, RspQryHQSnapshot>();

            actionQueue = new HQSingleThreadQueue();

            HQPropertyInfo.IniHQPropertyInfo();
            //订阅报价
            QuoteSubscriber = new QuoteSubscriber()
            {
                Subscriber = this.ToString()
            };

            marketCodes = new Dictionary<string, ObservableCollection<RspQryHQSnapshot>>();
            marketTypes = new Dictionary<string, List<HqTypeInfo>>();
            InitExchangeMenu();

            //用户自选合约初始化
            LoadUserPageList();
            // Removing before adding keeps OnCodeInfoInit registered no more than once for this
            // instance.
            ClientService.GetInstance().CodeInfoInitNotify -= OnCodeInfoInit;
            ClientService.GetInstance().CodeInfoInitNotify += new Action<CodeInfoInit>(OnCodeInfoInit);
        }

        /// <summary>
        /// Rebuilds the menu only when Market holds more keys than the menu has entries. For
        /// example, 5 keys against 5 entries returns at once, while 7 keys against 5 entries clears
        /// and rebuilds. The count includes any empty key, even though the loop below skips it.
        /// </summary>
        private void InitExchangeMenu()
        {
            //初始化左侧交易所和市场列表
            var list = PublicDataService.GetInstance().Market.Keys.ToList();
            if (list.Count <= ExchangeOprs.Count)
            {
                NLogger.LogSysInfo("获取到交易所数量[" + list.Count + "]小于等于当前已有数量[" + ExchangeOprs.Count + "]，直接返回", "");
                return;
            }
            else
            {
                NLogger.LogSysInfo("获取到交易所数量[" + list.Count + "]大于当前已有数量[" + ExchangeOprs.Count + "]，重新生成菜单", "");
                ExchangeOprs.Clear();
            }
            var opr = new List<HqExchangeOpr>();

            foreach (var item in list)
            {
                // An empty exchange key gets no menu entry, no codes and no types.
                if (item == "")
                {
                    continue;
                }
                if (PublicDataService.GetInstance().Market.ContainsKey(item))
                {
                    // Stores the exchange's snapshot collection by reference, so marketCodes sees
                    // later changes made to that same collection.
                    if (PublicDataService.GetInstance().Market.TryGetValue(item, out var value))
                    {
                        marketCodes[item] = value;
                    }

                    // For ordinary exchanges, the type list is the distinct HqTypeCode values in
                    // order of first appearance (GroupBy keeps that order), each resolved against
                    // the exchange name.
                    if (item != "CFFEX")
                    {
                        var currMarketTypes = new List<HqTypeInfo>();

                        foreach (var type in value.GroupBy(p => p.HqTypeCode).Select(q => q.Key).ToList().ToList())
                        {                            
                            currMarketTypes.Add(item.GetHqTypesInfo(type));
                        }

                        this.marketTypes[item] = currMarketTypes;

                    }
                    else
                    {
                        var currMarketTypes = new List<HqTypeInfo>();
                        // For CFFEX, grouping is by each snapshot's ExchangeType instead, and each
                        // group key is resolved with an empty type code.
                        foreach (var type in value.GroupBy(p => p.ExchangeType).Select(q => q.Key).ToList().ToList())
                        {
                            currMarketTypes.Add(type.GetHqTypesInfo(""));
                        }
                        this.marketTypes[item] = currMarketTypes;
                    }
                }

                var exchangeAbbrName = item.GetExchangeTypeAbbrName();
                var sortIndex = item.GetExchangeTypeSortIndex();
                // Each entry gets its own command instance, because the ChgExchangeCmd getter
                // creates a new RelayCommand on every read.
                opr.Add(new HqExchangeOpr()
                {
                    Exchange = item,
                    SortIndex = sortIndex,
                    ExchangeName = exchangeAbbrName,
                    ExchangeCmd = this.ChgExchangeCmd
                });
            }

            // OrderBy is stable, so exchanges with equal SortIndex keep the order of Market's
            // keys.
            foreach (var item in opr.OrderBy(p => p.SortIndex).ToList())
            {
                ExchangeOprs.Add(item);
            }
            var first = ExchangeOprs.FirstOrDefault();
            // After a rebuild, if the first entry is already the current exchange, ChangeExchange
            // returns at once and leaves AllCode and HqTypeInfos as they were.
            if (first != null)
            {
                first.IsChecked = true;   //默认选中
                this.ChangeExchange(first);
            }

        }
        #region 报价变量

        /// <summary>
        /// The snapshot last picked in the grid. OnSelectionChanged sets it and compares against it
        /// to skip a repeated selection of the same code on a non-price column.
        /// </summary>
        public RspQryHQSnapshot Code
        {
            get => code;
            set
            {
                code = value;
                OnPropertyChanged(nameof(Code));
            }
        }

        //报价数据
        private Dictionary<string, ObservableCollection<RspQryHQSnapshot>> marketCodes;

        /// <summary>
        /// Type lists by exchange key. ChangeExchange uses these, and falls back to
        /// exchange.GetHqTypes() when a key is missing.
        /// </summary>
        private Dictionary<string, List<HqTypeInfo>> marketTypes;

        private QuoteSubscriber quoteSubscriber;

        private static PluginBase pluginBase;


        private RspQryHQSnapshot code;
        /// <summary>
        /// 当前交易所
        /// </summary>
        public string exchange = string.Empty;

        private ICollectionView hqViewSource;

        //行情显示的图表视图
        public ICollectionView HqViewSource
        {
            get => this.hqViewSource;
            private set => this.hqViewSource = value;
        }

        /// <summary>
        /// The rows shown in the grid. ChangeExchange overwrites row objects by position instead of
        /// replacing the collection, so grid containers can be kept.
        /// </summary>
        private ObservableCollection<DisplayHqCode> allCode = new ObservableCollection<DisplayHqCode>();

        public ObservableCollection<DisplayHqCode> AllCode
        {
            get { return allCode; }
            set
            {
                allCode = value;
                OnPropertyChanged(nameof(AllCode));
            }
        }

        private ObservableCollection<UserCombPageModel> userPageList;

        public ObservableCollection<UserCombPageModel> UserPageList
        {
            get { return userPageList; }
            set
            {
                userPageList = value;
                OnPropertyChanged(nameof(UserPageList));
            }
        }


        private ObservableCollection<HqExchangeOpr> exchangeOprs;

        /// <summary>
        /// 行情列表的 交易所图标
        /// </summary>
        public ObservableCollection<HqExchangeOpr> ExchangeOprs
        {
            get { return exchangeOprs; }
            set
            {
                exchangeOprs = value;
                OnPropertyChanged(nameof(ExchangeOprs));
            }
        }

        private List<HqTypeInfo> hqTypeInfos;
        /// <summary>
        /// 交易所商品类型列表
        /// </summary>
        public List<HqTypeInfo> HqTypeInfos
        {
            get { return hqTypeInfos; }
            set
            {
                hqTypeInfos = value;
                OnPropertyChanged(nameof(HqTypeInfos));
            }
        }

        private SelfHQSettingsView selfHqSettingsView;

        private List<HqExchangeOpr> exchangeOprList;

        public ICommand ChgExchangeCmd
        {
            get
            {
                return new RelayCommand<object>(OnChgExchange);
            }
        }

        /// <summary>
        /// Switches the grid to another exchange. It cancels the old exchange's subscriptions,
        /// reuses existing rows in place, appends or trims rows to match the new count, and then
        /// swaps the type list.
        /// </summary>
        private void ChangeExchange(HqExchangeOpr param)
        {
            if (param == null)
            {
                return;
            }

            // Reselecting the current exchange does nothing, not even re-checking the menu entry.
            if (param.Exchange == exchange)
            {
                return;   // 如果是一样的 就直接返回得了 
            }
            param.IsChecked = true;

            // This is queued before exchange is reassigned, so the old exchange name is what gets
            // captured. On the very first call that name is the empty string.
            actionQueue.AddActionParam(new DoActionParam() { obj = exchange, fun = new Action<object>(CancelSubscribeExchange) });

            exchange = param.Exchange;

            if (marketCodes.ContainsKey(exchange))
            {
                // Removes leading rows that have no loaded grid row, stopping at the first loaded
                // or null row. For example, rows [unloaded, unloaded, loaded, …] lose the first
                // two, and the loaded row moves to index 0.
                while (AllCode.Count > 0)
                {
                    var code = AllCode.First();
                    if (code == null || code.IsLoaded)
                    {
                        break;
                    }

                    code.RemoveSubscribe();
                    AllCode.Remove(code);
                }
                var allCodes = marketCodes[exchange];
                if (allCodes != null)
                {
                    // Position i of the new exchange's list goes into AllCode[i]. Existing rows
                    // are reused and missing rows are appended.
                    for (int i = 0; i < allCodes.Count; i++)
                    {

                        var item = allCodes[i];
                        if (AllCode.Count <= i)
                        {
                            AllCode.Add(new DisplayHqCode(item));
                        }
                        else
                        {
                            var oldCode = AllCode[i];
                            // Only rows flagged IsLoaded by DataGridRowRequestSubHq get their
                            // subscription switched here. Unloaded rows just take the new snapshot
                            // and subscribe when their grid row loads.
                            if (oldCode.IsLoaded)
                            {
                                oldCode.RemoveSubscribe();
                                var old = oldCode.GetHQSnapshot();
                                if (old != null)
                                {
                                    // The cancel for the old snapshot is queued ahead of the
                                    // subscribe for the new one, so the queue sees them in that
                                    // order.
                                    actionQueue.AddActionParam(new DoActionParam() { obj = old, fun = new Action<object>(CancelSubscribeCode) });
                                }

                                if (item != null)
                                {
                                    actionQueue.AddActionParam(new DoActionParam() { obj = item, fun = new Action<object>(SubscribeCode) });
                                }

                            }

                            AllCode[i].ChangeCode(item);
                        }
                    }
                    // Trims surplus rows from the end. For example, 120 rows against an 80-code
                    // exchange removes 40.
                    var nCnt = AllCode.Count - allCodes.Count;
                    while (nCnt > 0)
                    {
                        var code = AllCode.Last();
                        if (code != null)
                        {
                            code.RemoveSubscribe();
                            AllCode.Remove(code);
                            nCnt--;
                        }
                    }
                }

            }
            else
            {
                NLogger.LogSysInfo(param.Exchange + "没有这个交易所的报价数据", "");
            }

            if (marketTypes.ContainsKey(exchange))
            {
                HqTypeInfos = marketTypes[exchange];
            }
            else
            {
                HqTypeInfos = exchange.GetHqTypes();
            }


        }

        /// <summary>
        /// 添加报价合约到自选命令
        /// </summary>
        public ICommand AddSelfHQCommand
        {
            get
            {
                return new RelayCommand<ExCommandParameter>(AddSelfHq);
            }
        }

        /// <summary>
        /// Replaces the saved watch list with the current contents of marketCodes["自选"], in that
        /// order. The indexer needs the "自选" key to exist. This runs through HQUnLoadedCommand.
        /// </summary>
        private void SaveSelfHq()
        {
            SelfHqConfig selfHqConfig = ConfigManager.GetInstance().SelfHqConfig;
            selfHqConfig.SelfHqList.Clear();
            foreach (var item in marketCodes["自选"])
            {
                selfHqConfig.SelfHqList.Add(new SelfHqInfo
                {
                    Code = item.Code,
                    ExchangeType = item.ExchangeType
                });
            }
            ConfigManager.GetInstance().Save<SelfHqConfig>();
        }

        /// <summary>
        /// Adds a grid code to the user page whose menu item raised the event. It needs a
        /// RoutedEventArgs whose OriginalSource is a MenuItem with a UserCombPageModel DataContext,
        /// and a DisplayHqCode parameter; anything else returns silently, and exceptions are
        /// swallowed.
        /// </summary>
        private void AddSelfHq(ExCommandParameter param)
        {
            try
            {
                if (param.EventArgs is RoutedEventArgs routedEventArgs)
                {
                    if (!(routedEventArgs.OriginalSource is MenuItem menuItem))
                    {
                        return;
                    }
                    if (!(menuItem.DataContext is UserCombPageModel page))
                    {
                        return;
                    }
                    if (param.Parameter is DisplayHqCode code)
                    {
                        foreach (var item in page.UserCustomHqInfos)
                        {
                            // A duplicate is matched on both Code and ExchangeType, so the same
                            // code on another exchange is still accepted.
                            if (item.Code == code.Code && item.ExchangeType == code.ExchangeType)
                            {
                                HsMessageBox.Show(string.Format(ResourceUtility.LoadString("Hq_SelfH_Select"), code.Code), ResourceUtility.LoadString("MyHQMsg"));
                                return;
                            }
                        }
                        // DisplayIndex is the count before the add, so the new item goes at the
                        // end. With 3 items, the new one gets index 3.
                        var selfHqInfo = new SelfHqInfo
                        {
                            Code = code.Code,
                            DisplayIndex = page.UserCustomHqInfos.Count,
                            ExchangeType = code.ExchangeType,
                            LocalID = -1
                        };
                        // The local page list is updated before ClientService.AddSelfHQ is called
                        // and is not rolled back when that call returns false.
                        page.UserCustomHqInfos.Add(selfHqInfo);
                        if (!ClientService.GetInstance().AddSelfHQ(selfHqInfo, page.PageID))
                        {
                            HsMessageBox.Show("Hq_AddSelfHSuc");
                        }
                    }
                }
            }
            catch 
            {

            }

        }

        private void LoadUserPageList()
        {
            // Replaces the whole collection, raising UserPageList change, instead of merging into
            // the existing one.
            UserPageList = ClientService.GetInstance().GetSelfHQPageList();
        }

        public ICommand LoadingRowCommand
        {
            get
            {
                return new RelayCommand<object>(OnLoadingRow);
            }
        }

        public ICommand UnLoadingRowCommand
        {
            get
            {
                return new RelayCommand<object>(OnUnLoadingRow);
            }
        }


        private void OnCodeInfoInit(CodeInfoInit param)
        {
            // If the check fails, nothing is refreshed and the next notification gets another
            // chance.
            if (param.CodeInfoInitCheck())
            {
                NLogger.LogSysInfo("合约加载完成，开始刷新交易所", "");
                // BeginInvoke runs the rebuild on the application dispatcher's thread, where the
                // bound ExchangeOprs and AllCode collections are changed.
                Application.Current.Dispatcher.BeginInvoke(new Action(RefreshExchanges));
            }
            else
            {
                NLogger.LogSysInfo("合约数量尚未达到要求，放弃本次交易所刷新", "");
                return;
            }
            
        }

        public ICommand HQUnLoadedCommand
        {
            get
            {
                return new RelayCommand(SaveSelfHq);
            }
        }
        
        private void OnLoadingRow(object param)
        {
            // Event args that are not DataGridRowEventArgs give null and are ignored.
            var row = ((param as ExCommandParameter).EventArgs as DataGridRowEventArgs);
            if (row != null)
            {
                DataGridRowRequestSubHq(row.Row);
            }
        }

        private void OnUnLoadingRow(object param)
        {
            var row = ((param as ExCommandParameter).EventArgs as DataGridRowEventArgs);
            if (row != null)
            {
                DataGridRowRequestUnSubHq(row.Row);
            }
        }
        /// <summary>
        /// 请求订阅
        /// </summary>
        /// <param name="row"></param>
        public void DataGridRowRequestSubHq(DataGridRow row)
        {
            if (row == null)
            {
                return;
            }
            var model = row.DataContext as DisplayHqCode;
            if (model == null)
            {
                return;
            }
            // IsLoaded is set before the snapshot null check, so ChangeExchange treats this row as
            // visible even when it has no snapshot yet.
            model.IsLoaded = true;
            var code = model.GetHQSnapshot();
            if (code == null)
            {
                return;
            }

            actionQueue.AddActionParam(new DoActionParam() { obj = code, fun = new Action<object>(SubscribeCode) });

        }

        /// <summary>
        /// 请求取消订阅
        /// </summary>
        /// <param name="row"></param>
        public void DataGridRowRequestUnSubHq(DataGridRow row)
        {
            if (row == null)
            {
                return;
            }
            var model = row.DataContext as DisplayHqCode;
            if (model == null)
            {
                return;
            }
            // IsLoaded is cleared first, so a later exchange switch overwrites this row without
            // resubscribing it.
            model.IsLoaded = false;
            var code = model.GetHQSnapshot();
            if (code == null)
            {
                return;
            }
            // SubType is set on the shared snapshot object, which is the same object later passed
            // to ReqCancelSubHq.
            code.SubType = 2;


            actionQueue.AddActionParam(new DoActionParam() { obj = code, fun = new Action<object>(CancelSubscribeCode) });
        }

        /// <summary>
        /// Runs from actionQueue. It subscribes the code, and when UnderlyingCode is not blank it
        /// also subscribes the underlying code by name, with an empty second argument.
        /// </summary>
        private void SubscribeCode(object param)
        {
            var code = param as RspQryHQSnapshot;
            ClientService.GetInstance().ReqSubHq(QuoteSubscriber, code);
            if (!string.IsNullOrWhiteSpace(code.UnderlyingCode))
            {
                ClientService.GetInstance().ReqSubHq(QuoteSubscriber, code.UnderlyingCode, "");
            }

        }

        private void CancelSubscribeCode(object param)
        {
            var code = param as RspQryHQSnapshot;
            ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, code);
        }

        /// <summary>
        /// Cancels every entry in subscribedCodes whose ExchangeType equals the given name, as one
        /// batch request. It then removes those entries by Code, since the dictionary is keyed by
        /// Code.
        /// </summary>
        private void CancelSubscribeExchange(object param)
        {
            var exchange = param as string;
            var list = this.subscribedCodes.Values.Where(p => p.ExchangeType == exchange).ToList();
            if (list.Count() > 0)
            {
                ClientService.GetInstance().ReqCancelSubHqList(QuoteSubscriber, list);
            }

            foreach (var item in list)
            {
                this.subscribedCodes.Remove(item.Code);
            }

        }


        #region 报价变量

        /// <summary>
        /// 订阅数据客户端信息
        /// </summary>
        public QuoteSubscriber QuoteSubscriber
        {
            get => quoteSubscriber;
            set => quoteSubscriber = value;
        }

        /// <summary>
        /// Subscribed snapshots keyed by Code, and read by CancelSubscribeExchange when an exchange
        /// is left.
        /// </summary>
        private Dictionary<string, RspQryHQSnapshot> subscribedCodes;

        /// <summary>
        /// Every subscribe and cancel request in this class is wrapped as a DoActionParam and
        /// handed to this queue instead of being sent directly.
        /// </summary>
        private HQSingleThreadQueue actionQueue;

        public ICommand MouseDoubleClickCommand
        {
            get
            {
                return new RelayCommand<object>(OnMouseDoubleClick);
            }
        }

        /// <summary>
        /// A double-click on one of the four price columns sends an order message. A double-click
        /// on any other column asks Repository to show the code's K-line.
        /// </summary>
        private void OnMouseDoubleClick(object param)
        {
            var p = param as ExCommandParameter;
            if (p == null)
            {
                return;
            }
            RoutedEventArgs routedEventArgs = (RoutedEventArgs)p.EventArgs;
            DataGridRow dataGridRow = null;
            if (routedEventArgs != null)
            {
                dataGridRow = DataGridPlus.GetDataGridRowByRoutedEventArgs(routedEventArgs);
            }
            if (dataGridRow == null)
            {
                return;
            }
            var grid = p.Sender as HsDataGrid;

            DisplayHqCode c = dataGridRow.DataContext as DisplayHqCode;
            if (c == null)
            {
                return;
            }
            var curr = c.GetHQSnapshot();
            if (curr == null)
            {
                return;
            }
            if (curr == null || string.IsNullOrEmpty(curr.ExchangeType) || string.IsNullOrEmpty(curr.Code))
            {
                return;   
            }
            var column = grid.CurrentCell;
            if (column.Column == null)
            {
                return;
            }
            var name = (string)column.Column?.Header;
            var text = column.Column.Header.ToString();
            var entrust = new EntrustHq();

            // Columns are matched by localized header text, so a header renamed in resources no
            // longer triggers an order. These two column pairs use the live sale or buy price and
            // mark the message GridQuote.
            if (name == ResourceUtility.LoadString("SAWJ") || name == ResourceUtility.LoadString("Hq_Col_SealSellNum"))
            {
                entrust.TradeDirection = '1';
                entrust.EntrustPx = curr.SalePx;
                entrust.Type = EntrustHqType.GridQuote;
            }
            else if (name == ResourceUtility.LoadString("HZWJ") || name == ResourceUtility.LoadString("Hq_Col_SealBuyNum"))
            {
                entrust.TradeDirection = '2';
                entrust.EntrustPx = curr.BuyPx;
                entrust.Type = EntrustHqType.GridQuote;
            }
            else if (name == ResourceUtility.LoadString("Hq_Col_LimitedUpPrice"))
            {
                // The limit columns use the limit prices and mark the message DataLimit instead of
                // GridQuote.
                entrust.TradeDirection = '1';
                entrust.EntrustPx = curr.UpPx; // 涨停
                entrust.Type = EntrustHqType.DataLimit;
            }
            else if (name == ResourceUtility.LoadString("Hq_Col_LimitedDownPrice"))
            {
                entrust.TradeDirection = '2';
                entrust.EntrustPx = curr.DownPx;// 跌停
                entrust.Type = EntrustHqType.DataLimit;
            }


            // This is reached with '1' or '2' when one of the four header branches matched. The
            // order panel is requested before the EntrustHq is published.
            if (entrust.TradeDirection == '1' || entrust.TradeDirection == '2')
            {
                entrust.ExchangeType = curr.ExchangeType;
                entrust.LastPx = curr.LastPx;
                entrust.Code = curr.Code;
                entrust.SalePx = curr.SalePx;
                entrust.BuyPx = curr.BuyPx;
                // The amount here is always MinLimitedAmount. OnSelectionChanged, by contrast,
                // uses 100 for BusiFutu codes.
                entrust.EntrustAmount = curr.MinLimitedAmount;

                ShowOrderPanel();

                UcfContext.EventAggregator.Publish<EntrustHq>(entrust);
                return;
            }

            // ProductType '3' maps to "CFFEX", and Repository returns at once for that name, so no
            // K-line is opened for such codes.
            Repository(curr.Code, curr.ProductType == '3' ? "CFFEX" : curr.ExchangeType, true);



        }

        public ICommand SelectionChangedCommand
        {
            get
            {
                return new RelayCommand<object>(OnSelectionChanged);

            }
        }

        // 下方改变成当前的查询值
        private void OnSelectionChanged(object param)
        {
            // Fills the order entry from the selected row. The two price-column pairs set a
            // direction and price; any other column publishes only the code and quotes.
            var p = param as ExCommandParameter;
            if (p == null)
            {
                return;
            }
            if (!(p.Sender is HsDataGrid grid) || grid.CurrentItem == null)
            {
                return;
            }
            if (!(grid.CurrentItem is DisplayHqCode c))
            {
                return;
            }
            var entrust = new EntrustHq();

            var header = (string) grid.CurrentColumn?.Header;
            if (header == ResourceUtility.LoadString("SAWJ") || header == ResourceUtility.LoadString("Hq_Col_SealSellNum"))
            {
                entrust.TradeDirection = '1';
                entrust.EntrustPx = c.SalePx;
            }
            else if (header == ResourceUtility.LoadString("HZWJ") || header == ResourceUtility.LoadString("Hq_Col_SealBuyNum"))
            {
                entrust.TradeDirection = '2';
                entrust.EntrustPx = c.BuyPx;
            }
            else if (Code != null && Code.Code.Equals(c.Code) && Code.ExchangeType.Equals(c.ExchangeType))
            {
                return;
            }

            

            // Setting Code raises change notification, and later selections compare against this
            // value.
            Code = c.GetHQSnapshot();
            if (Code == null || string.IsNullOrEmpty(Code.ExchangeType) || string.IsNullOrEmpty(Code.Code))
            {
                return;
            }

            entrust.Type = EntrustHqType.DblClickQuote;
            entrust.ExchangeType = Code.ExchangeType;
            entrust.LastPx = Code.LastPx;
            entrust.Code = Code.Code;
            entrust.SalePx = Code.SalePx;
            entrust.BuyPx = Code.BuyPx;
            // BusiFutu codes get a fixed amount of 100; every other code uses its
            // MinLimitedAmount.
            if (PublicDataService.GetInstance().GetCodeType(entrust.Code, entrust.ExchangeType) == BusiType.BusiFutu)
            {
                entrust.EntrustAmount = 100;

            }
            else
            {
                entrust.EntrustAmount = Code.MinLimitedAmount;
            }

            UcfContext.EventAggregator.Publish<EntrustHq>(entrust);

            // Passes false, so a selection only retargets a K-line plugin that is already open and
            // floating; it never opens or activates one.
            Repository(entrust.Code, Code.ProductType == '3' ? "CFFEX" : Code.ExchangeType, false);

        }

        /// <summary>
        /// Points the trade plugin's K-line at a code. It returns at once for "CFFEX", an empty
        /// exchange or an overseas exchange. The plugin is looked up among opened plugins by
        /// PluginManager.TradePluginID.
        /// </summary>
        private void Repository(string code, string ExchangeType, bool IsOpenKLine = true)
        {
            if (ExchangeType == "CFFEX" || ExchangeType == "" || ExchangeType.IsOverseasExchange())
            {
                return;
            }
            PluginBase pluginBase = null;
            pluginBase = UcfContext.PluginOper.GetOpenedPlugins().FirstOrDefault(p => p.PluginID == PluginManager.TradePluginID);
            // With IsOpenKLine true, the plugin is opened docked if absent, or activated if its
            // anchorable is not selected, and then given the code.
            if (IsOpenKLine)
            {
                if (pluginBase == null)
                {
                    object[] Parameter = null;
                    var pluginOpenParam = new PluginOpenParam(PluginManager.TradePluginPath, PluginManager.TradePluginName, PluginManager.TradePluginID, Parameter);
                    pluginOpenParam.IsFloat = Convert.ToBoolean(false);
                    pluginBase = UcfContext.PluginOper.OpenPlugin(pluginOpenParam);
                }
                else if (pluginBase.LayoutContent is LayoutAnchorable)
                {
                    var item = pluginBase.LayoutContent as LayoutAnchorable;
                    if (item != null && !item.IsSelected)
                    {
                        pluginBase.Activate();
                    }
                }

                if (pluginBase != null)
                {
                    if (pluginBase is KLineFromQUABERIX plugin)
                    {
                        // The code is upper-cased and the exchange converted by SelfTypeToH5
                        // before being passed to a KLineFromQUABERIX plugin. Other plugin types
                        // are left as they are.
                        plugin.SetCodeKey(new QUABERIX.Common.Models.QuoteCode(code.ToUpper(), ExchangeType.SelfTypeToH5()));
                    }
                }
            }
            else
            {
                // With IsOpenKLine false, only an already open and floating plugin is updated.
                if (pluginBase != null && pluginBase.IsFloat)
                {
                    var pluginBase2 = pluginBase as KLineFromQUABERIX;
                    if (pluginBase2 != null)
                    {
                        pluginBase2.SetCodeKey(new QUABERIX.Common.Models.QuoteCode(code.ToUpper(), ExchangeType.SelfTypeToH5()));
                    }
                }
            }
        }


        private void ShowOrderPanel()
        {
            // Publishes OpenPlugined(600) only when the custom layout asks for the order panel.
            if (ConfigManager.GetInstance().CustomLayout.IsNeedShowOrder)
            {
                var message = new OpenPlugined(600);
                UcfContext.EventAggregator.Publish(message);
            }
        }
        #endregion

        public ICommand ISelfQuotaMoveDown
        {
            get
            {
                return new RelayCommand<object>(MoveDown);

            }
        }

        public ICommand ISelfQuotaMoveUp
        {
            get
            {
                return new RelayCommand<object>(MoveUp);

            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged on the calling thread.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// A parameter that is not an HqExchangeOpr becomes null, and ChangeExchange then returns.
        /// </summary>
        private void OnChgExchange(object param)
        {
            var item = param as HqExchangeOpr;
            ChangeExchange(item);
        }

        /// <summary>
        /// Called through the dispatcher from OnCodeInfoInit. It rebuilds the menu if more
        /// exchanges have appeared, then reloads the user pages.
        /// </summary>
        private void RefreshExchanges()
        {
            InitExchangeMenu();
            LoadUserPageList();
        }

        /// <summary>
        /// Moves the selected row down one place in AllCode, but only while the "自选" exchange is
        /// shown.
        /// </summary>
        private void MoveDown(object param)
        {
            //只有自选页面才可以进行上下移动
            if (this.exchange != "自选")
            {
                return;
            }

            var dataGrid = param as HsDataGrid;
            if (dataGrid == null)
            {
                return;
            }

            //找到选择项
            var model = dataGrid.SelectedItem as DisplayHqCode;
            if (model == null)
            {
                return;
            }

            int index = dataGrid.SelectedIndex;   //找到选择项的所以
            // The last row stays in place. With 5 rows, index 4 is not moved.
            if (index < this.AllCode.Count - 1)
            {
                this.AllCode.Move(index, index + 1);
            }
            // Reselects the moved item, and UpdateLayout gives it a generated container so its
            // first cell can take focus.
            dataGrid.SelectedItem = model;

            dataGrid.UpdateLayout();
            var row = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromItem(model);
            if (row != null)
            {
                DataGridCell Cell = (DataGridCell)row.GetVisualChild<DataGridCellsPresenter>().ItemContainerGenerator.ContainerFromIndex(0);
                if (Cell != null)
                {
                    Cell.Focus();
                }
            }
        }

        /// <summary>
        /// Moves the selected row up one place in AllCode, but only while the "自选" exchange is
        /// shown.
        /// </summary>
        private void MoveUp(object param)
        {
            //只有自选页面才可以进行上下移动
            if (this.exchange != "自选")
            {
                return;
            }

            var dataGrid = param as HsDataGrid;
            if (dataGrid == null)
            {
                return;
            }

            //找到选择项
            var model = dataGrid.SelectedItem as DisplayHqCode;
            if (model == null)
            {
                return;
            }

            int index = dataGrid.SelectedIndex;   //找到选择项的所以
            // The first row stays in place, because index 0 has nothing above it.
            if (index > 0)
            {
                this.AllCode.Move(index, index - 1);
            }
            // Same reselect-and-focus steps as MoveDown, so keyboard focus follows the moved row.
            dataGrid.SelectedItem = model;

            dataGrid.UpdateLayout();
            var row = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromItem(model);
            if (row != null)
            {
                DataGridCell Cell = (DataGridCell)row.GetVisualChild<DataGridCellsPresenter>().ItemContainerGenerator.ContainerFromIndex(0);
                if (Cell != null)
                {
                    Cell.Focus();
                }
            }
        }
        #endregion
    }
}
