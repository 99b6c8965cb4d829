/*
 * Shows a window where the user picks an option contract for an underlying from a T-shaped grid.
 * Strike prices run down the middle, call expiries to the left and put expiries to the right. The
 * underlying list loads in the background and fills the combo box. Choosing an underlying sets
 * UnderlyingStockCodeKey, which fetches calls and puts into OptionSnapshots and builds
 * ExpireDateSource; the selection handler then builds columns, per-contract models and the string
 * rows. Quote pushes update the models, a ten-second one-shot timer re-renders the rows, and a
 * cell click raises SelectInfoEvent with the chosen code and closes the window.
 */
using HSUCF.Log;
using HSUCF.WPF.Controls;
using QUABERIX.Adapter.Information;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using QUABERIX.QuoteAdapter.QuoteCommon;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace QUABERIX.Component.Quote.Controls
{
    public partial class OptionSelectedWnd : HsWindow
    {
        //回调
        public event QuerySelectInfoHandler SelectInfoEvent;
        //市场代码列表
        public List<string> MarketCodeList { get; set; }

        /// <summary>
        /// 选择
        /// </summary>
        public string SelectedCode { get; set; }
        /// <summary>
        /// 标的证券
        /// </summary>
        public string UnderlyingProdCode { get; set; }
        /// <summary>
        /// 标的证券
        /// </summary>
        public string UnderlyingMarketCode { get; set; }

        /// <summary>
        /// 标的代码源
        /// </summary>
        public ObservableCollection<UnderlyingItem> UnderlyingCodeSource { get; }
        /// <summary>
        /// All call and put snapshots for the current underlying, sorted ascending by strike; rows,
        /// columns and click lookups are all derived from this list.
        /// </summary>
        private List<QUABERIX.Common.Models.QuoteSnapshot> OptionSnapshots { get; set; }
        /// <summary>
        /// 到期月份
        /// </summary>
        public List<ExpireDateItem> ExpireDateSource { get; }
        /// <summary>
        /// 期权T型图源
        /// </summary>
        public List<OptionTCodeModel> OptionTItemSouce { get; } 
        #region 属性依赖
        /// <summary>
        /// 证券代码
        /// </summary>
        public static readonly DependencyProperty UnderlyingStockCodeKeyProperty =
            DependencyProperty.Register(QuoteConst.OPTION_ICC_WND_STOCKCODEKEY, typeof(QUABERIX.Common.Models.QuoteCode), typeof(OptionSelectedWnd), new PropertyMetadata(null, OnUnderlyingStockCodeKeyPropertyChanged));

        /// <summary>
        /// 标的证券
        /// </summary>
        [Description("标的证券")]
        public QUABERIX.Common.Models.QuoteCode UnderlyingStockCodeKey
        {
            // Setting this runs OnUnderlyingStockCodeKeyPropertyChanged synchronously on the
            // setting thread, so the option fetch has finished by the time SetValue returns.
            get { return (QUABERIX.Common.Models.QuoteCode)GetValue(UnderlyingStockCodeKeyProperty); }
            set { SetValue(UnderlyingStockCodeKeyProperty, value); }
        }

        //变更合约
        private static void OnUnderlyingStockCodeKeyPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static, so the instance is recovered from the sender before
            // forwarding the new value.
            OptionSelectedWnd icc = sender as OptionSelectedWnd;
            if (icc != null)
            {
                // The new value is cast with as, so a value that is not a QuoteCode arrives as
                // null.
                icc.UnderlyingStockCodeKeyPropertyChanged(e.NewValue as QUABERIX.Common.Models.QuoteCode);
            }
        }

        //切换标的证券
        private void UnderlyingStockCodeKeyPropertyChanged(QUABERIX.Common.Models.QuoteCode quoteCode)
        {
            // Codes that are empty or whitespace leave the current underlying, snapshots and
            // expiries untouched.
            if (string.IsNullOrWhiteSpace(quoteCode.ProdCode) || string.IsNullOrWhiteSpace(quoteCode.MarketCode))
            {
                return;
            }

            // Selecting the same underlying again returns here, so the existing snapshots and
            // expiry list are kept and not fetched twice.
            if (quoteCode.ProdCode == UnderlyingProdCode && quoteCode.MarketCode == UnderlyingMarketCode)
            {
                return;
            }
            // Any other case is a real switch, so the old expiries are cleared before
            // InitalizeDates appends the new underlying's ones.
            if (quoteCode.ProdCode != UnderlyingProdCode || quoteCode.MarketCode != UnderlyingMarketCode)
            {
                UnderlyingMarketCode = string.Empty;
                UnderlyingProdCode = string.Empty;
                ExpireDateSource.Clear();
            }

            try
            {
                // Stored before the fetch so UpdateOptionModelAllField filters index pushes
                // against the new underlying.
                UnderlyingMarketCode = quoteCode.MarketCode;
                UnderlyingProdCode = quoteCode.ProdCode;
                //获取合约信息
                OptionFilterParam optionFilterParam = new OptionFilterParam()
                {
                    CallPut = QuoteConst.CALLPUT_CALL,
                    ExpireDate = null,
                    MarketCodes = new List<string>() { "SSE", "SZSE" ,"CFFEX", "SHFE" ,"DCE" },
                    RFVValues = new List<RFVValue>() { RFVValue.RealValue, RFVValue.FlatValue, RFVValue.VirtualValue },
                    UnderlyingQuoteModels = new List<QuoteCode>() { quoteCode },                  
                };
                // Calls are requested first, then puts with the same filter. The result is sorted by strike so that
                // rows and the distinct strike list stay ascending.
                OptionSnapshots = QuaberixContext.QuoteAdapter.GetProductList(optionFilterParam).ToList();
                // Only CallPut changes between the two requests, so puts share the same markets,
                // moneyness values and underlying as the calls.
                optionFilterParam.CallPut = QuoteConst.CALLPUT_PUT;
                OptionSnapshots.AddRange(QuaberixContext.QuoteAdapter.GetProductList(optionFilterParam));
                OptionSnapshots = OptionSnapshots.OrderBy(a => a.ExercisePrice).ToList();

                // Invoke is synchronous, so ExpireDateSource is complete before the selection
                // handler goes on to build the columns.
                Dispatcher.Invoke(InitalizeDates);
            }
            catch
            {
            }
        }


        /// <summary>
        /// Splits an eight-digit yyyyMMdd integer: first four digits are the year, next two the
        /// month, last two the day. Fewer than eight digits makes Substring throw
        /// ArgumentOutOfRangeException, and an impossible month or day makes the DateTime
        /// constructor throw.
        /// </summary>
        private DateTime GetDateTimeFromString(int a)
        {
            return new DateTime(int.Parse(a.ToString().Substring(0, 4)), int.Parse(a.ToString().Substring(4, 2)), int.Parse(a.ToString().Substring(6, 2)));
        }

        /// <summary>
        /// Builds a window that loads its own underlying list for the given markets in the
        /// background.
        /// </summary>
        public OptionSelectedWnd(List<string> marketCodeList)
        {
            // The named controls must exist before styles are looked up and the combo box index is
            // set.
            InitializeComponent();
            OptionTItemSouce = new List<OptionTCodeModel>();

            UnderlyingCodeSource = new ObservableCollection<UnderlyingItem>();
            ExpireDateSource = new List<ExpireDateItem>();
            MarketCodeList = marketCodeList;
            // Styles must be loaded before any column is created, because SetGridDefinition bases
            // each column style on them.
            LoadXamlResource();
            // Starts the background query; InitCodeList later adds the results to
            // UnderlyingCodeSource on the UI context.
            InitalizeUnderlyings();

            ComboxUnderlying.SelectedIndex = 0;
            // Both handlers stay attached until OnClosed detaches them.
            QuaberixContext.QuoteAdapter.OnPublished += OptionDataSnapshotUpdated;
            QuaberixContext.QuoteAdapter.OnOptionIndexPublished += UpdateOptionModelAllField;
            // The timer is one-shot: period -1 disables repeats, and QuoteTimerCallback re-arms it
            // after each run, so refreshes never overlap.
            if (QuoteTimer == null)
            {
                QuoteTimer = new Timer(Timer_Callback);
                QuoteTimer.Change(10 * (int)1000, -1);
            }
            // Closing detaches the quote handlers and disposes the timer.
            this.Closed+= OnClosed;
        }

        /// <summary>
        /// Builds a window from an underlying list the caller already has, so no background query
        /// is started.
        /// </summary>
        public OptionSelectedWnd(ObservableCollection<UnderlyingItem> underlyingCodeList)
        {
            InitializeComponent();
            OptionTItemSouce = new List<OptionTCodeModel>();

            UnderlyingCodeSource = new ObservableCollection<UnderlyingItem>();
            ExpireDateSource = new List<ExpireDateItem>();
            // The caller's collection itself becomes the source, so the combo box reflects later
            // changes the caller makes to it.
            UnderlyingCodeSource = underlyingCodeList;
            LoadXamlResource();

            ComboxUnderlying.SelectedIndex = 0;
            QuaberixContext.QuoteAdapter.OnPublished += OptionDataSnapshotUpdated;
            QuaberixContext.QuoteAdapter.OnOptionIndexPublished += UpdateOptionModelAllField;
            if (QuoteTimer == null)
            {
                QuoteTimer = new Timer(Timer_Callback);
                QuoteTimer.Change(10 * (int)1000, -1);
            }
            // OnWindowClosed only forwards to OnClosed, so teardown is the same for both
            // constructors.
            this.Closed += OnWindowClosed;
        }


        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="obj"></param>
        private void Timer_Callback(object obj)
        {
            // Runs on a thread-pool thread; BeginInvoke queues the refresh to the UI thread
            // without waiting for it.
            try
            {
                var a = Dispatcher.BeginInvoke(new Action(QuoteTimerCallback));
            }
            catch (System.Exception ex)
            {
                QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogError(ex.Message.ToString(), "Option");
            }
        }

        //更新订阅的数据
        private void OptionDataSnapshotUpdated(object sender, QuoteSnapshot product)
        {
            // Raised by the quote adapter for every published snapshot, so it may run off the UI
            // thread.
            if (product==null)
            {
                return;
            }

            // Drops pushes while QuoteTimerCallback is rebuilding the rows.
            if (IsQuerying)
            {
                return;
            }

            // Send priority puts the update ahead of other queued dispatcher work.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send,
            (Action)(() =>
            {
                // Before QueryOption has run there are no models to match, so the push is
                // discarded.
                if (this.OptionTItemSouce == null || this.OptionTItemSouce.Count == 0)
                {
                    return;
                }

                // Only the model changes here; the grid shows string arrays, so the new values
                // appear at the next timer refresh or data-type change.
                UpdateOptionSnapshot(product);
            }));
        }

        //更新期权的报价数据       
        private void UpdateOptionSnapshot(QuoteSnapshot product)
        {
            // A product matches one row only if its code and market equal the call side (for
            // calls) or the put side (for puts); unmatched products are ignored.
            OptionTCodeModel optionTCode = null;
            if (product.CallPut == QuoteConst.CALLPUT_CALL)
            {
                optionTCode = OptionTItemSouce.FirstOrDefault(a => a.COptionCode.ProdCode == product.ProdCode && a.COptionCode.MarketCode == product.MarketCode);
                if (optionTCode != null)
                {        
                    optionTCode.COptionCode.UpdateSnapshot(product);
                }
            }
            else if (product.CallPut == QuoteConst.CALLPUT_PUT)
            {
                optionTCode = OptionTItemSouce.FirstOrDefault(a => a.POptionCode.ProdCode == product.ProdCode && a.POptionCode.MarketCode == product.MarketCode);
                if (optionTCode != null)
                {
                    optionTCode.POptionCode.UpdateSnapshot(product);
                }
            }
        }

        //获取期权指标
        private void UpdateOptionModelAllField(object sender, OptionIndexSnapshot product)
        {
            // Applies pushed option indices to the matching model on the raising thread, without
            // going through the dispatcher.
            if (product == null)
            {
                return;
            }
            // Skipped while a timer refresh is reading the models.
            if (IsQuerying)
            {
                return;
            }
            // Only the underlying product code is compared, not its market.
            if (product.Underlying != UnderlyingProdCode)
            {
                return;
            }
                try
                {

                    OptionTCodeModel optionTCode = null;
                    if (product.CallPut == QuoteConst.CALLPUT_CALL)
                    {
                        // For the matched call, implied volatility is updated first, then all
                        // fields, then the ratios.
                        optionTCode = OptionTItemSouce.FirstOrDefault(a => a.COptionCode.ProdCode == product.ProdCode && a.COptionCode.MarketCode == product.MarketCode);
                        if (optionTCode != null)
                        {
                            optionTCode.COptionCode.UpdateFirstIV(product);
                            optionTCode.COptionCode.UpdateAllFiled(product);
                            optionTCode.COptionCode.UpdateRatios(product);
                        }
                    }
                    else if (product.CallPut == QuoteConst.CALLPUT_PUT)
                    {
                        // The put side runs the same three updates against POptionCode.
                        optionTCode = OptionTItemSouce.FirstOrDefault(a => a.POptionCode.ProdCode == product.ProdCode && a.POptionCode.MarketCode == product.MarketCode);
                        if (optionTCode != null)
                        {
                            optionTCode.POptionCode.UpdateFirstIV(product);
                            optionTCode.POptionCode.UpdateAllFiled(product);
                            optionTCode.POptionCode.UpdateRatios(product);
                        }
                    }

                }
                catch (Exception ex)
                {
                    QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogError(ex.Message.ToString(), "Option");
                }
        }

        /// <summary>
        /// 初始化标的列表
        /// </summary>
        private void InitalizeUnderlyings()
        {
            try
            {
                // QueryUnderlyings runs on the default scheduler, and Finish is scheduled on the
                // constructor's synchronization context, so the bound collection is changed on the
                // UI thread.
                Task.Factory.StartNew(QueryUnderlyings, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).ContinueWith(Finish, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());

            }
            catch { }
        }

        /// <summary>
        /// Appends one combo box entry per snapshot, showing the code and name separated by two
        /// spaces.
        /// </summary>
        private void InitCodeList(List<QuoteSnapshot> a)
        {
            foreach (QuoteSnapshot result in a)
            {
                UnderlyingCodeSource.Add(new UnderlyingItem()
                {
                    Text = result.ProdCode + "  " + result.Name,
                    Code = result.ProdCode,
                    Name = result.Name,
                    MarketCode = result.MarketCode,
                });
            }
        }

        //合约下拉框更改
        private void ComboxUnderlying_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The item carries the code and market needed to build the new QuoteCode.
            UnderlyingItem item = ComboxUnderlying.SelectedItem as UnderlyingItem;
            if (item == null)
            {
                return;
            }

            // Setting the key fetches the snapshots and expiries synchronously before the checks
            // below.
            UnderlyingStockCodeKey = new QUABERIX.Common.Models.QuoteCode( item.Code, item.MarketCode);
            // With no options for this underlying, the previous underlying's columns are cleared
            // so no stale grid remains.
            if (OptionSnapshots == null || OptionSnapshots.Count == 0)
            {
                dataGrid.Columns.Clear(); return;
            }

            // The order matters: columns need ExpireDateSource, and UpdateTitleColumns reads the
            // models that QueryOption creates for every type except the basic snapshot fields.
            InitialColHeader();

            QueryOption();

            UpdateTitleColumns();
        }

        /// <summary>
        /// Formats one call-side cell. Code, last price and change percent come straight from the
        /// snapshot; the other types read the matching call model in OptionTItemSouce and give null
        /// when no row matches.
        /// </summary>
        private string GetStringGrideHead(QuoteSnapshot snapShot, DataType type)
        {
            string retVal = string.Empty;

            switch (type)
            {
                case DataType.Code:
                    retVal = snapShot.ProdCode;
                    break;
                case DataType.LastPrice:
                    // "#0.000" keeps at least one integer digit and three decimals, so 1.5 becomes
                    // "1.500".
                    retVal = snapShot.LastPrice.ToString("#0.000");
                    break;
                case DataType.ChangePct:
                    retVal = snapShot.ChangePct.ToString("#0.000"); 
                    break;
                case DataType.LastIV:
                    retVal = OptionTItemSouce.FirstOrDefault(b => b.COptionCode.ProdCode == snapShot.ProdCode && b.COptionCode.MarketCode == snapShot.MarketCode)?.COptionCode?.LastIV.ToString("#0.000");
                    break;
                case DataType.InnerPrice:
                    // Inner value, time value and the Greeks use five decimals; last IV and
                    // premium use three.
                    retVal = OptionTItemSouce.FirstOrDefault(b => b.COptionCode.ProdCode == snapShot.ProdCode && b.COptionCode.MarketCode == snapShot.MarketCode)?.COptionCode?.InnerPrice.ToString("#0.00000");
                    break;
                case DataType.TimePrice:
                    retVal = OptionTItemSouce.FirstOrDefault(b => b.COptionCode.ProdCode == snapShot.ProdCode && b.COptionCode.MarketCode == snapShot.MarketCode)?.COptionCode?.TimePrice.ToString("#0.00000");
                    break;
                case DataType.Premium:
                    retVal = OptionTItemSouce.FirstOrDefault(b => b.COptionCode.ProdCode == snapShot.ProdCode && b.COptionCode.MarketCode == snapShot.MarketCode)?.COptionCode?.Premium.ToString("#0.000");
                    break;
                case DataType.Delta:
                    retVal = OptionTItemSouce.FirstOrDefault(b => b.COptionCode.ProdCode == snapShot.ProdCode && b.COptionCode.MarketCode == snapShot.MarketCode)?.COptionCode?.Delta.ToString("#0.00000");
                    break;
                case DataType.Gamma:
                    retVal = OptionTItemSouce.FirstOrDefault(b => b.COptionCode.ProdCode == snapShot.ProdCode && b.COptionCode.MarketCode == snapShot.MarketCode)?.COptionCode?.Gamma.ToString("#0.00000");
                    break;
                case DataType.Vega:
                    retVal = OptionTItemSouce.FirstOrDefault(b => b.COptionCode.ProdCode == snapShot.ProdCode && b.COptionCode.MarketCode == snapShot.MarketCode)?.COptionCode?.Vega.ToString("#0.00000");
                    break;
                case DataType.Theta:
                    retVal = OptionTItemSouce.FirstOrDefault(b => b.COptionCode.ProdCode == snapShot.ProdCode && b.COptionCode.MarketCode == snapShot.MarketCode)?.COptionCode?.Theta.ToString("#0.00000");
                    break;
                case DataType.Rho:
                    retVal = OptionTItemSouce.FirstOrDefault(b => b.COptionCode.ProdCode == snapShot.ProdCode && b.COptionCode.MarketCode == snapShot.MarketCode)?.COptionCode?.Rho.ToString("#0.00000");
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Same as GetStringGrideHead but reads the put side of each model.
        /// </summary>
        private string GetStringGrideTail(QuoteSnapshot snapShot, DataType type)
        {
            string retVal = string.Empty;

            switch (type)
            {
                case DataType.Code:
                    retVal = snapShot.ProdCode;
                    break;
                case DataType.LastPrice:
                    retVal = snapShot.LastPrice.ToString("#0.000");
                    break;
                case DataType.ChangePct:
                    retVal = snapShot.ChangePct.ToString("#0.000");
                    break;
                case DataType.LastIV:
                    retVal = OptionTItemSouce.FirstOrDefault(b => b.POptionCode.ProdCode == snapShot.ProdCode && b.POptionCode.MarketCode == snapShot.MarketCode)?.POptionCode?.LastIV.ToString("#0.000");
                    break;
                case DataType.InnerPrice:
                    retVal = OptionTItemSouce.FirstOrDefault(b => b.POptionCode.ProdCode == snapShot.ProdCode && b.POptionCode.MarketCode == snapShot.MarketCode)?.POptionCode?.InnerPrice.ToString("#0.00000");
                    break;
                case DataType.TimePrice:
                    retVal = OptionTItemSouce.FirstOrDefault(b => b.POptionCode.ProdCode == snapShot.ProdCode && b.POptionCode.MarketCode == snapShot.MarketCode)?.POptionCode?.TimePrice.ToString("#0.00000");
                    break;
                case DataType.Premium:
                    retVal = OptionTItemSouce.FirstOrDefault(b => b.POptionCode.ProdCode == snapShot.ProdCode && b.POptionCode.MarketCode == snapShot.MarketCode)?.POptionCode?.Premium.ToString("#0.000");
                    break;
                case DataType.Delta:
                    retVal = OptionTItemSouce.FirstOrDefault(b => b.POptionCode.ProdCode == snapShot.ProdCode && b.POptionCode.MarketCode == snapShot.MarketCode)?.POptionCode?.Delta.ToString("#0.00000");
                    break;
                case DataType.Gamma:
                    retVal = OptionTItemSouce.FirstOrDefault(b => b.POptionCode.ProdCode == snapShot.ProdCode && b.POptionCode.MarketCode == snapShot.MarketCode)?.POptionCode?.Gamma.ToString("#0.00000");
                    break;
                case DataType.Vega:
                    retVal = OptionTItemSouce.FirstOrDefault(b => b.POptionCode.ProdCode == snapShot.ProdCode && b.POptionCode.MarketCode == snapShot.MarketCode)?.POptionCode?.Vega.ToString("#0.00000");
                    break;
                case DataType.Theta:

                    retVal = OptionTItemSouce.FirstOrDefault(b => b.POptionCode.ProdCode == snapShot.ProdCode && b.POptionCode.MarketCode == snapShot.MarketCode)?.POptionCode?.Theta.ToString("#0.00000");
                    break;
                case DataType.Rho:
                    retVal = OptionTItemSouce.FirstOrDefault(b => b.POptionCode.ProdCode == snapShot.ProdCode && b.POptionCode.MarketCode == snapShot.MarketCode)?.POptionCode?.Rho.ToString("#0.00000");
                    break;
            }

            return retVal;
        }
        /// <summary>
        /// Rebuilds the grid rows: one string array per distinct strike, with
        /// ExpireDateSource.Count call cells, then the strike, then the same number of put cells.
        /// </summary>
        private void UpdateTitleColumns()
        {
            // With no expiries there are no columns to fill, so the grid keeps its current rows.
            if (ExpireDateSource == null || ExpireDateSource.Count == 0)
            {
                return;
            }
            int i;
            int j;

            // OptionSnapshots is sorted by strike, so Distinct keeps the strikes in ascending
            // order.
            List<decimal> exercisePriceList1 = OptionSnapshots.Select(a => a.ExercisePrice).Distinct().ToList();
            rowCount = exercisePriceList1.Count;

            string[][] retValue = new string[rowCount][];
            // For example, 3 expiries give 7 columns: indices 0–2 calls, 3 the strike, 4–6 puts.
            columnCount = ExpireDateSource.Count * 2 + 1;
            for (i = 0; i < rowCount; i++)
            {
                retValue[i] = new string[columnCount];
                // The strike goes at index ExpireDateSource.Count, which is also the Length/2
                // position the click handler reads.
                retValue[i][ExpireDateSource.Count] = exercisePriceList1[i].ToString();
                for (j = 0; j < ExpireDateSource.Count; j++)
                {
                    // The call side is mirrored: with 3 expiries, j = 0 reads ExpireDateSource[2]
                    // (the latest), so the nearest expiry ends up next to the strike, matching
                    // InitialColHeader.
                    var quotes = OptionSnapshots.Where(a => a.ExpireDate == ExpireDateSource[ExpireDateSource.Count - j - 1].ExpireDate).Where(a => a.CallPut == QuoteConst.CALLPUT_CALL && a.ExercisePrice == exercisePriceList1[i]);
                    if (0 < quotes.Count())
                    {
                        retValue[i][j] = GetStringGrideHead(quotes.ToList()[0], selectedDataType);

                        // Dash placeholders are shown as empty cells, and the click handler
                        // ignores empty cells.
                        if ("--" == retValue[i][j] || "-" == retValue[i][j])
                        {
                            retValue[i][j] = "";
                        }
                    }
                    else
                    {
                        retValue[i][j] = "";
                    }
                }
                for (j = ExpireDateSource.Count + 1; j < ExpireDateSource.Count * 2 + 1; j++)
                {
                    // Put cells run forward: with 3 expiries, j = 4 reads ExpireDateSource[0], the
                    // nearest expiry.
                    var quotes = OptionSnapshots.Where(a => a.ExpireDate == ExpireDateSource[j - ExpireDateSource.Count - 1].ExpireDate).Where(a => a.CallPut == QuoteConst.CALLPUT_PUT && a.ExercisePrice == exercisePriceList1[i]);
                    if (0 < quotes.Count())
                    {
                        retValue[i][j] = GetStringGrideTail(quotes.ToList()[0], selectedDataType);
                        if ("--" == retValue[i][j] || "-" == retValue[i][j])
                        {
                            retValue[i][j] = "";
                        }
                    }
                    else
                    {
                        retValue[i][j] = "";
                    }
                }
            }

            // A new array is assigned on every call, so the grid rebinds all rows and the cells
            // reflect the latest model values.
            dataGrid.ItemsSource = retValue;
        }

        /// <summary>
        /// Creates the columns in the same order UpdateTitleColumns fills the arrays; each column
        /// binds to an array index through the "[n]" path.
        /// </summary>
        private void InitialColHeader()
        {
            dataGrid.Columns.Clear();
            DataGridColumn col = null;
            int columnOrder = 0;

            // Call columns go from the latest to the nearest expiry, the mirror image of the put
            // columns.
            for (int i = ExpireDateSource.Count - 1; i >= 0; i--)
            {
                col = new DataGridTextColumn() { Binding = new Binding() { Path = new PropertyPath(string.Format("[{0}]", columnOrder)) } };
                SetGridDefinition(col, ExpireDateSource[i].Text, 0);//call=true
                dataGrid.Columns.Insert(columnOrder, col);
                columnOrder++;
            }

            // The strike column has a fixed width of 100 and the header "行权价格", which the click
            // handler compares against.
            col = new DataGridTextColumn() { Binding = new Binding() { Path = new PropertyPath(string.Format("[{0}]", columnOrder)) } };
            SetGridDefinition(col, "行权价格", 1);
            col.Width = 100;
            dataGrid.Columns.Insert(columnOrder++, col);

            // Put columns follow in ascending expiry order.
            foreach (var item in ExpireDateSource)
            {
                col = new DataGridTextColumn() { Binding = new Binding() { Path = new PropertyPath(string.Format("[{0}]", columnOrder)) } };
                SetGridDefinition(col, item.Text, 2);//call=false
                dataGrid.Columns.Insert(columnOrder, col);
                columnOrder++;
            }
        }

        /// <summary>
        /// callPut 0 styles a call column, 1 the strike column and 2 a put column; any other value
        /// keeps the grid's default styles.
        /// </summary>
        private void SetGridDefinition(DataGridColumn col, string header, int callPut)
        {
            col.Header = header;
            // Star width shares the free space evenly, and the column never shrinks below 70.
            col.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
            col.MinWidth = 70;
            col.CanUserSort = true;
            col.Visibility = System.Windows.Visibility.Visible;
            if (callPut == 0)
            {
                col.HeaderStyle = GetStyle(buyHeaderStyle, typeof(DataGridColumnHeader), System.Windows.Controls.Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Center);
                col.CellStyle = GetStyle(buyCellStyle, typeof(DataGridCell), System.Windows.Controls.Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Center);
            }
            else if (2 == callPut)
            {
                col.HeaderStyle = GetStyle(sellHeaderStyle, typeof(DataGridColumnHeader), System.Windows.Controls.Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Center);
                col.CellStyle = GetStyle(sellCellStyle, typeof(DataGridCell), System.Windows.Controls.Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Center);
            }
            else if (1 == callPut)
            {
                col.HeaderStyle = GetStyle(exercisePriceHeaderStyle, typeof(DataGridColumnHeader), System.Windows.Controls.Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Center);
                col.CellStyle = GetStyle(exercisePriceCellStyle, typeof(DataGridCell), System.Windows.Controls.Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Resource keys read by LoadXamlResource.
        /// </summary>
        private const string TExercisePriceColumnHeader = "TExercisePriceColumnHeader";//行权价列头样式
        private const string TBuyDataGridColumnHeader = "TBuyDataGridColumnHeader";//认购列头样式
        private const string TSellDataGridColumnHeader = "TSellDataGridColumnHeader";//认涉购列头样式

        private const string TExercisePriceDataGridCell = "TExercisePriceDataGridCell";//行权价单元格样式
        private const string TBuyDataGridCell = "TBuyDataGridCell";//认购单元格样式
        private const string TSellDataGridCell = "TSellDataGridCell";//认沽单列表样式

        /// <summary>
        /// 住入本地资源
        /// </summary>
        private void LoadXamlResource()
        {
            //初始化表头
            exercisePriceHeaderStyle = TryFindResource(TExercisePriceColumnHeader) as Style;
            buyHeaderStyle = TryFindResource(TBuyDataGridColumnHeader) as Style;
            sellHeaderStyle = TryFindResource(TSellDataGridColumnHeader) as Style;
            exercisePriceCellStyle = TryFindResource(TExercisePriceDataGridCell) as Style;
            buyCellStyle = TryFindResource(TBuyDataGridCell) as Style;
            sellCellStyle = TryFindResource(TSellDataGridCell) as Style;
        }
        /// <summary>
        /// Base styles from the window's resources; a missing key leaves the field null, and
        /// GetStyle then builds a style with no base.
        /// </summary>
        private Style exercisePriceHeaderStyle;
        private Style buyHeaderStyle;
        private Style sellHeaderStyle;
        private Style exercisePriceCellStyle;
        private Style buyCellStyle;
        private Style sellCellStyle;
        /// <summary>
        /// Wraps a base style in a new style for the given target type with one added setter, here
        /// used to centre header and cell content.
        /// </summary>
        private Style GetStyle(Style s, Type type, System.Windows.DependencyProperty propert, object value)
        {
            Style style = new Style { TargetType = type, BasedOn = s };
            Setter setter = new Setter(propert, value);
            style.Setters.Add(setter);
            return style;

        }

        /// <summary>
        /// Maps the combo box index to the value shown in the cells, then redraws the rows at once.
        /// </summary>
        private void cBoxDataType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (this.cBoxDataType.SelectedIndex)
            {
                case 0: selectedDataType = DataType.Code; break;
                case 1: selectedDataType = DataType.LastPrice; break;
                case 2: selectedDataType = DataType.ChangePct; break;
                case 3: selectedDataType = DataType.LastIV; break;
                case 4: selectedDataType = DataType.InnerPrice; break;
                case 5: selectedDataType = DataType.TimePrice; break;
                case 6: selectedDataType = DataType.Premium; break;
                case 7: selectedDataType = DataType.Delta; break;
                case 8: selectedDataType = DataType.Gamma; break;
                case 9: selectedDataType = DataType.Vega; break;
                case 10: selectedDataType = DataType.Theta; break;
                case 11: selectedDataType = DataType.Rho; break;
                // Indexes outside 0–11, such as -1 when nothing is selected, fall back to showing
                // codes.
                default: selectedDataType = DataType.Code; break;
            }
            UpdateTitleColumns();


        }
        /// <summary>
        /// Chooses what GetStringGrideHead and GetStringGrideTail put in each cell.
        /// </summary>
        private DataType selectedDataType;

        //数据表格点击选择证券
        private void dataGrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Selects a contract from the clicked cell, raises SelectInfoEvent and closes the
            // window.
            if (e == null || e.Source == null)
            {
                return;
            }
            // Only clicks whose source is the HsDataGrid itself are handled.
            HsDataGrid icc = e.Source as HsDataGrid;
            if (icc == null)
            {
                return;
            }
            // The hit test finds the visual under the pointer, and TryFindParent walks up from it
            // to the enclosing cell.
            Point point = e.GetPosition(icc);
            var result = VisualTreeHelper.HitTest(icc, point);
            if (result == null)
            {
                return;
            }
            DataGridCell cell = HSUCF.WPF.Controls.TreeHelper.TryFindParent<DataGridCell>(result.VisualHit);
            // The strike column and clicks outside any cell choose nothing.
            if (cell == null || cell.Column.Header.ToString() == "行权价格")
            {
                return;
            }
            // Empty cells, including blanked dash values and missing strike/expiry pairs, choose
            // nothing.
            TextBlock text = cell.Content as TextBlock;
            if (text == null || string.IsNullOrEmpty(text.Text))
            {
                return;
            }

            // In code mode the cell text is already the contract code, so it is used directly.
            if(this.cBoxDataType.SelectedIndex == 0)
            {
                SelectedCode = text.Text;
                OnMouseDoubleClick();
                this.Close();
                return;
            }
           
            // Otherwise the contract is found from the column's expiry and the row's strike.
            string header = cell.Column.Header.ToString();
            string[] rowSelected = cell.DataContext as string[];
            // Each row holds 2N+1 strings, so Length/2 = N is the strike column; with 3 expiries,
            // 7/2 = 3.
            string p = rowSelected[rowSelected.Length / 2];

            // The header text is the expiry's "year-month" Text; the first matching expiry
            // supplies the date.
            var e1 = ExpireDateSource.Where(a => a.Text == header).ToList();
            // A click in a column before the strike column counts as a call, after it as a put.
            if (dataGrid.Columns.IndexOf(cell.Column) < ExpireDateSource.Count)
            {
                // The strike is parsed back from the string ToString wrote; if no call matches,
                // SelectedCode keeps its previous value.
                var quotes = OptionSnapshots.Where(a => a.CallPut == QuoteConst.CALLPUT_CALL && a.ExpireDate == e1[0].ExpireDate && a.ExercisePrice == decimal.Parse(p));
                if (0 < quotes.Count())
                {
                    SelectedCode = quotes.ToList()[0].ProdCode;
                }
            }
            else
            {
                var quotes = OptionSnapshots.Where(a => a.CallPut == QuoteConst.CALLPUT_PUT && a.ExpireDate == e1[0].ExpireDate && a.ExercisePrice == decimal.Parse(p));
                if (0 < quotes.Count())
                {
                    SelectedCode = quotes.ToList()[0].ProdCode;
                }
            }

            // The event is raised before Close, so handlers run while the window is still open.
            OnMouseDoubleClick();
            this.Close();
        }

        /// <summary>
        /// Sends the current underlying code and selected contract code to any subscriber.
        /// </summary>
        private void OnMouseDoubleClick()
        {
            if (SelectInfoEvent != null)
            {
                this.SelectInfoEvent(this, new SelectedInfoArgs(UnderlyingProdCode, SelectedCode));
            }
        }

        /// <summary>
        /// Guards OnClosed so the handlers are detached and the timer disposed only once.
        /// </summary>
        private bool isClosed = false;
        private void OnClosed(object sender, EventArgs e)
        {
            if (!isClosed)
            {
                isClosed = true;
                QuaberixContext.QuoteAdapter.OnPublished -= OptionDataSnapshotUpdated;
                QuaberixContext.QuoteAdapter.OnOptionIndexPublished -= UpdateOptionModelAllField;
                // After disposal QuoteTimer is null, which makes any refresh that is still queued
                // return early.
                QuoteTimer?.Dispose();
                QuoteTimer = null;
            }
        }

        /// <summary>
        /// Closed handler for the second constructor; forwards to OnClosed.
        /// </summary>
        private void OnWindowClosed(object sender, EventArgs e)
        {
            OnClosed(sender, e);
        }


        /// <summary>
        /// One-shot refresh timer, created in the constructor and re-armed at the end of each
        /// QuoteTimerCallback.
        /// </summary>
        private Timer QuoteTimer;
        /// <summary>
        /// Set during a UI-thread refresh; the push handlers check it and drop updates while it is
        /// true.
        /// </summary>
        private bool IsQuerying = false;
        /// <summary>
        /// Row and column counts of the last grid built by UpdateTitleColumns.
        /// </summary>
        private int rowCount;
        private int columnCount;

        /// <summary>
        /// Runs on the UI thread via Timer_Callback and redraws the grid from the models updated by
        /// the quote pushes.
        /// </summary>
        private void QuoteTimerCallback()
        {
            // A refresh queued before closing ends here and does not re-arm.
            if (QuoteTimer == null || isClosed)
            {
                return;
            }
            IsQuerying = true;
            // Codes do not change between ticks, so code mode is not redrawn.
            if (selectedDataType != DataType.Code)
            {
                UpdateTitleColumns();
            }
            IsQuerying = false;
            // The next refresh is scheduled only after this one ends, ten seconds later.
            QuoteTimer.Change(10 * (int)1000, -1);
        }

        //查询期权代码
        private void QueryOption()
        {
            // Rebuilds OptionTItemSouce with one row model per strike, lot size and expiry, and
            // subscribes both legs to quotes and indices.
            try
            {
                // Clearing first drops rows from the previous underlying before the new ones are
                // added.
                OptionTItemSouce.Clear();

                var query = OptionSnapshots;
                // Anonymous types compare by value, so Distinct gives each strike, shares-per-hand
                // and expiry combination once.
                foreach (var exerciseItem in query.Select(a => new { a.ExercisePrice, a.SharesPerHand, a.ExpireDate }).Distinct())
                {

                    var CallOptions = query.Where(a => a.CallPut == QuoteConst.CALLPUT_CALL && a.ExercisePrice == exerciseItem.ExercisePrice && a.SharesPerHand == exerciseItem.SharesPerHand && a.ExpireDate == exerciseItem.ExpireDate);
                    var PutOptions = query.Where(a => a.CallPut == QuoteConst.CALLPUT_PUT && a.ExercisePrice == exerciseItem.ExercisePrice && a.SharesPerHand == exerciseItem.SharesPerHand && a.ExpireDate == exerciseItem.ExpireDate);
                    // Stays MinValue if neither leg exists, which would give an ExpireMouth built
                    // from year 1.
                    DateTime expireDate = DateTime.MinValue;

                    // A missing call or put leaves an empty OptionCodeModel, so each row always
                    // has both sides.
                    OptionCodeModel CallOptionCode = new OptionCodeModel();
                    if (CallOptions != null)
                    {
                        var firstItem = CallOptions.FirstOrDefault();
                        if (firstItem != null)
                        {
                            var pricePrecision = firstItem.MarketInfo?.PricePrecision;
                            CallOptionCode = new OptionCodeModel()
                            {
                                Snapshot = firstItem,
                                MarketCode = firstItem.MarketCode,
                                ProdCode = firstItem.ProdCode
                            };
                            // Both legs share the same expiry, so the put's date overwriting the
                            // call's gives the same value.
                            expireDate = GetDateTimeFromString(firstItem.ExpireDate);
                        }
                    }

                    OptionCodeModel PutOptionCode = new OptionCodeModel();
                    if (PutOptions != null)
                    {
                        var firstItem = PutOptions.FirstOrDefault();
                        if (firstItem != null)
                        {
                            var pricePrecision = firstItem.MarketInfo?.PricePrecision;
                            PutOptionCode = new OptionCodeModel()
                            {
                                Snapshot = firstItem,
                                MarketCode = firstItem.MarketCode,
                                ProdCode = firstItem.ProdCode
                            };
                            expireDate = GetDateTimeFromString(firstItem.ExpireDate);
                        }
                    }

                    // Locks the list while adding; the readers of OptionTItemSouce in this class
                    // do not take this lock.
                    lock (OptionTItemSouce)
                    {
                        OptionTItemSouce.Add(
                            new OptionTCodeModel()
                            {
                                ExercisePrice = exerciseItem.ExercisePrice,
                                COptionCode= CallOptionCode,
                                POptionCode = PutOptionCode,
                                ExpireMouth = string.Format("{0}-{1}", expireDate.Year, (expireDate.Month).ToString().PadLeft(2))
                            }
                        );
                    }

                    // Pushes for these subscriptions arrive through OptionDataSnapshotUpdated and
                    // UpdateOptionModelAllField.
                    QuoteUtil.SubscribeQuote(this, CallOptionCode.ProdCode, CallOptionCode.MarketCode);
                    QuoteUtil.SubscribeQuote(this, PutOptionCode.ProdCode, PutOptionCode.MarketCode);
                    QuoteUtil.SubscribeOptionIndexQuote(this, CallOptionCode.ProdCode, CallOptionCode.MarketCode);
                    QuoteUtil.SubscribeOptionIndexQuote(this, PutOptionCode.ProdCode, PutOptionCode.MarketCode);
                }
            }
            catch (Exception ex)
            {
                QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogException(ex, "查询期权异常", default(HSLogLevel));
            }
        }

        /// <summary>
        /// 初始化期权到期列表
        /// </summary>
        private void InitalizeDates()
        {
            // Appends one item per distinct expiry in ascending order; the columns and the
            // call-side mirroring depend on this order.
            foreach (var item in OptionSnapshots.Select(a => new { a.ExpireDate }).Distinct().OrderBy(a => a.ExpireDate))
            {
                var date = GetDateTimeFromString(item.ExpireDate);
                // Text is the unpadded "year-month" used as the column header and matched on
                // click; ExpireMouth pads the month with a space.
                ExpireDateSource.Add(new ExpireDateItem()
                {
                    Text = string.Format("{0}-{1}", date.Year, date.Month),
                    ExpireDate = item.ExpireDate,
                    ExpireMouth = string.Format("{0}-{1}", date.Year, date.Month.ToString().PadLeft(2))
                });
            }
        }
        #endregion

        /// <summary>
        /// 查询标的证券列表
        /// </summary>
        private List<QuoteSnapshot> QueryUnderlyings()
        {
            // Runs on a thread-pool thread from InitalizeUnderlyings and queries underlyings for
            // the markets passed to the constructor.
            return QuaberixContext.QuoteAdapter.GetUnderlyingList(MarketCodeList);
        }

        /// <summary>
        /// Continuation on the UI context; if the query faulted, task.Result throws an
        /// AggregateException here.
        /// </summary>
        private void Finish(Task<List<QuoteSnapshot>> task)
        {
            InitCodeList(task.Result);
        }

    }
}
