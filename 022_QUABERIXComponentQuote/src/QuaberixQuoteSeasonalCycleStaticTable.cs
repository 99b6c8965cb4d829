/*
 * Shows a seasonal-cycle table of monthly percentage changes, with one row per loaded year
 * (labelled from LastYears downward), a final average row, and twelve month columns. InitData
 * records the data type, year and month layout, swaps the quote subscriptions for the long and
 * short codes, and calls InitChart. InitChart loads the per-year lists on a worker task and fills
 * ChangePctSource with formatted strings. BindingData runs once the template content is ready; it
 * finds the grid, builds the twelve template columns, and sets up the colours handed to
 * ChangePctBackgroundConverter. Live quotes arrive through OnPublished and are queued to the
 * dispatcher; they rewrite one cell of the top row only while the shown year is the current one.
 * Selecting a filled cell sets SelectedMonth, publishes it on the event aggregator and records a
 * behaviour entry.
 */
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using QUABERIX.Tool.QFormulaTool;
using LiveCharts;
using LiveCharts.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;
using HSUCF.WPF.Controls;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Collections;
using HSUCF.Log;
namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteSeasonalCycleStaticTable : ComponentBase, IDisposable, IHandle<ThemeChangedMessage>
    {
        #region 字段
        /// <summary>
        /// Grid found by BindingData in the template; it stays null until then, and the
        /// DataCellWidth callback returns early while it is null.
        /// </summary>
        private DataGrid DataControl = null;
        /// <summary>
        /// Extremes of ChangePct over all loaded months, set in InitChart; SetFisrtAverageDownValue
        /// and SetFisrtAverageUpValue split them into thirds.
        /// </summary>
        private decimal MinChangePctValue = 0m;
        private decimal MaxChangePctValue = 0m;
        /// <summary>
        /// Holds param.LastYears, not a count. Live quotes are applied only when it equals the
        /// snapshot's year, and SeasonalCycle is only taken when it equals the current year.
        /// </summary>
        private int Years = 0;
        /// <summary>
        /// Codes currently subscribed; InitData compares them with the incoming ones to decide
        /// whether to unsubscribe and subscribe again.
        /// </summary>
        private QuoteCode LongCode;
        private QuoteCode ShortCode;
        /// <summary>
        /// Latest snapshot seen for each code; spread and ratio values need both to be present.
        /// </summary>
        private QuoteSnapshot LongSnapShot;
        private QuoteSnapshot ShortSnapShot;
        /// <summary>
        /// Last loaded record when Years is the current year. Its PreClosePrice is the base for
        /// live change percentages, and while it is null no quote is applied.
        /// </summary>
        private SeasonalCycleModel SeasonalCycle;
        private SeasonalCycleDataType CycleDataType;
        private MonthType MonthType;
        /// <summary>
        /// These brushes and boundary values are public, and ChangePctBackgroundConverter is given
        /// this control, so they are what it can read. SetPcrColor fills the brushes and InitChart
        /// the values.
        /// </summary>
        public SolidColorBrush FirstDownColor;
        public SolidColorBrush SecondDownColor;
        public SolidColorBrush ThirdDownColor;
        public SolidColorBrush FirstUpColor;
        public SolidColorBrush SecondUpColor;
        public SolidColorBrush ThirdUpColor;
        public SolidColorBrush CommonColor;
        public decimal FirstDownValue;
        public decimal SecondDownValue;
        public decimal FirstUpValue;
        public decimal SecondUpValue;
        /// <summary>
        /// Replaced on every InitChart call; cancelling the old source makes an earlier, still
        /// running load drop its result.
        /// </summary>
        private CancellationTokenSource multicastCancellation;
        #endregion

        #region 静态字段
        /// <summary>
        /// Registered in the static constructor with their defaults; the CLR properties below are
        /// plain GetValue/SetValue wrappers.
        /// </summary>
        public static DependencyProperty ItemRowHeightProperty;
        public static DependencyProperty MinChangePctProperty;
        public static DependencyProperty MaxChangePctProperty;
        public static readonly DependencyProperty CellForegroundProperty;
        public static DependencyProperty YearListProperty;
        public static DependencyProperty ChangePctSourceProperty;
        public static DependencyProperty DataGridHeightProperty;
        public static DependencyProperty RectangleHeightProperty;
        public static DependencyProperty DataCellWidthProperty;
        public static DependencyProperty MonthListProperty;
        public static DependencyProperty SelectedMonthProperty;
        #endregion

        #region 属性
        public double ItemRowHeight
        {
            get
            {
                return (double)this.GetValue(QuaberixQuoteSeasonalCycleStaticTable.ItemRowHeightProperty);
            }
            set
            {
                this.SetValue(QuaberixQuoteSeasonalCycleStaticTable.ItemRowHeightProperty, value);
            }
        }

        public string MinChangePct
        {
            get
            {
                return (string)this.GetValue(QuaberixQuoteSeasonalCycleStaticTable.MinChangePctProperty);
            }
            set
            {
                this.SetValue(QuaberixQuoteSeasonalCycleStaticTable.MinChangePctProperty, value);
            }
        }
        public string MaxChangePct
        {
            get
            {
                return (string)this.GetValue(QuaberixQuoteSeasonalCycleStaticTable.MaxChangePctProperty);
            }
            set
            {
                this.SetValue(QuaberixQuoteSeasonalCycleStaticTable.MaxChangePctProperty, value);
            }
        }

        [Description("单元格前景色")]
        public SolidColorBrush CellForeground
        {
            get
            {
                return (SolidColorBrush)this.GetValue(QuaberixQuoteSeasonalCycleStaticTable.CellForegroundProperty);
            }
            set
            {
                this.SetValue(QuaberixQuoteSeasonalCycleStaticTable.CellForegroundProperty, value);
            }
        }
        public ObservableCollection<string> YearList
        {
            get
            {
                return (ObservableCollection<string>)this.GetValue(QuaberixQuoteSeasonalCycleStaticTable.YearListProperty);
            }
            set
            {
                this.SetValue(QuaberixQuoteSeasonalCycleStaticTable.YearListProperty, value);
            }
        }
        public ObservableCollection<StaticTableModel> ChangePctSource
        {
            get
            {
                return (ObservableCollection<StaticTableModel>)this.GetValue(QuaberixQuoteSeasonalCycleStaticTable.ChangePctSourceProperty);
            }
            set
            {
                this.SetValue(QuaberixQuoteSeasonalCycleStaticTable.ChangePctSourceProperty, value);
            }
        }
        public double DataGridHeight
        {
            get
            {
                return (double)this.GetValue(QuaberixQuoteSeasonalCycleStaticTable.DataGridHeightProperty);
            }
            set
            {
                this.SetValue(QuaberixQuoteSeasonalCycleStaticTable.DataGridHeightProperty, value);
            }
        }
        public double RectangleHeight
        {
            get
            {
                return (double)this.GetValue(QuaberixQuoteSeasonalCycleStaticTable.RectangleHeightProperty);
            }
            set
            {
                this.SetValue(QuaberixQuoteSeasonalCycleStaticTable.RectangleHeightProperty, value);
            }
        }

        public double DataCellWidth
        {
            get
            {
                return (double)this.GetValue(QuaberixQuoteSeasonalCycleStaticTable.DataCellWidthProperty);
            }
            set
            {
                this.SetValue(QuaberixQuoteSeasonalCycleStaticTable.DataCellWidthProperty, value);
            }
        }
        public ObservableCollection<string> MonthList
        {
            get
            {
                return (ObservableCollection<string>)this.GetValue(QuaberixQuoteSeasonalCycleStaticTable.MonthListProperty);
            }
            set
            {
                this.SetValue(QuaberixQuoteSeasonalCycleStaticTable.MonthListProperty, value);
            }
        }

        public string SelectedMonth
        {
            get
            {
                return (string)this.GetValue(QuaberixQuoteSeasonalCycleStaticTable.SelectedMonthProperty);
            }
            set
            {
                this.SetValue(QuaberixQuoteSeasonalCycleStaticTable.SelectedMonthProperty, value);
            }
        }
        #endregion

        #region 静态构造
        /// <summary>
        /// Registers every dependency property; only DataCellWidth and SelectedMonth have change
        /// callbacks.
        /// </summary>
        static QuaberixQuoteSeasonalCycleStaticTable()
        {
            ItemRowHeightProperty = DependencyProperty.Register("ItemRowHeight", typeof(double), typeof(QuaberixQuoteSeasonalCycleStaticTable), new PropertyMetadata(22.0));

            MinChangePctProperty = DependencyProperty.Register("MinChangePct", typeof(string), typeof(QuaberixQuoteSeasonalCycleStaticTable), new PropertyMetadata(""));

            MaxChangePctProperty = DependencyProperty.Register("MaxChangePct", typeof(string), typeof(QuaberixQuoteSeasonalCycleStaticTable), new PropertyMetadata(""));

            CellForegroundProperty = DependencyProperty.Register("CellForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteSeasonalCycleStaticTable), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(140, 164, 182))));

            YearListProperty = DependencyProperty.Register("YearList", typeof(ObservableCollection<string>), typeof(QuaberixQuoteSeasonalCycleStaticTable));

            ChangePctSourceProperty = DependencyProperty.Register("ChangePctSource", typeof(ObservableCollection<StaticTableModel>), typeof(QuaberixQuoteSeasonalCycleStaticTable));

            // These height defaults are replaced in InitChart once the year count is known.
            DataGridHeightProperty = DependencyProperty.Register("DataGridHeight", typeof(double), typeof(QuaberixQuoteSeasonalCycleStaticTable), new PropertyMetadata(200.0));

            RectangleHeightProperty = DependencyProperty.Register("RectangleHeight", typeof(double), typeof(QuaberixQuoteSeasonalCycleStaticTable), new PropertyMetadata(20.0));

            // Pushes the new width to every column of the grid, not only the twelve month columns.
            // WPF calls this only when the value actually changes, so a resize that still yields
            // 93 does nothing.
            DataCellWidthProperty = DependencyProperty.Register("DataCellWidth", typeof(double), typeof(QuaberixQuoteSeasonalCycleStaticTable), new PropertyMetadata(93d, (d, e) =>
            {
                QuaberixQuoteSeasonalCycleStaticTable control = d as QuaberixQuoteSeasonalCycleStaticTable;
                if (control == null)
                {
                    return;
                }
                if (control.DataControl == null)
                {
                    return;
                }
                foreach (DataGridColumn column in control.DataControl.Columns)
                {
                    column.Width = control.DataCellWidth;
                }
            }));

            MonthListProperty = DependencyProperty.Register("MonthList", typeof(ObservableCollection<string>), typeof(QuaberixQuoteSeasonalCycleStaticTable));

            // Publishes the new month whenever the value changes, including when it is set from
            // code; DataControl_SelectedCellsChanged also publishes on its own.
            SelectedMonthProperty = DependencyProperty.Register("SelectedMonth", typeof(string), typeof(QuaberixQuoteSeasonalCycleStaticTable), new PropertyMetadata(string.Empty, (d, e) =>
            {
                QuaberixQuoteSeasonalCycleStaticTable control = d as QuaberixQuoteSeasonalCycleStaticTable;
                if (control == null)
                {
                    return;
                }
                UcfContext.EventAggregator.Publish(control.SelectedMonth);
            }));
            // The look comes from a default style keyed on this type; its template must contain
            // the DataGrid named cycleDataGrid that BindingData looks for.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteSeasonalCycleStaticTable), new FrameworkPropertyMetadata(typeof(QuaberixQuoteSeasonalCycleStaticTable)));
        }
        #endregion

        #region 构造
        /// <summary>
        /// The cancellation source is made before the design-mode check, so it exists even in the
        /// designer, where no event, quote or size hooks are attached.
        /// </summary>
        public QuaberixQuoteSeasonalCycleStaticTable()
        {
            this.multicastCancellation = new CancellationTokenSource();
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            UcfContext.EventAggregator.Subscribe(this);
            QuaberixContext.QuoteAdapter.OnPublished += QuoteAdapter_OnPublished;
            this.SizeChanged += QuaberixQuoteSeasonalCycleStaticTable_SizeChanged;
        }

        #endregion

        /// <summary>
        /// Handler on the shared quote adapter, so it sees snapshots of any code. The work is
        /// queued to this control's dispatcher at ApplicationIdle priority, so it runs on the UI
        /// thread after input and rendering work.
        /// </summary>
        private void QuoteAdapter_OnPublished(object sender, QuoteSnapshot snapshot)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // The checks run when the queued item executes, not when the snapshot arrives. A
                // snapshot is dropped if its year differs from Years, no SeasonalCycle is loaded
                // (including after Dispose clears it), it has no time, or its price is zero.
                if (this.Years != snapshot.DataTime.Year || this.SeasonalCycle == null || snapshot.DataTime == DateTime.MinValue || snapshot.LastPrice == 0)
                {
                    return;
                }
                this.ReceiveQuote(snapshot);
            }), DispatcherPriority.ApplicationIdle);
        }

        private void ReceiveQuote(QuoteSnapshot snapshot)
        {
            // Trading status VOLA or Halt is ignored, and so is a table with no rows, as it is
            // before InitChart has filled it.
            if (snapshot == null || snapshot.TradeStatus == TradeStatus.VOLA || snapshot.TradeStatus == TradeStatus.Halt || this.ChangePctSource.Count == 0)
            {
                return;
            }
            // Snapshots are kept per code by matching both product and market code, so a later
            // spread or ratio can combine the two legs.
            if (this.LongCode != null && snapshot.ProdCode == this.LongCode.ProdCode && snapshot.MarketCode == this.LongCode.MarketCode)
            {
                this.LongSnapShot = snapshot;
            }
            if (this.ShortCode != null && snapshot.ProdCode == this.ShortCode.ProdCode && snapshot.MarketCode == this.ShortCode.MarketCode)
            {
                this.ShortSnapShot = snapshot;
            }
            decimal value = 0;
            // Single variety uses the price of the incoming snapshot itself; the other types
            // combine the stored long and short snapshots.
            if (CycleDataType == SeasonalCycleDataType.SingleVariety)
            {
                value = snapshot.LastPrice;
            }
            else
            {
                // Both legs are needed, and a zero long price also stops the update, so one leg
                // alone never produces a value.
                if (this.LongSnapShot == null || this.ShortSnapShot == null || 0 == this.LongSnapShot.LastPrice)
                {
                    return;
                }
                if (CycleDataType == SeasonalCycleDataType.VaritetySpread)
                {
                    value = this.LongSnapShot.LastPrice - this.ShortSnapShot.LastPrice;
                }
                else if (CycleDataType == SeasonalCycleDataType.VaritetyRatio)
                {
                    // A zero short price gives 0 instead of a division by zero.
                    value = this.ShortSnapShot.LastPrice == 0 ? 0 : (this.LongSnapShot.LastPrice / this.ShortSnapShot.LastPrice);
                }
            }
            // Example: PreClosePrice 4000 and value 4100 give (100*100)/4000 = 2.5 after rounding
            // to two places. A zero base skips the update.
            decimal prePrice = SeasonalCycle.PreClosePrice;
            if (0 != prePrice)
            {
                decimal changePct = Math.Round(((value - prePrice) * 100 / prePrice), 2);
                // In the calendar-year layout, the current month from the wall clock (not the
                // snapshot time) picks column month-1. The latest-12-month layout always puts the
                // current month in the last column, which matches InitChart's mapping.
                int month = DateTime.Now.Month - 1;
                // Only the first row is updated; InitChart adds rows starting from the last year
                // list, so this is the row labelled LastYears.
                StaticTableModel item = this.ChangePctSource.FirstOrDefault();
                if (item == null)
                {
                    return;
                }
                if (MonthType == MonthType.Lately12Month)
                {
                    month = item.MonthChangePctColumns.Length - 1;
                }
                // The row gets a new array instead of a write into the old one. An array element
                // write raises no change notice, so only replacing the property value can make the
                // cell bindings and the background converter read it again.
                string[] itmes = new string[item.MonthChangePctColumns.Length];
                for (int i = 0; i < item.MonthChangePctColumns.Length; i++)
                {
                    itmes[i] = item.MonthChangePctColumns[i];
                }
                itmes[month] = $"{changePct}%";
                item.MonthChangePctColumns = itmes;
            }

        }
        /// <summary>
        /// Splits the width left after 125 pixels over twelve columns: a width of 1241 gives
        /// (1241-125)/12 = 93, the registered default.
        /// </summary>
        private void QuaberixQuoteSeasonalCycleStaticTable_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.DataCellWidth = ((this.ActualWidth - 125) / 12);
        }
        #region QUABERIX.IComponent接口
        /// <summary>
        /// Runs once the component content exists, which is when the template's grid can be found.
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            this.BindingData();
        }
        protected override void OnComponentActived(RoutedEventArgs e)
        {
            base.OnComponentActived(e);
        }

        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            base.OnComponentDeactived(e);
        }

        #endregion
        /// <summary>
        /// Fills YearList with row labels: years=3 and lastYears=Y give Y, Y-1, Y-2 and then the
        /// average label, which lines up with the average row added last to ChangePctSource.
        /// </summary>
        private void InitDataCellWidth(int years, int lastYears)
        {
            this.YearList = new ObservableCollection<string>();
            for (int i = 0; i < years; i++)
            {
                this.YearList.Add((lastYears - i).ToString());
            }
            this.YearList.Add("平均");
        }

        //年周期列表
        public async void InitData(SeasonalCycleParamsModel param)
        {
            // The fields are set first because InitChart and ReceiveQuote read Years, MonthType
            // and CycleDataType.
            this.CycleDataType = param.DataType;
            this.Years = param.LastYears;
            this.MonthType = param.MonthType;
            bool isLongEnable = true;
            bool isShortEnable = true;
            try
            {
                // An unchanged long code (by QuoteCode's == operator) keeps its subscription and
                // is not subscribed again; a changed one is unsubscribed first.
                if (this.LongCode != null)
                {
                    if (this.LongCode == param.LongStock)
                    {
                        isLongEnable = false;
                    }
                    else
                    {
                        await QuoteUtil.UnSubscribeQuote(this, this.LongCode.ProdCode, this.LongCode.MarketCode);
                    }
                }
                // Single-variety data needs no short leg, so any short subscription is dropped.
                // For spread and ratio, an unchanged short code is kept as is.
                if (param.DataType != SeasonalCycleDataType.VaritetyRatio && param.DataType != SeasonalCycleDataType.VaritetySpread)
                {
                    if (this.ShortCode != null)
                    {
                        await QuoteUtil.UnSubscribeQuote(this, this.ShortCode.ProdCode, this.ShortCode.MarketCode);
                    }
                    isShortEnable = false;
                }
                else if (this.ShortCode != null)
                {
                    if (this.ShortCode == param.ShortStock)
                    {
                        isShortEnable = false;
                    }
                    else
                    {
                        await QuoteUtil.UnSubscribeQuote(this, this.ShortCode.ProdCode, this.ShortCode.MarketCode);
                    }
                }

                // The codes are replaced even when no subscribe follows, so ShortCode holds
                // param.ShortStock for single-variety data too, and ReceiveQuote may still store
                // its snapshots.
                this.LongCode = param.LongStock;
                this.ShortCode = param.ShortStock;
                this.InitMonthList(param);
                // InitChart is async void and not awaited. It returns at its first await, so the
                // subscriptions below can start before the table is filled, and its exceptions are
                // not caught by this try block.
                this.InitChart(param);
                if (isLongEnable)
                {
                    // A null LongStock throws here and lands in the catch below, leaving the new
                    // codes stored but not subscribed.
                    QuoteUtil.SubscribeQuote(this, this.LongCode.ProdCode, this.LongCode.MarketCode);
                }
                if (isShortEnable)
                {
                    QuoteUtil.SubscribeQuote(this, this.ShortCode.ProdCode, this.ShortCode.MarketCode);
                }
            }
            catch (Exception ex)
            {
                QuoteAdapterLogger.Logger.LogException(ex, "返回应答异常", HSLogLevel.Error);
            }

        }

        /// <summary>
        /// When the helper returns nothing, MonthList keeps its previous contents.
        /// DataControl_SelectedCellsChanged indexes it by column, so it needs an entry for each
        /// month column.
        /// </summary>
        private void InitMonthList(SeasonalCycleParamsModel param)
        {
            var itemCount = SeasonalCycleHelper.InitMonthList(param.MonthType);
            if (itemCount == null || itemCount.Count == 0)
            {
                return;
            }
            this.MonthList = new ObservableCollection<string>();
            foreach (var item in itemCount)
            {
                this.MonthList.Add(item);
            }
        }

        /// <summary>
        /// Adds one blank row per year plus the average row (years=5 gives 6 rows), so the row
        /// count still fits the height set in InitChart.
        /// </summary>
        private void InitEmptyChart(int years)
        {
            this.ChangePctSource = new ObservableCollection<StaticTableModel>();
            for (int i = 0; i < years + 1; i++)
            {
                StaticTableModel item = new StaticTableModel();
                this.ChangePctSource.Add(item);
            }
        }

        //图表列表
        public async void InitChart(SeasonalCycleParamsModel param)
        {
            // Height example: Years=5 and the default ItemRowHeight of 22 give 6*22+10 = 142.
            // RectangleHeight is computed in integer arithmetic, (132-38)/6 = 15, before it
            // becomes a double.
            this.InitDataCellWidth(param.Years, param.LastYears);
            this.DataGridHeight = (param.Years + 1) * this.ItemRowHeight + 10;
            this.RectangleHeight = ((param.Years + 1) * 22 - 38) / 6;
            // Cancelling the previous source flags any earlier load still waiting on its worker
            // task, which then skips all updates when it resumes.
            if (this.multicastCancellation == null)
            {
                this.multicastCancellation = new CancellationTokenSource();
            }
            else
            {
                this.multicastCancellation.Cancel();
                this.multicastCancellation.Dispose();
                this.multicastCancellation = new CancellationTokenSource();
            }
            CancellationToken cancelToken = this.multicastCancellation.Token;


            // Loading runs on a worker task; the code after the await resumes on the captured
            // synchronization context (the UI thread when called from it), where it sets
            // dependency properties.
            List<List<SeasonalCycleModel>> makeUpDataList = await System.Threading.Tasks.Task.Run(() =>
            {
                return SeasonalCycleHelper.GetMakeUpDataListByYear(param, KLinePeriod.Day);
            });
            if (!cancelToken.IsCancellationRequested)
            {
                // A null or empty result leaves blank rows and keeps the previous MinChangePct and
                // MaxChangePct text, unlike the all-empty case below, which clears them.
                if (makeUpDataList == null || makeUpDataList.Count == 0)
                {
                    this.InitEmptyChart(param.Years);
                    return;
                }

                List<SeasonalCycleModel> itemList = new List<SeasonalCycleModel>();
                foreach (var item in makeUpDataList)
                {
                    itemList.AddRange(item);
                }
                if (itemList.Count == 0)
                {
                    this.InitEmptyChart(param.Years);
                    this.MaxChangePct = "";
                    this.MinChangePct = "";
                    return;
                }
                int nowYear = DateTime.Now.Year;
                // SeasonalCycle is only replaced for the current year; otherwise it keeps whatever
                // an earlier call set.
                if (this.Years == nowYear)
                {
                    this.SeasonalCycle = itemList.LastOrDefault();
                }

                // The extremes span every year and month, so the boundary values derived below are
                // shared by all rows.
                this.MaxChangePctValue = itemList.Max(e => e.ChangePct);
                this.MinChangePctValue = itemList.Min(e => e.ChangePct);
                this.MaxChangePct = this.MaxChangePctValue.ToString("F2");
                this.MinChangePct = this.MinChangePctValue.ToString("F2");
                this.SetFisrtAverageDownValue();
                this.SetFisrtAverageUpValue();
                this.ChangePctSource = new ObservableCollection<StaticTableModel>();
                // Rows are added from the last year list to the first, so the last list becomes
                // the top row. StaticTableModel must start with a MonthChangePctColumns array of
                // at least twelve slots, since indexes up to 11 are written.
                int itemNumber = makeUpDataList.Count();
                if (param.MonthType == MonthType.CalendarYear)
                {
                    for (int i = itemNumber - 1; i >= 0; i--)
                    {
                        StaticTableModel item = new StaticTableModel();
                        foreach (var model in makeUpDataList[i])
                        {
                            int month = model.DateTime.Month;
                            item.MonthChangePctColumns[month - 1] = model.ChangePct.ToString("F2") + "%";
                        }
                        this.ChangePctSource.Add(item);
                    }

                }
                else
                {
                    // The latest-12-month layout rotates months so the current month is the last
                    // column: with current month 4, month 5 goes to column 0, month 12 to column
                    // 7, month 1 to column 8 and month 4 to column 11.
                    for (int i = itemNumber - 1; i >= 0; i--)
                    {
                        StaticTableModel item = new StaticTableModel();
                        foreach (var model in makeUpDataList[i])
                        {
                            int month = model.DateTime.Month;
                            int nowMonth = DateTime.Now.Month;
                            int x = 0;
                            if (month > nowMonth)
                            {
                                x = month - nowMonth - 1;
                            }
                            else
                            {
                                x = month + 12 - nowMonth - 1;
                            }
                            item.MonthChangePctColumns[x] = model.ChangePct.ToString("F2") + "%";
                        }
                        this.ChangePctSource.Add(item);
                    }
                }

                // Appends the average row last, matching the average label at the end of YearList.
                this.IsShowMonthAverage(itemList, param.MonthType);
            }
            else
            {
                return;
            }

        }
        /// <summary>
        /// Groups by calendar month across every loaded year and writes each month's mean ChangePct
        /// into the same column layout as the year rows; for example, values 2 and -1 give 0.50%.
        /// Columns of months with no data are left untouched.
        /// </summary>
        private void IsShowMonthAverage(IEnumerable<SeasonalCycleModel> items, MonthType monthType)
        {
            var list = items.GroupBy(r => r.DateTime.Month).ToList();
            if (list == null || list.Count() == 0)
            {
                return;
            }
            var itemNumber = list.Count();
            StaticTableModel item = new StaticTableModel();
            if (monthType == MonthType.CalendarYear)
            {
                for (int i = 0; i < itemNumber; i++)
                {
                    foreach (var model in list[i])
                    {
                        int month = model.DateTime.Month;
                        var changePctAverage = list[i].Average(r => r.ChangePct);
                        item.MonthChangePctColumns[month - 1] = changePctAverage.ToString("F2") + "%";
                    }
                }
            }
            else
            {
                for (int i = 0; i < itemNumber; i++)
                {
                    foreach (var model in list[i])
                    {
                        int month = model.DateTime.Month;
                        int nowMonth = DateTime.Now.Month;
                        int x = 0;
                        if (month > nowMonth)
                        {
                            x = month - nowMonth - 1;
                        }
                        else
                        {
                            x = month + 12 - nowMonth - 1;
                        }
                        var changePctAverage = list[i].Average(r => r.ChangePct);
                        item.MonthChangePctColumns[x] = changePctAverage.ToString("F2") + "%";
                    }
                }
            }
            this.ChangePctSource.Add(item);
        }


        /// <summary>
        /// Down and up shades use the theme's text brushes at full, 0.8 and 0.6 opacity. The faded
        /// ones are clones, so setting Opacity does not alter the shared theme brush, while the
        /// full-strength ones share it. A missing resource leaves CommonColor or CellForeground
        /// null.
        /// </summary>
        private void SetPcrColor()
        {
            this.ThirdDownColor = SystemCommomStyle.TextDownBrush.Clone();
            this.ThirdDownColor.Opacity = 0.6;
            this.SecondDownColor = SystemCommomStyle.TextDownBrush.Clone();
            this.SecondDownColor.Opacity = 0.8;
            this.FirstDownColor = SystemCommomStyle.TextDownBrush;
            this.FirstUpColor = SystemCommomStyle.TextUpBrush;
            this.SecondUpColor = SystemCommomStyle.TextUpBrush.Clone();
            this.SecondUpColor.Opacity = 0.8;
            this.ThirdUpColor = SystemCommomStyle.TextUpBrush.Clone();
            this.ThirdUpColor.Opacity = 0.6;
            this.CommonColor = Application.Current.TryFindResource("SCTableCommonBackground") as SolidColorBrush;
            this.CellForeground = Application.Current.TryFindResource("SCTableCellForeground") as SolidColorBrush;
        }

        /// <summary>
        /// Thirds of the negative extreme: a MinChangePctValue of -6 gives -2 and -4.
        /// </summary>
        private void SetFisrtAverageDownValue()
        {
            this.FirstDownValue = this.MinChangePctValue / 3;
            this.SecondDownValue = this.MinChangePctValue * 2 / 3;
        }

        /// <summary>
        /// The same split on the positive side: a MaxChangePctValue of 9 gives 3 and 6.
        /// </summary>
        private void SetFisrtAverageUpValue()
        {
            this.FirstUpValue = this.MaxChangePctValue / 3;
            this.SecondUpValue = this.MaxChangePctValue * 2 / 3;
        }

        //绑定数据
        private void BindingData()
        {
            // Needs the template applied; without the named grid nothing is hooked, no columns are
            // built and DataControl stays null.
            this.DataControl = VisualTreeOper.FindFirstVisualChild<DataGrid>(this, "cycleDataGrid");
            if (this.DataControl == null)
            {
                return;
            }
            this.DataControl.SelectedCellsChanged += new SelectedCellsChangedEventHandler(this.DataControl_SelectedCellsChanged);
            // Colours are set before the columns are built because SetDataGridColumnStyle copies
            // CellForeground into each template at that moment.
            this.SetPcrColor();
            this.SetDataGridColumnStyle();
        }

        //修改涨跌幅背景色
        private void SetDataGridColumnStyle()
        {
            // Inserts the twelve month columns at display positions 0 to 11, ahead of any columns
            // the template already declares; DataControl_SelectedCellsChanged relies on this to
            // map a DisplayIndex to a month.
            for (int i = 0; i < 12; i++)
            {
                DataGridTemplateColumn column = new DataGridTemplateColumn();
                //创建要绑定的模板
                FrameworkElementFactory textBlockFactory = new FrameworkElementFactory(typeof(TextBlock));
                //绑定要显示的值
                textBlockFactory.SetBinding(TextBlock.TextProperty, new Binding
                {
                    Path = new PropertyPath($"MonthChangePctColumns[{i}]")
                });
                //改变背景色
                textBlockFactory.SetBinding(TextBlock.BackgroundProperty, new Binding
                {
                    Path = new PropertyPath($"MonthChangePctColumns[{i}]"),
                    Converter = new ChangePctBackgroundConverter(this)
                });
                // The cell width follows DataCellWidth through a two-way binding to this control,
                // so resizing the control resizes every cell.
                textBlockFactory.SetBinding(TextBlock.WidthProperty, new Binding
                {
                    Path = new PropertyPath("DataCellWidth"),
                    Mode = BindingMode.TwoWay,
                    Source = this
                });
                //设置显示模式
                textBlockFactory.SetValue(TextBlock.HeightProperty, 22.0);
                // The foreground is a value fixed now, not a binding, so a later CellForeground
                // change does not reach cells built from this template.
                textBlockFactory.SetValue(TextBlock.ForegroundProperty, this.CellForeground);
                textBlockFactory.SetValue(TextBlock.HorizontalAlignmentProperty, HorizontalAlignment.Center);
                textBlockFactory.SetValue(TextBlock.VerticalAlignmentProperty, VerticalAlignment.Center);
                textBlockFactory.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Center);

                textBlockFactory.SetValue(TextBlock.PaddingProperty, new Thickness(0, 2, 0, 0));
                DataTemplate dataTemplate = new DataTemplate { VisualTree = textBlockFactory };
                column.CellTemplate = dataTemplate;
                this.DataControl.Columns.Insert(i, column);
            }

        }

        /// <summary>
        /// DataGridCellInfo is a struct, so with no selection FirstOrDefault gives a default whose
        /// Column is null, and the handler returns.
        /// </summary>
        private void DataControl_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            var cell = this.DataControl.SelectedCells.FirstOrDefault();
            if (cell.Column == null || this.MonthList == null)
            {
                return;
            }
            int columnIndex = cell.Column.DisplayIndex;
            var item = cell.Item as StaticTableModel;
            if (item == null)
            {
                return;
            }
            // A null cell or one equal to the placeholder string compared here does not select a
            // month.
            string value = item.MonthChangePctColumns[columnIndex];
            if (value == null || value == "⠀")
            {
                return;
            }
            // The property callback already publishes on a change. This call also publishes when
            // the same month is picked again, where the callback does not fire, so a changed month
            // is published twice.
            this.SelectedMonth = this.MonthList[columnIndex];
            UcfContext.EventAggregator.Publish(this.SelectedMonth);
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("HSG582", new KeyValuePair<string, object>("Month", (this.SelectedMonth) ?? ""), new KeyValuePair<string, object>("Code", (GetMonthProdCode()) ?? ""));
        }
        /// <summary>
        /// Joins "ProdCode.MarketCode" with commas for each code that has a product code, e.g.
        /// "A.X,B.Y" for two legs, or returns an empty string when neither has one.
        /// </summary>
        private string GetMonthProdCode()
        {
            List<string> paramNames = new List<string>();
            if (this.LongCode != null && !string.IsNullOrEmpty(LongCode.ProdCode))
            {
                paramNames.Add(this.LongCode.ProdCode + "." + this.LongCode.MarketCode);
            }
            if (this.ShortCode != null && !string.IsNullOrEmpty(ShortCode.ProdCode))
            {
                paramNames.Add(this.ShortCode.ProdCode + "." + this.ShortCode.MarketCode);
            }
            return string.Join(",", paramNames) ?? "";
        }
        /// <summary>
        /// Undoes the constructor's subscriptions and the quote subscriptions, without awaiting the
        /// unsubscribe calls. Clearing SeasonalCycle makes any snapshot already queued on the
        /// dispatcher return without updating.
        /// </summary>
        public void Dispose()
        {
            UcfContext.EventAggregator.Unsubscribe(this);
            if (LongCode != null)
            {
                QuoteUtil.UnSubscribeQuote(this, LongCode.ProdCode, LongCode.MarketCode);
            }
            if (ShortCode != null)
            {
                QuoteUtil.UnSubscribeQuote(this, ShortCode.ProdCode, ShortCode.MarketCode);
            }
            QuaberixContext.QuoteAdapter.OnPublished -= QuoteAdapter_OnPublished;
            this.SeasonalCycle = null;
        }
        /// <summary>
        /// On a theme change the brushes are rebuilt and every row gets a copy of its array, so the
        /// background bindings re-evaluate with the new colours.
        /// </summary>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            this.SetPcrColor();
            if (this.ChangePctSource == null)
            {
                return;
            }
            foreach (var item in this.ChangePctSource)
            {
                item.MonthChangePctColumns = item.MonthChangePctColumns.ToArray();
            }
        }
    }
}
