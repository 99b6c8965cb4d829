/*
 * Holds the state and public surface of a WPF T-shaped options quote board, where call options,
 * strikes and put options sit side by side across locked data grids. Colors, row height and
 * feature flags are dependency properties, and the events are routed events, so styles, bindings
 * and element trees outside the control can drive or observe it. Reloading is keyed to
 * UnderlyingStockCodeKey: once the content is initialized, a change of product or market code
 * reloads the data, and clearing the key disables the subject. The selection properties read
 * either the call grid or the put grid, depending on _currentOptionType. The grid, scroll viewer
 * and menu fields start null here and are read by the selection properties.
 */
using HSUCF.WPF.Controls;
using QUABERIX.Adapter.Information;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using QUABERIX.QuoteAdapter.QuoteCommon;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using System.Windows.Media;
using QUABERIX.Common.Keys;
using System.Windows.Media.Animation;
using QUABERIX.Common.Controls;
using HSUCF.WPF.Core;
using Timer = System.Timers.Timer;
using HSUCF.Log;
using System.Windows.Shell;
using System.Data;

using System.Resources;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 沪深期权报价盘T型控件
    /// </summary>
    public partial class QuaberixQuoteTTypeBoard : ComponentBase, IDisposable, IHandle<ThemeChangedMessage>
    {
        #region 属性


        #region 当前的期权类型

        /// <summary>
        /// Starts as an empty list, not null, so code reading it needs no null check before the
        /// first assignment.
        /// </summary>
        List<QuoteCode> _lastSetTopStocks = new List<QuoteCode>();
        /// <summary>
        /// Null until a source is assigned, so any Cancel or token access on it must first check
        /// for null.
        /// </summary>
        CancellationTokenSource _refreshSubjectCancelTokenSource;
        /// <summary>  
        /// 数据源  
        /// </summary>  
        private IQuoteTBoardDataProvider _quoteTBoardDataProvider;
        /// <summary>
        /// 当前期权类型
        /// </summary>
        public TOptionType CurrentOptionType { get { return _currentOptionType; } }

        /// <summary>
        /// 当前报价类型
        /// </summary>
        private string _currentMarketName;
        /// <summary>
        /// 当前报价类型
        /// </summary>
        public string CurrentMarketName
        {
            get { return _currentMarketName; }
            // The setter is private, so only this class can change the market name that outside
            // code reads.
            private set { _currentMarketName = value; }
        }



        /// <summary>
        /// Default null, as are the grid, scroll and combo box fields below, until they are
        /// assigned; SelectedOption and SelectedOptions dereference the grids without a null check.
        /// </summary>
        DataGridRowsPresenter _editFlahRowsPresenter;
        /// <summary>
        /// Serves as the call-side grid: SelectedOption and SelectedOptions read COptionCode from
        /// its selected rows when the current type is Call.
        /// </summary>
        DataGrid _hierarchyLockDataGrid;
        DataGrid _yValueLockDataGrid;
        /// <summary>
        /// Serves as the put-side grid: the selection properties read POptionCode from its selected
        /// rows when the current type is Put.
        /// </summary>
        DataGrid _xValueLockDataGrid;
        ScrollBar _dataGridInstanceScrollBar;
        ScrollViewer _hierarchyScrollViewer;
        ScrollViewer _yValueScrollViewer;
        ScrollViewer _xValueScrollViewer;
        QuaberixMultiComboBox comboBoxExerciseMonth;
        /// <summary>
        /// Starts true, so the board counts as loading until code clears the flag.
        /// </summary>
        bool _isTbroardLoading = true;
        /// <summary>
        /// Starts at zero, the first entry of a zero-based index.
        /// </summary>
        int _stockSelectedIndex = 0;
        /// <summary>
        /// 组件是否加载完成
        /// </summary>
        private bool _isComponentLoading = false;
        /// <summary>
        /// 右键菜单
        /// </summary>
        ContextMenu _contextMenu;
        /// <summary>
        /// Defaults to Call, so until the type changes, SelectedOption and SelectedOptions read the
        /// call-side grid.
        /// </summary>
        private TOptionType _currentOptionType = TOptionType.Call;
        /// <summary>
        /// Starts empty, so a lookup finds no names until entries are added.
        /// </summary>
        private Dictionary<string, string> _currCodeNames = new Dictionary<string, string>();
        /// <summary>
        /// An int field, so it holds zero until assigned.
        /// </summary>
        private int StockListSort;
        private MenuItem _individualMenuItem;
        private MenuItem _exportMenuItem;
        private MenuItem _multiStockMenuItem;

        /// <summary>
        /// Readonly, so the ViewManager getter always returns the one instance set during
        /// construction.
        /// </summary>
        private readonly QuoteTBoardViewManager _viewMgr;
        /// <summary>
        /// 报价盘视图管理器
        /// </summary>
        public QuoteTBoardViewManager ViewManager
        {
            get { return _viewMgr; }
        }
        #endregion

        #region 依赖属性与路由事件

        /// <summary>
        /// Static fields, so each property identifier is shared by every board instance, while the
        /// values stay per instance; the CLR wrappers below go through GetValue and SetValue so
        /// that bindings, styles and animations see the same value.
        /// </summary>
        public static readonly DependencyProperty ProductDetailProperty;
        public static readonly DependencyProperty ExerciseMonthProperty;
        public static readonly DependencyProperty UnderlyingStockCodeKeyProperty;
        public static readonly DependencyProperty UnderlyingStockNameProperty;
        public static readonly DependencyProperty TitleColorProperty;
        public static readonly DependencyProperty SpliterBorderBrushProperty;
        public static readonly DependencyProperty DataGridGridLinesVisibilityProperty;
        public static readonly DependencyProperty NormalStockCodeForegroundProperty;
        public static readonly DependencyProperty IndividualStockCodeForegroundProperty;
        public static readonly DependencyProperty ValueNormalBrushProperty;
        public static readonly DependencyProperty ValueUpBrushProperty;
        public static readonly DependencyProperty ValueDownBrushProperty;
        public static readonly DependencyProperty AmountForegroundProperty;
        public static readonly DependencyProperty ItemRowHeightProperty;
        public static readonly DependencyProperty NullDisplayStringProperty;
        public static readonly DependencyProperty IsCustomIndividualProperty;
        public static readonly DependencyProperty IsCustomExportProperty;
        public static readonly DependencyProperty ShowMultiStockProperty;
        public static readonly DependencyProperty ShowIndividualGroupProperty;
        public static readonly DependencyProperty EnableActiveAndDeactiveProperty;
        /// <summary>
        /// Routed event identifiers; the event accessors below attach handlers to the WPF event
        /// route, not to a delegate field, so handlers on parent elements can receive them as well.
        /// </summary>
        public static readonly RoutedEvent StockDoubleClickedEvent;
        public static readonly RoutedEvent StockClickedEvent;
        public static readonly RoutedEvent QuoteBoardRowClickedEvent;
        public static readonly RoutedEvent UnderlyingChangedEvent;
        public static readonly RoutedEvent QuaberixQuoteMultiStockEvent;

        #endregion

        #region 标的列表

        /// <summary>
        /// 股票列表  
        /// </summary>
        public ObservableCollection<TQuotationModel> ProductDetail
        {
            // GetValue returns object, so the cast throws InvalidCastException if a value of
            // another type was stored; a null value comes back as null.
            get { return (ObservableCollection<TQuotationModel>)GetValue(ProductDetailProperty); }
            set { SetValue(ProductDetailProperty, value); }
        }


        /// <summary>  
        /// 行权月份列表 
        /// </summary>  
        public List<string> ExerciseMonth
        {
            // Stores the list reference itself, so changing its contents in place raises no
            // property change for the same instance.
            get { return (List<string>)GetValue(ExerciseMonthProperty); }
            set { SetValue(ExerciseMonthProperty, value); }
        }

        #endregion


        #region 基本属性

        /// <summary>
        /// 标的行情唯一标识
        /// </summary>
        [Description("标的证券")]
        public QuoteCode UnderlyingStockCodeKey
        {
            get { return (QuoteCode)GetValue(UnderlyingStockCodeKeyProperty); }
            set { SetValue(UnderlyingStockCodeKeyProperty, value); }
        }

        /// <summary>
        /// Static change callback for UnderlyingStockCodeKey, so the board instance arrives as d.
        /// Nothing happens until IsComponentContentInitialized is true. A non-null new key reloads
        /// only when there is no old key or when ProdCode or MarketCode differs; a key that differs
        /// in other fields alone causes no reload.
        /// </summary>
        static void UnderlyingStockCodeKeyChangedCallback(DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            QuaberixQuoteTTypeBoard o = d as QuaberixQuoteTTypeBoard;
            if (o.IsComponentContentInitialized)
            {
                // as yields null when the new value is not a QuoteCode, which then falls to the
                // null branch below.
                QuoteCode qc = e.NewValue as QuoteCode;
                
                QuoteCode oldQC = e.OldValue as QuoteCode;
                
                if (o != null && qc != null)
                {
                    // Example: old and new keys with the same ProdCode and MarketCode skip
                    // InitializeData; a new ProdCode under the same MarketCode triggers it.
                    if (oldQC == null || qc.ProdCode != oldQC.ProdCode || qc.MarketCode != oldQC.MarketCode)
                    { 
                        o.InitializeData(qc);
                    }
                }
                else if (qc==null)
                {
                    o.DisableSubject();
                }
            }
        }

        /// <summary>
        /// 标的证券名称
        /// </summary>
        [Description("标的证券名称")]
        public string UnderlyingStockName
        {
            get { return (string)GetValue(UnderlyingStockNameProperty); }
            set { SetValue(UnderlyingStockNameProperty, value); }
        }

        /// <summary>  
        /// 获取或设置标题栏背景色 
        /// </summary>  
        [Description("标题栏背景色")]
        public SolidColorBrush TitleColor
        {
            get { return (SolidColorBrush)GetValue(TitleColorProperty); }
            set { SetValue(TitleColorProperty, value); }
        }

        /// <summary>  
        /// 分割线颜色 
        /// </summary>  
        [Description("分割线颜色")]
        public SolidColorBrush SpliterBorderBrush
        {
            get { return (SolidColorBrush)GetValue(SpliterBorderBrushProperty); }
            set { SetValue(SpliterBorderBrushProperty, value); }
        }

        /// <summary>  
        /// 网格边框可见性
        /// </summary>  
        [Description("网格边框可见性")]
        public DataGridGridLinesVisibility DataGridGridLinesVisibility
        {
            // Unboxes the stored object, so the stored value must be exactly a
            // DataGridGridLinesVisibility.
            get { return (DataGridGridLinesVisibility)GetValue(DataGridGridLinesVisibilityProperty); }
            set { SetValue(DataGridGridLinesVisibilityProperty, value); }
        }

        /// <summary>  
        /// 普通股票代码字符串颜色  
        /// </summary>  
        public SolidColorBrush NormalStockCodeForeground
        {
            get { return (SolidColorBrush)GetValue(NormalStockCodeForegroundProperty); }
            set { SetValue(NormalStockCodeForegroundProperty, value); }
        }

        /// <summary>  
        /// 自选股票代码字符串颜色  
        /// </summary>  
        public SolidColorBrush IndividualStockCodeForeground
        {
            get { return (SolidColorBrush)GetValue(IndividualStockCodeForegroundProperty); }
            set { SetValue(IndividualStockCodeForegroundProperty, value); }
        }

        /// <summary>  
        /// 股票详情属性值正常颜色
        /// </summary>  
        [Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            get { return (SolidColorBrush)GetValue(ValueNormalBrushProperty); }
            set { SetValue(ValueNormalBrushProperty, value); }
        }
        /// <summary>  
        /// 股票详情属性值上涨颜色
        /// </summary>  
        [Description("股票详情属性值上涨颜色")]
        public SolidColorBrush ValueUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }
        /// <summary>  
        /// 股票详情属性值下跌颜色
        /// </summary>  
        [Description("股票详情属性值下跌颜色")]
        public SolidColorBrush ValueDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }

        /// <summary>  
        /// 成交额显示字体前景色  
        /// </summary>  
        public SolidColorBrush AmountForeground
        {
            get { return (SolidColorBrush)GetValue(AmountForegroundProperty); }
            set { SetValue(AmountForegroundProperty, value); }
        }

        /// <summary>  
        /// 列表行高度
        /// </summary>  
        public double ItemRowHeight
        {
            // Unboxes a double, so a value stored as any other numeric type fails the cast.
            get { return (double)GetValue(ItemRowHeightProperty); }
            set { SetValue(ItemRowHeightProperty, value); }
        }

        /// <summary>  
        /// 空值或者默认显示字符串  
        /// </summary>  
        [Description("空值或者默认显示字符串")]
        public string NullDisplayString
        {
            get { return (string)GetValue(NullDisplayStringProperty); }
            set { SetValue(NullDisplayStringProperty, value); }
        }

        /// <summary>  
        /// 是否允许自选  
        /// </summary>  
        public bool IsCustomIndividual
        {
            // Unboxes a bool, and this flag has the same dependency-property backing as
            // IsCustomExport below.
            get { return (bool)GetValue(IsCustomIndividualProperty); }
            set { SetValue(IsCustomIndividualProperty, value); }
        }

        /// <summary>  
        /// 是否允许导出 
        /// </summary>  
        public bool IsCustomExport
        {
            get { return (bool)GetValue(IsCustomExportProperty); }
            set { SetValue(IsCustomExportProperty, value); }
        }

        /// <summary>  
        /// 是否显示多股同列
        /// </summary>  
        [Description("是否显示多股同列")]
        public bool ShowMultiStock
        {
            get { return (bool)GetValue(ShowMultiStockProperty); }
            set { SetValue(ShowMultiStockProperty, value); }
        }

        public bool EnableActiveAndDeactive
        {
            get { return (bool)GetValue(EnableActiveAndDeactiveProperty); }
            set { SetValue(EnableActiveAndDeactiveProperty, value); }
        }

        /// <summary>  
        /// 是否显示自选分组
        /// </summary>  
        [Description("是否显示自选分组")]
        public bool ShowIndividualGroup
        {
            get { return (bool)GetValue(ShowIndividualGroupProperty); }
            set { SetValue(ShowIndividualGroupProperty, value); }
        }

        /// <summary>  
        /// 是否存在自选
        /// </summary>  
        public bool HasIndividual
        {
            // Unlike the wrappers above, these go through GetValue and SetValue overloads that
            // take a lambda naming the property itself, not a DependencyProperty field.
            get { return GetValue(() => HasIndividual); }
            set { SetValue(() => HasIndividual, value); }
        }

        /// <summary>  
        /// 是否存在分组
        /// </summary>  
        public bool HasIndividualGroup
        {
            get { return GetValue(() => HasIndividualGroup); }
            set { SetValue(() => HasIndividualGroup, value); }
        }

        #endregion

        #region 获取控件选中的期权

        /// <summary>  
        /// 获取当前选中的期权代码  
        /// </summary>  
        public OptionVM SelectedOption
        {
            // Reads the grid that matches _currentOptionType: Call gives the call-side grid's
            // selected row's COptionCode, and Put gives the put-side grid's POptionCode. With no
            // row selected, or a selected item that is not a TQuotationModel, ?. gives null; any
            // other option type also gives null.
            get
            {
                if (_currentOptionType == TOptionType.Call)
                {
                    return (_hierarchyLockDataGrid.SelectedItem as TQuotationModel)?.COptionCode;
                }
                else if (_currentOptionType == TOptionType.Put)
                {
                    return (_xValueLockDataGrid.SelectedItem as TQuotationModel)?.POptionCode;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>  
        /// 获取当前选中的期权代码集  
        /// </summary>  
        public List<OptionVM> SelectedOptions
        {
            // An empty selection gives an empty list, and an option type other than Call or Put
            // gives a new empty list, so the result is never null. Cast throws
            // InvalidCastException if a selected item is not a TQuotationModel, unlike
            // SelectedOption, which uses as.
            get
            {
                if (_currentOptionType == TOptionType.Call)
                {
                    return _hierarchyLockDataGrid.SelectedItems.Cast<TQuotationModel>().Select(q => q.COptionCode).ToList();
                }
                else if (_currentOptionType == TOptionType.Put)
                {
                    return _xValueLockDataGrid.SelectedItems.Cast<TQuotationModel>().Select(q => q.POptionCode).ToList();
                }
                else
                {
                    return new List<OptionVM>();
                }
            }
        }

        #endregion
        #endregion

        #region 路由事件

        #region 股票列表双击事件
        /// <summary>
        /// 股票列表双击事件
        /// </summary>
        [Description("股票列表双击事件")]
        public event QuaberixQuoteEventHandler StockDoubleClicked
        {
            // AddHandler and RemoveHandler store handlers in the element's routed-event handler
            // store, so subscribers take part in WPF routing, not in a plain delegate list.
            add { AddHandler(StockDoubleClickedEvent, value); }
            remove { RemoveHandler(StockDoubleClickedEvent, value); }
        }

        /// <summary>
        /// 股票列表双击事件
        /// </summary>
        protected virtual void OnStockDoubleClicked(QuaberixQuoteEventArgs args)
        {
            // RaiseEvent raises whichever RoutedEvent the args carry, so callers must set it to
            // StockDoubleClickedEvent; protected virtual lets a derived board change or add to the
            // raising.
            RaiseEvent(args);
        }
        #endregion 股票列表双击事件

        #region 股票列表单击事件
        /// <summary>
        /// 股票列表单击事件
        /// </summary>
        [Description("股票列表单击事件")]
        public event QuaberixQuoteTBoardEventHandler StockClicked
        {
            add { AddHandler(StockClickedEvent, value); }
            remove { RemoveHandler(StockClickedEvent, value); }
        }

        /// <summary>
        /// 股票列表单击事件
        /// </summary>
        protected virtual void OnStockClicked(QuaberixQuoteTBoardEventArgs args)
        {
            // The args must carry StockClickedEvent, because RaiseEvent routes by the event stored
            // in the args, not by this method's name.
            RaiseEvent(args);
        }
        #endregion 股票列表单击事件

        #region 报价盘行单击事件

        /// <summary>
        /// 报价盘行单击事件
        /// </summary>
        [Description("报价盘行单击事件")]
        public event QuaberixQuoteEventHandler QuoteBoardRowClicked
        {
            // Handlers get the QuaberixQuoteEventHandler signature, the same one
            // StockDoubleClicked uses, not the TBoard variant used by StockClicked.
            add { AddHandler(QuoteBoardRowClickedEvent, value); }
            remove { RemoveHandler(QuoteBoardRowClickedEvent, value); }
        }

        /// <summary>
        /// 报价盘行单击事件
        /// </summary>
        protected virtual void OnQuoteBoardRowClicked(QuaberixQuoteEventArgs args)
        {
            // The args must carry QuoteBoardRowClickedEvent for handlers of this event to run.
            RaiseEvent(args);
        }

        #endregion

        #region 标的证券改变事件

        /// <summary>
        /// 标的证券改变事件
        /// </summary>
        [Description("标的证券改变事件")]
        public event QuaberixQuoteTBoardEventHandler UnderlyingChanged
        {
            add { AddHandler(UnderlyingChangedEvent, value); }
            remove { RemoveHandler(UnderlyingChangedEvent, value); }
        }

        /// <summary>
        /// 标的证券改变事件
        /// </summary>
        protected virtual void OnUnderlyingChanged(QuaberixQuoteTBoardEventArgs args)
        {
            // The args must carry UnderlyingChangedEvent; the event is raised only when a caller
            // invokes this method.
            RaiseEvent(args);
        }

        #endregion

        #region 多股同列事件

        /// <summary>  
        /// 多股同列事件 
        /// </summary>  
        [Description("报价盘多股同列事件")]
        public event QuaberixQuoteMultiStockEventHandler QuaberixQuoteMultiStock
        {
            // Uses its own handler and args types, so a subscriber to this event needs the
            // QuaberixQuoteMultiStockEventHandler signature.
            add { AddHandler(QuaberixQuoteMultiStockEvent, value); }
            remove { RemoveHandler(QuaberixQuoteMultiStockEvent, value); }
        }

        /// <summary>  
        /// 多股同列事件
        /// </summary>  
        protected virtual void OnQuaberixQuoteMultiStock(QuaberixQuoteMultiStockEventArgs args)
        {
            // The args must carry QuaberixQuoteMultiStockEvent.
            RaiseEvent(args);
        }

        #endregion
        #endregion
    }
}
