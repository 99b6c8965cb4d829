/*
 * Shows a grid of correlation values between a list of row varieties and a list of column
 * varieties. InitData swaps in the new lists and rebuilds the DataTable layout. It then either
 * reuses a cached table stored under the current template's name, or runs UpdateCorrelation on a
 * worker thread. That method loads K-line data for each distinct variety in parallel, matches
 * closing prices by date, and writes formatted values into DataSource before caching copies. A
 * DispatcherTimer and changes to the date and period properties start new computations; each one
 * cancels the previous one through a shared CancellationTokenSource. Cell selection raises a
 * routed event and writes the selected indices back into the template.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using System.Windows.Threading;

namespace QUABERIX.Component.Quote;

/// <summary>
/// The control template must supply a DataGrid named PART_dataGrid; OnComponentContentInitialized
/// throws when it cannot find one.
/// </summary>
[TemplatePart(Name = "PART_dataGrid", Type = typeof(DataGrid))]
public class QuaberixQuoteCorrelationMatrix : ComponentBase, IDisposable, IHandle<ThemeChangedMessage>
{
	/// <summary>
	/// Static, so every instance locks the same object while InitData and Dispose replace the
	/// contents of the variety lists.
	/// </summary>
	private static readonly object sync;

	/// <summary>
	/// Keyed by template name. Item1 is when the values were computed, Item2 and Item3 are copies
	/// of the row and column varieties, and Item4 is a copy of the table. An entry is reused only
	/// while it is younger than AnalyzeHelper.RefreshInterval and its varieties match the current
	/// ones.
	/// </summary>
	private Dictionary<string, Tuple<DateTime, List<CorrelationVariety>, List<CorrelationVariety>, DataTable>> matrixDataloaded;

	/// <summary>
	/// Stays null until the template is applied, so DataCellWidthPropertyChanged and UpdateUISize
	/// do nothing before then.
	/// </summary>
	private DataGrid correlationMatrixDataGrid;

	private List<CorrelationVariety> _rowVarieties;

	private List<CorrelationVariety> _columnVarieties;

	/// <summary>
	/// Set while code writes Period, DateType, StartDate or EndDate itself, so the resulting
	/// DatePropertyChanged calls return without starting a refresh.
	/// </summary>
	private bool bDataSourceInitEnable;

	/// <summary>
	/// Row of the selected cell. It is restored after each load and saved into the template.
	/// </summary>
	private int _currentRowIndex;

	private int _currentColumnIndex;

	/// <summary>
	/// Replaced for every computation. UpdateCorrelation checks its token after each fetch and
	/// skips writing results once it is cancelled.
	/// </summary>
	private CancellationTokenSource tokenSource;

	/// <summary>
	/// The most recent worker started by InitData or RefreshCorrelation; InitData waits for it
	/// before swapping lists.
	/// </summary>
	private Task updateTask;

	/// <summary>
	/// Started only for template-backed matrices (InitData) and after a refresh that was not
	/// cancelled.
	/// </summary>
	private DispatcherTimer refreshTimer;

	/// <summary>
	/// Sized rows by columns. NaN marks a cell with too little data; the table shows
	/// NullDisplayString for it.
	/// </summary>
	private double[,] correlationData;

	public static readonly DependencyProperty DataCellWidthProperty;

	public static readonly DependencyProperty DataCellMinWidthProperty;

	public static readonly DependencyProperty DataCellMaxWidthProperty;

	public static readonly DependencyProperty DataCellHeightProperty;

	public static readonly DependencyProperty DataGridMaxHeightProperty;

	/// <summary>
	/// Changes to Period, DateType, StartDate and EndDate all go through DatePropertyChanged and
	/// can trigger a recomputation.
	/// </summary>
	public static readonly DependencyProperty PeriodProptery;

	public static readonly DependencyProperty DateTypeProptery;

	public static readonly DependencyProperty PeriodSourceProptery;

	public static readonly DependencyProperty StartDateProptery;

	public static readonly DependencyProperty EndDateProptery;

	public static readonly DependencyProperty IsCustomDateProptery;

	public static readonly DependencyProperty DateTypeSourceProptery;

	public static readonly DependencyProperty ExportDataCommandProperty;

	public static readonly DependencyProperty ExportImgCommandProperty;

	public static readonly RoutedEvent MatrixCellSelectedEvent;

	public static readonly RoutedEvent MatrixInitCompleteEvent;

	/// <summary>
	/// When a handler is attached, the select-all command asks it for the new varieties instead of
	/// opening the built-in VarietySelectorWindow.
	/// </summary>
	public event CorrelationVarietySelect OnCorrelationVarietySelect;

	/// <summary>
	/// Set by InitData(template). Its Name is the cache key, and UpdateTemplate writes the
	/// selection and date settings back into it.
	/// </summary>
	public CorrelationAnalyzeTemplate CurrentTemplate { get; private set; }

	public DateTime CurrentDate
	{
		get
		{
			return GetValue(() => CurrentDate);
		}
		set
		{
			SetValue(() => CurrentDate, value);
		}
	}

	/// <summary>
	/// Replaced, not edited, when the matrix layout changes, so the grid's ItemsSource has to be
	/// assigned again afterwards.
	/// </summary>
	public DataTable DataSource { get; private set; }

	public ObservableCollection<string> RowHeaders
	{
		get
		{
			return GetValue(() => RowHeaders);
		}
		set
		{
			SetValue(() => RowHeaders, value);
		}
	}

	/// <summary>
	/// Only ever flipped, never set to a chosen value, so listeners react to the change
	/// notification rather than to the value.
	/// </summary>
	public bool DataSourceChanged
	{
		get
		{
			return GetValue(() => DataSourceChanged);
		}
		set
		{
			SetValue(() => DataSourceChanged, value);
		}
	}

	/// <summary>
	/// Text shown in cells that have no computed value.
	/// </summary>
	public string NullDisplayString { get; set; }

	/// <summary>
	/// Usually written by UpdateUISize. Its change callback applies the value to every grid column,
	/// clamped to DataCellMinWidth.
	/// </summary>
	public double DataCellWidth
	{
		get
		{
			return (double)GetValue(DataCellWidthProperty);
		}
		set
		{
			SetValue(DataCellWidthProperty, value);
		}
	}

	public double DataCellMinWidth
	{
		get
		{
			return (double)GetValue(DataCellMinWidthProperty);
		}
		set
		{
			SetValue(DataCellMinWidthProperty, value);
		}
	}

	public double DataCellMaxWidth
	{
		get
		{
			return (double)GetValue(DataCellMaxWidthProperty);
		}
		set
		{
			SetValue(DataCellMaxWidthProperty, value);
		}
	}

	public double DataCellHeight
	{
		get
		{
			return (double)GetValue(DataCellHeightProperty);
		}
		set
		{
			SetValue(DataCellHeightProperty, value);
		}
	}

	public double DataGridMaxHeight
	{
		get
		{
			return (double)GetValue(DataGridMaxHeightProperty);
		}
		set
		{
			SetValue(DataGridMaxHeightProperty, value);
		}
	}

	public KLinePeriod Period
	{
		get
		{
			return (KLinePeriod)GetValue(PeriodProptery);
		}
		set
		{
			SetValue(PeriodProptery, value);
		}
	}

	public AnalyzeDateType DateType
	{
		get
		{
			return (AnalyzeDateType)GetValue(DateTypeProptery);
		}
		set
		{
			SetValue(DateTypeProptery, value);
		}
	}

	public ObservableCollection<KLinePeriod> PeriodSource
	{
		get
		{
			return (ObservableCollection<KLinePeriod>)GetValue(PeriodSourceProptery);
		}
		set
		{
			SetValue(PeriodSourceProptery, value);
		}
	}

	public DateTime StartDate
	{
		get
		{
			return (DateTime)GetValue(StartDateProptery);
		}
		set
		{
			SetValue(StartDateProptery, value);
		}
	}

	public DateTime EndDate
	{
		get
		{
			return (DateTime)GetValue(EndDateProptery);
		}
		set
		{
			SetValue(EndDateProptery, value);
		}
	}

	public bool IsCustomDate
	{
		get
		{
			return (bool)GetValue(IsCustomDateProptery);
		}
		set
		{
			SetValue(IsCustomDateProptery, value);
		}
	}

	public ObservableCollection<AnalyzeDateType> DateTypeSource
	{
		get
		{
			return (ObservableCollection<AnalyzeDateType>)GetValue(DateTypeSourceProptery);
		}
		set
		{
			SetValue(DateTypeSourceProptery, value);
		}
	}

	public ICommand ExportDataCommand
	{
		get
		{
			return (ICommand)GetValue(ExportDataCommandProperty);
		}
		set
		{
			SetValue(ExportDataCommandProperty, value);
		}
	}

	public ICommand ExportImgCommand
	{
		get
		{
			return (ICommand)GetValue(ExportImgCommandProperty);
		}
		set
		{
			SetValue(ExportImgCommandProperty, value);
		}
	}

	[Description("矩阵单元格选中事件")]
	public event QuaberixQuoteMatrixEventHandler MatrixCellSelected
	{
		add
		{
			AddHandler(MatrixCellSelectedEvent, value);
		}
		remove
		{
			RemoveHandler(MatrixCellSelectedEvent, value);
		}
	}

	/// <summary>
	/// Raised from CorrelationMatrixDataGrid_SelectedCellsChanged with the aligned K-line lists of
	/// the chosen row and column.
	/// </summary>
	protected virtual void OnMatrixCellSelected(QuaberixQuoteCorrelationEventArgs args)
	{
		RaiseEvent(args);
	}

	[Description("矩阵初始化完成")]
	public event RoutedEventHandler MatrixInitComplete
	{
		add
		{
			AddHandler(MatrixInitCompleteEvent, value);
		}
		remove
		{
			RemoveHandler(MatrixInitCompleteEvent, value);
		}
	}

	protected virtual void OnMatrixInitCompleted(RoutedEventArgs args)
	{
		RaiseEvent(args);
	}

	/// <summary>
	/// Registers defaults: cells 80 wide (72 minimum, 180 maximum) and 22 high, unlimited grid
	/// height, daily period and a three-month range. The StartDate and EndDate defaults are
	/// DateTime.Now at the moment the type is initialised.
	/// </summary>
	static QuaberixQuoteCorrelationMatrix()
	{
		sync = new object();
		DataCellWidthProperty = DependencyProperty.Register("DataCellWidth", typeof(double), typeof(QuaberixQuoteCorrelationMatrix), new PropertyMetadata(80.0, DataCellWidthPropertyChanged));
		DataCellMinWidthProperty = DependencyProperty.Register("DataCellMinWidth", typeof(double), typeof(QuaberixQuoteCorrelationMatrix), new PropertyMetadata(72.0));
		DataCellMaxWidthProperty = DependencyProperty.Register("DataCellMaxWidth", typeof(double), typeof(QuaberixQuoteCorrelationMatrix), new PropertyMetadata(180.0));
		DataCellHeightProperty = DependencyProperty.Register("DataCellHeight", typeof(double), typeof(QuaberixQuoteCorrelationMatrix), new PropertyMetadata(22.0));
		DataGridMaxHeightProperty = DependencyProperty.Register("DataGridMaxHeight", typeof(double), typeof(QuaberixQuoteCorrelationMatrix), new PropertyMetadata(double.PositiveInfinity));
		PeriodProptery = DependencyProperty.Register("Period", typeof(KLinePeriod), typeof(QuaberixQuoteCorrelationMatrix), new PropertyMetadata(KLinePeriod.Day, DatePropertyChanged));
		DateTypeProptery = DependencyProperty.Register("DateType", typeof(AnalyzeDateType), typeof(QuaberixQuoteCorrelationMatrix), new PropertyMetadata(AnalyzeDateType.ThreeMonth, DatePropertyChanged));
		PeriodSourceProptery = DependencyProperty.Register("PeriodSource", typeof(ObservableCollection<KLinePeriod>), typeof(QuaberixQuoteCorrelationMatrix), new PropertyMetadata(null));
		StartDateProptery = DependencyProperty.Register("StartDate", typeof(DateTime), typeof(QuaberixQuoteCorrelationMatrix), new PropertyMetadata(DateTime.Now, DatePropertyChanged));
		EndDateProptery = DependencyProperty.Register("EndDate", typeof(DateTime), typeof(QuaberixQuoteCorrelationMatrix), new PropertyMetadata(DateTime.Now, DatePropertyChanged));
		IsCustomDateProptery = DependencyProperty.Register("IsCustomDate", typeof(bool), typeof(QuaberixQuoteCorrelationMatrix), new PropertyMetadata(false));
		DateTypeSourceProptery = DependencyProperty.Register("DateTypeSource", typeof(ObservableCollection<AnalyzeDateType>), typeof(QuaberixQuoteCorrelationMatrix), new PropertyMetadata(null));
		ExportDataCommandProperty = DependencyProperty.Register("ExportDataCommand", typeof(ICommand), typeof(QuaberixQuoteCorrelationMatrix), new PropertyMetadata(null));
		ExportImgCommandProperty = DependencyProperty.Register("ExportImgCommand", typeof(ICommand), typeof(QuaberixQuoteCorrelationMatrix), new PropertyMetadata(null));
		MatrixCellSelectedEvent = EventManager.RegisterRoutedEvent("MatrixCellSelected", RoutingStrategy.Bubble, typeof(QuaberixQuoteMatrixEventHandler), typeof(QuaberixQuoteCorrelationMatrix));
		MatrixInitCompleteEvent = EventManager.RegisterRoutedEvent("MatrixInitComplete", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(QuaberixQuoteCorrelationMatrix));
		FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteCorrelationMatrix), new FrameworkPropertyMetadata(typeof(QuaberixQuoteCorrelationMatrix)));
	}

	/// <summary>
	/// Subscribes to the event aggregator, the template manager singleton and SizeChanged; Dispose
	/// removes these subscriptions. Both selector lists are filled here, and only ExportDataCommand
	/// is assigned.
	/// </summary>
	public QuaberixQuoteCorrelationMatrix()
	{
		matrixDataloaded = new Dictionary<string, Tuple<DateTime, List<CorrelationVariety>, List<CorrelationVariety>, DataTable>>();
		tokenSource = new CancellationTokenSource();
		NullDisplayString = "--";
		_rowVarieties = new List<CorrelationVariety>();
		_columnVarieties = new List<CorrelationVariety>();
		DataSource = new DataTable();
		RowHeaders = new ObservableCollection<string>();
		PeriodSource = new ObservableCollection<KLinePeriod>();
		PeriodSource.Add(KLinePeriod.Day);
		PeriodSource.Add(KLinePeriod.Week);
		PeriodSource.Add(KLinePeriod.Month);
		DateTypeSource = new ObservableCollection<AnalyzeDateType>();
		DateTypeSource.Add(AnalyzeDateType.ThreeMonth);
		DateTypeSource.Add(AnalyzeDateType.SixMonth);
		DateTypeSource.Add(AnalyzeDateType.OneYear);
		DateTypeSource.Add(AnalyzeDateType.ThreeYear);
		DateTypeSource.Add(AnalyzeDateType.YearToDate);
		DateTypeSource.Add(AnalyzeDateType.CustomDate);
		refreshTimer = new DispatcherTimer();
		refreshTimer.Tick += refreshTimer_Tick;
		base.SizeChanged += UserControl_SizeChanged;
		UcfContext.EventAggregator.Subscribe(this);
		CurrentDate = DateTime.Now.Date;
		ExportDataCommand = new RelayCommand(ExportData);
		CorrelationTemplateManager.Instance.OnTemplateRenamed += CorrelationTemplateManager_OnTemplateRenamed;
		CorrelationTemplateManager.Instance.OnTemplateRemoved += CorrelationTemplateManager_OnTemplateRemoved;
	}

	/// <summary>
	/// Example: a new width of 60 with a minimum of 72 shows the horizontal scrollbar and sets
	/// every column to 72, while the property itself keeps 60. A width of 72 or more hides the
	/// scrollbar and is applied as it is.
	/// </summary>
	private static void DataCellWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		QuaberixQuoteCorrelationMatrix quaberixQuoteCorrelationMatrix = d as QuaberixQuoteCorrelationMatrix;
		if (quaberixQuoteCorrelationMatrix == null || quaberixQuoteCorrelationMatrix.correlationMatrixDataGrid == null)
		{
			return;
		}
		double cellWidth = (double)e.NewValue;
		if (cellWidth < quaberixQuoteCorrelationMatrix.DataCellMinWidth)
		{
			quaberixQuoteCorrelationMatrix.correlationMatrixDataGrid.HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
			cellWidth = quaberixQuoteCorrelationMatrix.DataCellMinWidth;
		}
		else
		{
			quaberixQuoteCorrelationMatrix.correlationMatrixDataGrid.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
		}
		foreach (DataGridColumn column in quaberixQuoteCorrelationMatrix.correlationMatrixDataGrid.Columns)
		{
			column.Width = cellWidth;
		}
	}

	private static void DatePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		if (d is QuaberixQuoteCorrelationMatrix quaberixQuoteCorrelationMatrix)
		{
			quaberixQuoteCorrelationMatrix.HandleDateChanged();
		}
	}

	/// <summary>
	/// Records the loaded rows, columns, period and date range as one behaviour entry.
	/// </summary>
	private void Behavior_InitTemplate()
	{
		QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("CorrelationTemplate_Load", new KeyValuePair<string, object>("Variety1", RowVarieties() ?? ""), new KeyValuePair<string, object>("Variety2", ColumnVarieties() ?? ""), new KeyValuePair<string, object>("Period", PeriodString() ?? ""), new KeyValuePair<string, object>("Date", DateString() ?? ""));
	}

	/// <summary>
	/// Returns an empty string for any DateType value not listed. The custom case joins both dates
	/// as yyyy-MM-dd.
	/// </summary>
	private string DateString()
	{
		string result = string.Empty;
		switch (DateType)
		{
		case AnalyzeDateType.OneYear:
			result = "近1年";
			break;
		case AnalyzeDateType.SixMonth:
			result = "近6月";
			break;
		case AnalyzeDateType.ThreeMonth:
			result = "近3月";
			break;
		case AnalyzeDateType.ThreeYear:
			result = "近3年";
			break;
		case AnalyzeDateType.YearToDate:
			result = "今年以来";
			break;
		case AnalyzeDateType.CustomDate:
			result = "自定义:" + StartDate.ToString("yyyy-MM-dd") + "-" + EndDate.ToString("yyyy-MM-dd");
			break;
		}
		return result;
	}

	/// <summary>
	/// Returns an empty string for any period other than day, week or month.
	/// </summary>
	private string PeriodString()
	{
		string result = string.Empty;
		switch (Period)
		{
		case KLinePeriod.Day:
			result = "日";
			break;
		case KLinePeriod.Week:
			result = "周";
			break;
		case KLinePeriod.Month:
			result = "月";
			break;
		}
		return result;
	}

	/// <summary>
	/// Joins each row variety as ProdCode.MarketCode with ";" between them; for example codes A and
	/// B in markets M and N give "A.M;B.N". It returns empty when there are no rows.
	/// </summary>
	internal string RowVarieties()
	{
		if (_rowVarieties == null || _rowVarieties.Count <= 0)
		{
			return string.Empty;
		}
		IEnumerable<string> values = _rowVarieties.Select((CorrelationVariety p) => p.ProdCode + "." + p.MarketCode);
		return string.Join(";", values) ?? "";
	}

	internal string ColumnVarieties()
	{
		if (_columnVarieties == null || _columnVarieties.Count <= 0)
		{
			return string.Empty;
		}
		IEnumerable<string> values = _columnVarieties.Select((CorrelationVariety p) => p.ProdCode + "." + p.MarketCode);
		return string.Join(";", values) ?? "";
	}

	/// <summary>
	/// Binds the grid to the current DataSource view. It repurposes the grid's SelectAll command as
	/// the trigger for choosing varieties.
	/// </summary>
	protected override void OnComponentContentInitialized(RoutedEventArgs e)
	{
		base.OnComponentContentInitialized(e);
		correlationMatrixDataGrid = VisualTreeOper.FindFirstVisualChild<DataGrid>(this, "PART_dataGrid");
		if (correlationMatrixDataGrid == null)
		{
			throw new ArgumentNullException("找不到相关性矩阵的DataGrid控件");
		}
		correlationMatrixDataGrid.ItemsSource = DataSource.DefaultView;
		correlationMatrixDataGrid.SelectedCellsChanged += CorrelationMatrixDataGrid_SelectedCellsChanged;
		correlationMatrixDataGrid.CommandBindings.Add(new CommandBinding(ApplicationCommands.SelectAll, CommandBinding_Executed));
	}

	/// <summary>
	/// async void, so callers continue once the first await yields. The order is: stop the old
	/// load, swap the lists, check the cache, rebuild the table, then either compute or only
	/// reschedule the timer.
	/// </summary>
	public async void InitData(List<CorrelationVariety> rowVarieties, List<CorrelationVariety> columnVarieties)
	{
		if (rowVarieties == null || columnVarieties == null)
		{
			throw new ArgumentNullException("请先初始化行列查询商品");
		}
		// Cancels any load still running and waits for it to end before the lists are swapped, so
		// an older fetch cannot write its results into the new lists.
		tokenSource?.Cancel();
		while (updateTask != null && !updateTask.IsCompleted)
		{
			tokenSource?.Cancel();
			await Task.WhenAny(updateTask);
		}
		tokenSource?.Dispose();
		lock (sync)
		{
			_rowVarieties.Clear();
			_rowVarieties.AddRange(rowVarieties);
			_columnVarieties.Clear();
			_columnVarieties.AddRange(columnVarieties);
		}
		// If either saved index no longer fits the new lists, both are reset so the selection
		// falls back to the first cell.
		if (_currentColumnIndex >= _columnVarieties.Count || _currentRowIndex >= _rowVarieties.Count)
		{
			_currentColumnIndex = 0;
			_currentRowIndex = 0;
		}
		// Must run after the swap, because the cache check compares the cached copies with the new
		// lists.
		bool cacheHit = SetDataSourceFromMatrixDataLoaded(CurrentTemplate?.Name);
		DataTableFromVarietyInit(cacheHit);
		tokenSource = new CancellationTokenSource();
		CancellationToken token = tokenSource.Token;
		DateTime startDate = StartDate;
		DateTime endDate = EndDate;
		KLinePeriod period = Period;
		double refreshInterval = AnalyzeHelper.RefreshInterval;
		// A cache hit skips the fetch; the timer then waits only for the rest of the interval.
		// Example: with RefreshInterval 60000 ms and an entry 20000 ms old, the next refresh comes
		// after 40000 ms.
		if (cacheHit)
		{
			double fullInterval = AnalyzeHelper.RefreshInterval;
			DateTime now = DateTime.Now;
			refreshInterval = fullInterval - now.Subtract(matrixDataloaded[CurrentTemplate.Name].Item1).TotalMilliseconds;
		}
		else
		{
			updateTask = Task.Run(delegate
			{
				UpdateCorrelation(startDate, endDate, period, token);
			});
			await updateTask;
		}
		if (CurrentTemplate != null)
		{
			// When the remaining time is zero or negative, the full RefreshInterval is used
			// instead.
			refreshTimer.Interval = TimeSpan.FromMilliseconds((refreshInterval > 0.0) ? refreshInterval : AnalyzeHelper.RefreshInterval);
			refreshTimer.Start();
		}
	}

	/// <summary>
	/// 加载更新模版
	/// </summary>
	public void InitData(CorrelationAnalyzeTemplate template)
	{
		if (template == null)
		{
			return;
		}
		CurrentTemplate = template;
		// Both variety lists must be present; otherwise only CurrentTemplate changes and nothing
		// is reloaded.
		if (CurrentTemplate.ColumnVarieties != null && CurrentTemplate.RowVarieties != null)
		{
			refreshTimer.Stop();
			// Every property written below would otherwise start its own refresh. The call to
			// InitData at the end does the single load.
			bDataSourceInitEnable = true;
			Period = CurrentTemplate.Period;
			DateType = CurrentTemplate.DateType;
			HandleDateType();
			// Stored custom dates are parsed. If parsing fails, the start falls back to three
			// months before today and the end to today.
			if (DateType == AnalyzeDateType.CustomDate)
			{
				if (DateTime.TryParse(CurrentTemplate.StartDate, out var parsedStart))
				{
					StartDate = parsedStart;
				}
				else
				{
					DateTime now = DateTime.Now;
					now = now.AddMonths(-3);
					StartDate = now.Date;
				}
				if (DateTime.TryParse(CurrentTemplate.EndDate, out var parsedEnd))
				{
					EndDate = parsedEnd;
				}
				else
				{
					DateTime now = DateTime.Now;
					EndDate = now.Date;
				}
			}
			bDataSourceInitEnable = false;
			// Assigned before InitData so that its range check validates the template's saved
			// selection against the new lists.
			_currentColumnIndex = template.ColumnIndex;
			_currentRowIndex = template.RowIndex;
			InitData(CurrentTemplate.RowVarieties, CurrentTemplate.ColumnVarieties);
		}
	}

	/// <summary>
	/// Without a cache hit, this builds an empty table whose cells all hold NullDisplayString. With
	/// a hit, it takes the cached table as it is. Either way it rebinds the grid, resizes it and
	/// raises MatrixInitComplete.
	/// </summary>
	private void DataTableFromVarietyInit(bool fromMatrixDataloaded)
	{
		correlationMatrixDataGrid.ItemsSource = null;
		correlationMatrixDataGrid.SelectedCells.Clear();
		RowHeaders.Clear();
		if (!fromMatrixDataloaded)
		{
			DataSource = new DataTable();
			// DataTable column names must be unique, so a repeated ProdName gets its code
			// appended. Example: two varieties named "X" with codes c1 and c2 become columns "X"
			// and "X@c2@".
			_columnVarieties.ForEach(delegate(CorrelationVariety p)
			{
				string columnName = p.ProdName;
				if (DataSource.Columns.Contains(columnName))
				{
					columnName = columnName + "@" + p.ProdCode + "@";
				}
				DataSource.Columns.Add(columnName);
			});
			for (int i = 0; i < _rowVarieties.Count; i++)
			{
				string rowHeader = _rowVarieties[i].ProdName;
				if (RowHeaders.Contains(rowHeader))
				{
					rowHeader = rowHeader + "@" + _rowVarieties[i].ProdCode + "@";
				}
				RowHeaders.Add(rowHeader);
				DataSource.Rows.Add(DataSource.NewRow());
				for (int j = 0; j < _columnVarieties.Count; j++)
				{
					DataSource.Rows[i][j] = NullDisplayString;
				}
			}
		}
		else
		{
			// On a cache hit the row headers are the plain ProdName values, without the duplicate
			// suffix.
			_rowVarieties.ForEach(delegate(CorrelationVariety p)
			{
				RowHeaders.Add(p.ProdName);
			});
			DataSource = matrixDataloaded[CurrentTemplate.Name].Item4;
		}
		correlationMatrixDataGrid.ItemsSource = DataSource.DefaultView;
		UpdateUISize();
		RoutedEventArgs routedEventArgs = new RoutedEventArgs();
		routedEventArgs.RoutedEvent = MatrixInitCompleteEvent;
		OnMatrixInitCompleted(routedEventArgs);
		// Only the cached path restores the selection here. After a fresh computation,
		// UpdateCorrelation restores it through the dispatcher.
		if (fromMatrixDataloaded && _rowVarieties.Count > _currentRowIndex && _columnVarieties.Count > _currentColumnIndex)
		{
			// Clearing the current cell first makes the next assignment a change even when it
			// names the same cell again.
			correlationMatrixDataGrid.CurrentCell = default(DataGridCellInfo);
			correlationMatrixDataGrid.CurrentCell = new DataGridCellInfo(correlationMatrixDataGrid.Items[_currentRowIndex], correlationMatrixDataGrid.Columns[_currentColumnIndex]);
			if (!correlationMatrixDataGrid.SelectedCells.Contains(correlationMatrixDataGrid.CurrentCell))
			{
				correlationMatrixDataGrid.SelectedCells.Add(correlationMatrixDataGrid.CurrentCell);
			}
		}
	}

	/// <summary>
	/// The height is rows × DataCellHeight + 26. Example: 5 rows of 22 give 136. With ActualWidth
	/// 583, 5 columns and a height within DataGridMaxHeight, the width is (583 − 83) / 5 = 100.
	/// Since 100 is not below the minimum, 13 is added and the grid height becomes 149.
	/// </summary>
	private void UpdateUISize()
	{
		if (correlationMatrixDataGrid != null)
		{
			double contentHeight = DataSource.Rows.Count * DataCellHeight + 26.0;
			if (_columnVarieties.Count > 0)
			{
				// When the content is taller than DataGridMaxHeight, 96 is subtracted instead of
				// 83 before dividing the width among the columns.
				DataCellWidth = (base.ActualWidth - (double)((!(contentHeight > DataGridMaxHeight)) ? 83 : 96)) / (double)_columnVarieties.Count;
			}
			else
			{
				DataCellWidth = DataCellMaxWidth;
			}
			if (contentHeight < DataGridMaxHeight)
			{
				correlationMatrixDataGrid.Height = contentHeight + (double)((!(DataCellWidth < DataCellMinWidth)) ? 13 : 0);
			}
			else
			{
				correlationMatrixDataGrid.Height = contentHeight;
			}
		}
	}

	/// <summary>
	/// async void, started by any change to a date or period property, unless the flag shows the
	/// change came from code.
	/// </summary>
	private async void HandleDateChanged()
	{
		if (bDataSourceInitEnable)
		{
			return;
		}
		// HandleDateType writes StartDate and EndDate itself; the flag keeps those writes from
		// re-entering this method.
		bDataSourceInitEnable = true;
		HandleDateType();
		bDataSourceInitEnable = false;
		// A newer date change or timer tick cancels this refresh. In that case only the latest
		// caller records the behavior.
		if (await RefreshCorrelation())
		{
			Behavior_InitTemplate();
		}
	}

	/// <summary>
	/// Runs off the UI thread from InitData, HandleDateChanged and the timer tick.
	/// correlationData is reallocated on every call and sized from the current variety
	/// lists, so both lists must stay unchanged while the call runs.
	/// </summary>
	private void UpdateCorrelation(DateTime startDate, DateTime endDate, KLinePeriod period, CancellationToken token)
	{
		// Allocated before the empty check, so an empty list still leaves a zero-sized array for
		// RealTimeUpdateMatrixData to find.
		correlationData = new double[_rowVarieties.Count, _columnVarieties.Count];
		if (_rowVarieties.Count == 0 || _columnVarieties.Count == 0)
		{
			return;
		}
		// Union removes varieties that appear in both lists, so each distinct variety is fetched
		// once.
		List<CorrelationVariety> varieties = _rowVarieties.Union(_columnVarieties).ToList();
		// Each fetch fills the whole row and/or column of its variety. A cell whose other variety
		// has no data yet gets NaN and is recomputed when that variety's fetch fills its own line.
		Parallel.For(0, varieties.Count, delegate(int i)
		{
			List<KLineInfo> kLineInfos = CorrelationAnalyzeHelper.GetKLineInfos(varieties[i].ProdCode, varieties[i].MarketCode, period, startDate, endDate);
			if (!token.IsCancellationRequested)
			{
				// FindIndex returns only the first equal variety, so the same variety listed twice
				// in one list receives data at its first position only.
				int rowIndex = _rowVarieties.FindIndex((CorrelationVariety a) => a.Equals(varieties[i]));
				if (rowIndex >= 0)
				{
					_rowVarieties[rowIndex].Products = kLineInfos;
					RealTimeUpdateMatrixData(rowIndex, -1);
				}
				int columnIndex = _columnVarieties.FindIndex((CorrelationVariety a) => a.Equals(varieties[i]));
				if (columnIndex >= 0)
				{
					_columnVarieties[columnIndex].Products = kLineInfos;
					RealTimeUpdateMatrixData(-1, columnIndex);
				}
			}
		});
		if (!token.IsCancellationRequested)
		{
			// Posted to the UI thread at Render priority to restore the current cell; any
			// exception there is logged rather than thrown.
			base.Dispatcher.BeginInvoke(DispatcherPriority.Render, (Action)delegate
			{
				try
				{
					DataSourceChanged = !DataSourceChanged;
					correlationMatrixDataGrid.SelectedCells?.Clear();
					correlationMatrixDataGrid.CurrentCell = default(DataGridCellInfo);
					correlationMatrixDataGrid.CurrentCell = new DataGridCellInfo(correlationMatrixDataGrid.Items[_currentRowIndex], correlationMatrixDataGrid.Columns[_currentColumnIndex]);
					if (!correlationMatrixDataGrid.SelectedCells.Contains(correlationMatrixDataGrid.CurrentCell))
					{
						correlationMatrixDataGrid.SelectedCells.Add(correlationMatrixDataGrid.CurrentCell);
					}
				}
				catch (Exception exception)
				{
					QuoteLogger.Logger.LogException(exception);
				}
			});
			// Writes four decimal places, so 0.87654321 becomes "0.8765", and NaN becomes
			// NullDisplayString.
			for (int i = 0; i < _rowVarieties.Count; i++)
			{
				for (int j = 0; j < _columnVarieties.Count; j++)
				{
					if (double.IsNaN(correlationData[i, j]))
					{
						DataSource.Rows[i][j] = NullDisplayString;
					}
					else
					{
						DataSource.Rows[i][j] = correlationData[i, j].ToString("F4");
					}
				}
			}
			DataSourceChanged = !DataSourceChanged;
			// The cache holds copies so that later edits to the live lists or the table do not
			// change the cached entry.
			if (CurrentTemplate != null)
			{
				List<CorrelationVariety> rowCopies = _rowVarieties.Select(CopyVariety).ToList();
				List<CorrelationVariety> columnCopies = _columnVarieties.Select(CopyVariety).ToList();
				DataTable tableCopy = DataSource.Copy();
				Tuple<DateTime, List<CorrelationVariety>, List<CorrelationVariety>, DataTable> cacheEntry = new Tuple<DateTime, List<CorrelationVariety>, List<CorrelationVariety>, DataTable>(DateTime.Now, rowCopies, columnCopies, tableCopy);
				if (matrixDataloaded.ContainsKey(CurrentTemplate.Name))
				{
					matrixDataloaded[CurrentTemplate.Name] = cacheEntry;
				}
				else
				{
					matrixDataloaded.Add(CurrentTemplate.Name, cacheEntry);
				}
			}
		}
	}

	/// <summary>
	/// Copies the identifying fields and puts the source's K-lines into a new list. An empty or
	/// null source list gives an empty list.
	/// </summary>
	private static CorrelationVariety CopyVariety(CorrelationVariety source)
	{
		CorrelationVariety correlationVariety = new CorrelationVariety
		{
			ProdCode = source.ProdCode,
			ProdName = source.ProdName,
			MarketCode = source.MarketCode
		};
		correlationVariety.Products = new List<KLineInfo>();
		if (source.Products != null && source.Products.Count > 0)
		{
			correlationVariety.Products.AddRange(source.Products);
		}
		return correlationVariety;
	}

	/// <summary>
	/// Returns false for a missing name, a missing entry, an entry at least RefreshInterval old, or
	/// cached varieties that differ from the current lists in count, order or equality.
	/// </summary>
	private bool SetDataSourceFromMatrixDataLoaded(string templateName)
	{
		if (string.IsNullOrEmpty(templateName))
		{
			return false;
		}
		if (!matrixDataloaded.ContainsKey(templateName))
		{
			return false;
		}
		Tuple<DateTime, List<CorrelationVariety>, List<CorrelationVariety>, DataTable> tuple = matrixDataloaded[CurrentTemplate.Name];
		if (DateTime.Now.Subtract(tuple.Item1).TotalMilliseconds >= AnalyzeHelper.RefreshInterval)
		{
			return false;
		}
		if (!Compare(tuple.Item2, _rowVarieties) || !Compare(tuple.Item3, _columnVarieties))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// async void, because the timer's handler cannot await; the tick just starts a refresh.
	/// </summary>
	private async void refreshTimer_Tick(object sender, EventArgs e)
	{
		await RefreshCorrelation();
	}

	/// <summary>
	/// The timer is stopped during the refresh and restarted only after it completes, so ticks
	/// never overlap. Returns false when a newer refresh cancelled this one.
	/// </summary>
	private async Task<bool> RefreshCorrelation()
	{
		// Each refresh replaces the token source, so only the newest of overlapping refreshes
		// writes its results and restarts the timer.
		refreshTimer.Stop();
		tokenSource?.Cancel();
		tokenSource?.Dispose();
		tokenSource = new CancellationTokenSource();
		CancellationToken token = tokenSource.Token;
		DateTime startDate = StartDate;
		DateTime endDate = EndDate;
		KLinePeriod period = Period;
		updateTask = Task.Run(delegate
		{
			UpdateCorrelation(startDate, endDate, period, token);
		});
		await updateTask;
		if (token.IsCancellationRequested)
		{
			return false;
		}
		refreshTimer.Interval = TimeSpan.FromMilliseconds(AnalyzeHelper.RefreshInterval);
		refreshTimer.Start();
		return true;
	}

	/// <summary>
	/// Pass −1 as one index to recompute that variety's whole line. Example: (2, −1) fills row 2
	/// across every column, and (−1, 0) fills column 0 down every row.
	/// </summary>
	private void RealTimeUpdateMatrixData(int rowIndex, int columnIndex)
	{
		if (rowIndex >= 0 && columnIndex >= 0)
		{
			correlationData[rowIndex, columnIndex] = CorrelationValue(rowIndex, columnIndex);
			return;
		}
		if (rowIndex >= 0)
		{
			for (int i = 0; i < _columnVarieties.Count; i++)
			{
				correlationData[rowIndex, i] = CorrelationValue(rowIndex, i);
			}
			return;
		}
		if (columnIndex >= 0)
		{
			for (int j = 0; j < _rowVarieties.Count; j++)
			{
				correlationData[j, columnIndex] = CorrelationValue(j, columnIndex);
			}
		}
	}

	/// <summary>
	/// Checks run in this order. Missing data gives NaN. Fewer than 10 shared dates gives NaN. The
	/// same variety on both axes gives 1.0. A NaN from the helper becomes 0.0, so "0.0000" appears
	/// where "--" would mean too little data.
	/// </summary>
	private double CorrelationValue(int rowIndex, int columnIndex)
	{
		CorrelationVariety rowVariety = _rowVarieties[rowIndex];
		CorrelationVariety columnVariety = _columnVarieties[columnIndex];
		if (rowVariety.Products == null || rowVariety.Products.Count == 0 || columnVariety.Products == null || columnVariety.Products.Count == 0)
		{
			return double.NaN;
		}
		GetCommonKLineInfos(_rowVarieties[rowIndex].Products, _columnVarieties[columnIndex].Products, out var rowTemp, out var columnTemp);
		if (rowTemp.Count() < 10)
		{
			return double.NaN;
		}
		if (rowVariety.Equals(columnVariety))
		{
			return 1.0;
		}
		// Both lists come from GetCommonKLineInfos, so the i-th prices of the two series belong to
		// the same date.
		double correlation = CorrelationAnalyzeHelper.ComputeCorrelationValue(rowTemp.Select((KLineInfo a) => a.ClosePrice.ToDouble()).ToList(), columnTemp.Select((KLineInfo a) => a.ClosePrice.ToDouble()).ToList());
		if (!double.IsNaN(correlation))
		{
			return correlation;
		}
		return 0.0;
	}

	/// <summary>
	/// CustomDate only sets IsCustomDate and leaves StartDate and EndDate as they are. YearToDate
	/// starts on January 1 of the current year. The other ranges count back from today.
	/// </summary>
	private void HandleDateType()
	{
		IsCustomDate = DateType == AnalyzeDateType.CustomDate;
		switch (DateType)
		{
		case AnalyzeDateType.ThreeMonth:
		{
			DateTime now = DateTime.Now;
			now = now.AddMonths(-3);
			StartDate = now.Date;
			now = DateTime.Now;
			EndDate = now.Date;
			break;
		}
		case AnalyzeDateType.SixMonth:
		{
			DateTime now = DateTime.Now;
			now = now.AddMonths(-6);
			StartDate = now.Date;
			now = DateTime.Now;
			EndDate = now.Date;
			break;
		}
		case AnalyzeDateType.OneYear:
		{
			DateTime now = DateTime.Now;
			now = now.AddYears(-1);
			StartDate = now.Date;
			now = DateTime.Now;
			EndDate = now.Date;
			break;
		}
		case AnalyzeDateType.ThreeYear:
		{
			DateTime now = DateTime.Now;
			now = now.AddYears(-3);
			StartDate = now.Date;
			now = DateTime.Now;
			EndDate = now.Date;
			break;
		}
		case AnalyzeDateType.YearToDate:
		{
			DateTime now = DateTime.Now;
			StartDate = new DateTime(now.Year, 1, 1);
			now = DateTime.Now;
			EndDate = now.Date;
			break;
		}
		}
	}

	/// <summary>
	/// Copies the selected cell, period, date range and varieties into CurrentTemplate. Date
	/// strings are kept only for CustomDate. System templates are changed in memory but not passed
	/// to the manager.
	/// </summary>
	private void UpdateTemplate()
	{
		if (CurrentTemplate == null)
		{
			return;
		}
		CurrentTemplate.RowIndex = _currentRowIndex;
		CurrentTemplate.ColumnIndex = _currentColumnIndex;
		CurrentTemplate.Period = Period;
		CurrentTemplate.DateType = DateType;
		if (DateType == AnalyzeDateType.CustomDate)
		{
			CurrentTemplate.StartDate = StartDate.ToString("yyyy-MM-dd");
			CurrentTemplate.EndDate = EndDate.ToString("yyyy-MM-dd");
		}
		else
		{
			CurrentTemplate.StartDate = null;
			CurrentTemplate.EndDate = null;
		}
		CurrentTemplate.RowVarieties.Clear();
		CurrentTemplate.RowVarieties.AddRange(_rowVarieties);
		CurrentTemplate.ColumnVarieties.Clear();
		CurrentTemplate.ColumnVarieties.AddRange(_columnVarieties);
		if (!CurrentTemplate.IsSystem)
		{
			CorrelationTemplateManager.Instance.UpdateTemplate(CurrentTemplate);
		}
	}

	/// <summary>
	/// Walks both lists from the end, which assumes they are ordered by ascending Date, and keeps
	/// only the dates present in both. Example: dates [1, 2, 4] and [2, 3, 4] give the pairs for 4
	/// and then 2, so the outputs run newest first.
	/// </summary>
	private void GetCommonKLineInfos(IList<KLineInfo> KLine01, IList<KLineInfo> KLine02, out IList<KLineInfo> KLineExt01, out IList<KLineInfo> KLineExt02)
	{
		KLineExt01 = new List<KLineInfo>();
		KLineExt02 = new List<KLineInfo>();
		if (KLine01 == null || KLine02 == null || KLine01.Count == 0 || KLine02.Count == 0)
		{
			return;
		}
		int i = KLine01.Count - 1;
		int j = KLine02.Count - 1;
		while (i >= 0 && j >= 0)
		{
			if (KLine01[i].Date == KLine02[j].Date)
			{
				KLineExt01.Add(KLine01[i]);
				KLineExt02.Add(KLine02[j]);
				i--;
				j--;
			}
			else if (KLine01[i].Date > KLine02[j].Date)
			{
				i--;
			}
			else
			{
				j--;
			}
		}
	}

	/// <summary>
	/// Opens a variety chooser, either the attached OnCorrelationVarietySelect handler or
	/// VarietySelectorWindow, preloaded with the current rows and columns. A confirmed change
	/// reloads the matrix and updates the template.
	/// </summary>
	private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
	{
		if (OnCorrelationVarietySelect == null)
		{
			VarietySelectorWindow varietySelectorWindow = new VarietySelectorWindow(UserMarketMenuOper.UserMarketMenu.FilePath, new Tuple<List<QuoteCode>, List<QuoteCode>>(_rowVarieties.Select((CorrelationVariety a) => new QuoteCode(a.ProdCode, a.MarketCode)).ToList(), _columnVarieties.Select((CorrelationVariety a) => new QuoteCode(a.ProdCode, a.MarketCode)).ToList()));
			varietySelectorWindow.Owner = Window.GetWindow(this);
			bool? dialogResult = varietySelectorWindow.ShowDialog();
			if (dialogResult.HasValue && dialogResult == true)
			{
				List<CorrelationVariety> rowVarieties = varietySelectorWindow.RowSelectedSource.Select((VarietySelectorItem a) => new CorrelationVariety
				{
					ProdCode = a.ProdCode,
					MarketCode = a.MarketCode,
					ProdName = a.Name
				}).ToList();
				List<CorrelationVariety> columnVarieties = varietySelectorWindow.ColumnSelectedSource.Select((VarietySelectorItem a) => new CorrelationVariety
				{
					ProdCode = a.ProdCode,
					MarketCode = a.MarketCode,
					ProdName = a.Name
				}).ToList();
				// An unchanged selection returns early, so no reload and no behaviour entry
				// follow.
				if (Compare(_rowVarieties, rowVarieties) && Compare(_columnVarieties, columnVarieties))
				{
					return;
				}
				// Drops this template's cache entry so InitData cannot reuse the table built for
				// the old varieties.
				if (CurrentTemplate != null && matrixDataloaded.ContainsKey(CurrentTemplate.Name))
				{
					matrixDataloaded.Remove(CurrentTemplate.Name);
				}
				InitData(rowVarieties, columnVarieties);
				UpdateTemplate();
			}
		}
		else
		{
			CorrelationVarietyResult correlationVarietyResult = OnCorrelationVarietySelect(this, _rowVarieties.Select((CorrelationVariety a) => new QuoteCode(a.ProdCode, a.MarketCode)).ToList(), _columnVarieties.Select((CorrelationVariety a) => new QuoteCode(a.ProdCode, a.MarketCode)).ToList());
			if (correlationVarietyResult != null && correlationVarietyResult.DialogResult == true)
			{
				List<CorrelationVariety> rowVarieties = correlationVarietyResult.RowVarieties.Select((QuoteCode a) => new CorrelationVariety
				{
					ProdCode = a.ProdCode,
					MarketCode = a.MarketCode,
					ProdName = a.Name
				}).ToList();
				List<CorrelationVariety> columnVarieties = correlationVarietyResult.ColumnVarieties.Select((QuoteCode a) => new CorrelationVariety
				{
					ProdCode = a.ProdCode,
					MarketCode = a.MarketCode,
					ProdName = a.Name
				}).ToList();
				if (Compare(_rowVarieties, rowVarieties) && Compare(_columnVarieties, columnVarieties))
				{
					return;
				}
				if (CurrentTemplate != null && matrixDataloaded.ContainsKey(CurrentTemplate.Name))
				{
					matrixDataloaded.Remove(CurrentTemplate.Name);
				}
				InitData(rowVarieties, columnVarieties);
				UpdateTemplate();
			}
		}
		// Reached after a cancelled dialog as well. It records the pair at the saved selection
		// whenever both indices fit the lists.
		if (_rowVarieties != null && _columnVarieties != null && _rowVarieties.Count > _currentRowIndex && _columnVarieties.Count > _currentColumnIndex)
		{
			CorrelationVariety rowVariety = _rowVarieties[_currentRowIndex];
			CorrelationVariety columnVariety = _columnVarieties[_currentColumnIndex];
			if (rowVariety != null && columnVariety != null)
			{
				QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("CorrelationMatrix_CustomProduct", new KeyValuePair<string, object>("CustomIndex", "Matrix"), new KeyValuePair<string, object>("Variety1", rowVariety.ProdCode + "." + rowVariety.MarketCode), new KeyValuePair<string, object>("Variety2", columnVariety.ProdCode + "." + columnVariety.MarketCode));
			}
		}
	}

	/// <summary>
	/// The comparison depends on order and uses element Equals. It returns false when either list
	/// is null, including when both are.
	/// </summary>
	public bool Compare(IList<CorrelationVariety> source1, IList<CorrelationVariety> source2)
	{
		if (source1 == null || source2 == null)
		{
			return false;
		}
		if (source1.Count != source2.Count)
		{
			return false;
		}
		for (int i = 0; i < source1.Count; i++)
		{
			if (!source1[i].Equals(source2[i]))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Builds a separate table whose first, unnamed column holds the row names, followed by the
	/// displayed cell strings. A FilterIndex above 2 goes to CSV and any other to Excel. A period
	/// other than day, week or month returns without writing anything.
	/// </summary>
	private void ExportDataCorrelationMatrix()
	{
		try
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = "Excel文件(*.xlsx)|*.xlsx|所有文件(*.*)|*.*";
			saveFileDialog.FilterIndex = 1;
			saveFileDialog.RestoreDirectory = true;
			saveFileDialog.FileName = "相关性自定义数据";
			if (saveFileDialog.ShowDialog().GetValueOrDefault())
			{
				string title = string.Empty;
				switch (Period)
				{
				case KLinePeriod.Day:
					title = "日";
					break;
				case KLinePeriod.Week:
					title = "周";
					break;
				case KLinePeriod.Month:
					title = "月";
					break;
				default:
					return;
				}
				title = title + "级别数据   " + StartDate.ToString("yyyy-MM-dd") + "~" + EndDate.ToString("yyyy-MM-dd");
				string fileName = saveFileDialog.FileName.ToString();
				DataTable dataTable = new DataTable();
				dataTable.Columns.Add("");
				for (int i = 0; i < _columnVarieties.Count; i++)
				{
					string columnName = _columnVarieties[i].ProdName;
					if (dataTable.Columns.Contains(columnName))
					{
						columnName = columnName + "@" + _columnVarieties[i].ProdCode + "@";
					}
					dataTable.Columns.Add(columnName);
				}
				for (int j = 0; j < _rowVarieties.Count; j++)
				{
					DataRow dataRow = dataTable.NewRow();
					dataRow[0] = _rowVarieties[j].ProdName;
					for (int k = 0; k < _columnVarieties.Count; k++)
					{
						dataRow[k + 1] = DataSource.Rows[j][k];
					}
					dataTable.Rows.Add(dataRow);
				}
				if (saveFileDialog.FilterIndex > 2)
				{
					CSVHelper.ExportToCSV(dataTable, title, fileName);
				}
				else
				{
					NPOIHelper.ExportDTtoExcel(dataTable, title, fileName);
				}
			}
			// Recorded even when the save dialog was cancelled.
			QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("V_File_Export", new KeyValuePair<string, object>("Operation", "ExportCorrelationMatrix"), new KeyValuePair<string, object>("Variety1", RowVarieties() ?? ""), new KeyValuePair<string, object>("Variety2", ColumnVarieties() ?? ""));
		}
		catch (Exception ex)
		{
			QuaberixMessageBox.Show(Window.GetWindow(this), ex.Message, "message", "OK", Visibility.Collapsed);
			QuoteLogger.Logger.LogException(ex, "ExportCorrelationMatrixError");
		}
	}

	/// <summary>
	/// Recomputes cell width and grid height from the new ActualWidth.
	/// </summary>
	private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
	{
		UpdateUISize();
	}

	/// <summary>
	/// Uses the current cell's item position as the row and its DisplayIndex as the column. It then
	/// raises MatrixCellSelected with both series aligned newest first, saves the indices and
	/// writes them to the template.
	/// </summary>
	private void CorrelationMatrixDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
	{
		if (correlationMatrixDataGrid.CurrentCell.Column == null)
		{
			return;
		}
		int rowIndex = correlationMatrixDataGrid.Items.IndexOf(correlationMatrixDataGrid.CurrentCell.Item);
		int columnIndex = correlationMatrixDataGrid.CurrentCell.Column.DisplayIndex;
		if (rowIndex >= 0 && columnIndex >= 0)
		{
			GetCommonKLineInfos(_rowVarieties[rowIndex].Products, _columnVarieties[columnIndex].Products, out var current, out var target);
			QuaberixQuoteCorrelationEventArgs args = new QuaberixQuoteCorrelationEventArgs(new QuoteCode(_rowVarieties[rowIndex].ProdCode, _rowVarieties[rowIndex].MarketCode), current, new QuoteCode(_columnVarieties[columnIndex].ProdCode, _columnVarieties[columnIndex].MarketCode), target, MatrixCellSelectedEvent);
			OnMatrixCellSelected(args);
			_currentColumnIndex = columnIndex;
			_currentRowIndex = rowIndex;
			UpdateTemplate();
			QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("CorrelationMatrix_CellClick", new KeyValuePair<string, object>("Variety1", args?.RowProduct?.ProdCode + "." + args?.RowProduct?.MarketCode), new KeyValuePair<string, object>("Variety2", args?.ColumnProduct?.ProdCode + "." + args?.ColumnProduct?.MarketCode), new KeyValuePair<string, object>("Operation", "V_Control_Click"));
		}
	}

	/// <summary>
	/// Cancels and disposes the token source only when one exists and is not already cancelled. It
	/// then clears the cached and live data and removes the subscriptions made in the constructor
	/// and in OnComponentContentInitialized.
	/// </summary>
	public void Dispose()
	{
		refreshTimer?.Stop();
		if (!(tokenSource?.IsCancellationRequested ?? true))
		{
			tokenSource?.Cancel();
			tokenSource?.Dispose();
		}
		DataSource?.Clear();
		matrixDataloaded?.Clear();
		correlationData = null;
		lock (sync)
		{
			_rowVarieties?.Clear();
			_columnVarieties?.Clear();
		}
		UcfContext.EventAggregator.Unsubscribe(this);
		CorrelationTemplateManager.Instance.OnTemplateRenamed -= CorrelationTemplateManager_OnTemplateRenamed;
		CorrelationTemplateManager.Instance.OnTemplateRemoved -= CorrelationTemplateManager_OnTemplateRemoved;
		base.SizeChanged -= UserControl_SizeChanged;
		if (correlationMatrixDataGrid != null)
		{
			correlationMatrixDataGrid.SelectedCellsChanged -= CorrelationMatrixDataGrid_SelectedCellsChanged;
		}
	}

	/// <summary>
	/// Keeps the cache in step with the manager, so a removed template cannot be found by a later
	/// template that reuses the name.
	/// </summary>
	private void CorrelationTemplateManager_OnTemplateRemoved(CorrelationAnalyzeTemplate template)
	{
		if (matrixDataloaded.ContainsKey(template.Name))
		{
			matrixDataloaded.Remove(template.Name);
		}
	}

	/// <summary>
	/// Moves the cache entry to the new name; Add throws if newName is already a key.
	/// </summary>
	private void CorrelationTemplateManager_OnTemplateRenamed(string oldName, string newName)
	{
		if (matrixDataloaded.ContainsKey(oldName))
		{
			Tuple<DateTime, List<CorrelationVariety>, List<CorrelationVariety>, DataTable> cacheEntry = matrixDataloaded[oldName];
			matrixDataloaded.Add(newName, cacheEntry);
			matrixDataloaded.Remove(oldName);
		}
	}

	/// <summary>
	/// Flipping DataSourceChanged tells bound views to redraw with the new theme.
	/// </summary>
	public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
	{
		DataSourceChanged = !DataSourceChanged;
	}

	/// <summary>
	/// The method behind ExportDataCommand.
	/// </summary>
	private void ExportData()
	{
		ExportDataCorrelationMatrix();
	}
}
