/*
 * Declares the fields and public surface of a WPF quote-board control built on ComponentBase that
 * shows rows of ABComparisonItem. It registers three bubbling routed events, several display
 * dependency properties with CLR wrappers, and private state: grid, scroll bar, search box, menu
 * items, a cancellation source and cached quote lists. PricePrecision, NullDisplayString and
 * IsCustomIndividual share one change callback, which calls UpdateRows only after the component
 * content is initialized. Other flags, the command and the stock-block state use the base class's
 * expression-keyed GetValue/SetValue pattern instead of registered dependency properties. Data
 * comes through DataProvider, which only code in this assembly can assign.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using HSUCF.WPF.Core;
using QUABERIX.Core;
using QUABERIX.Common.Models;
using QUABERIX.Common.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// AB板报价
    /// </summary>
    [TemplatePart(Name = "PART_evnoRioGrid", Type = typeof(EvnoRioGrid))]
    public partial class QuaberixQuoteABComparison : ComponentBase, HSUCF.WPF.Core.IHandle<QUABERIX.Common.Models.ThemeChangedMessage>, IDisposable
    {
        List<QuoteCode> mergeList = new List<QuoteCode>();


        /// <summary>
        /// Bubble routing means that when the event is raised on this control, it travels up the
        /// element tree, so an ancestor can handle it without a direct reference. The CLR event
        /// below only forwards to AddHandler/RemoveHandler, so handlers added with += or in XAML
        /// share this one registration.
        /// </summary>
        public static readonly RoutedEvent QuoteABSelectedEvent = EventManager.RegisterRoutedEvent("QuoteABSelected", RoutingStrategy.Bubble, typeof(QuaberixQuoteABHandler), typeof(QuaberixQuoteABComparison));
        [Description("AB报价盘选中事件")]
        public event QuaberixQuoteABHandler QuoteABSelected { add { AddHandler(QuoteABSelectedEvent, value); } remove { RemoveHandler(QuoteABSelectedEvent, value); } }

        /// <summary>
        /// Uses QuaberixQuoteComparisonHandler rather than the QuaberixQuoteABHandler used by the
        /// selection event, so double-click handlers need that other signature.
        /// </summary>
        public static readonly RoutedEvent QuoteABDoubleClickEvent = EventManager.RegisterRoutedEvent("QuoteABDoubleClick", RoutingStrategy.Bubble, typeof(QuaberixQuoteComparisonHandler), typeof(QuaberixQuoteABComparison));
        [Description("AB报价盘双击事件")]
        public event QuaberixQuoteComparisonHandler QuoteABDoubleClick { add { AddHandler(QuoteABDoubleClickEvent, value); } remove { RemoveHandler(QuoteABDoubleClickEvent, value); } }

        /// <summary>
        /// Bubbles like the other two events, but its handlers use the
        /// QuaberixQuoteComparisonStockEventHandler signature.
        /// </summary>
        public static readonly RoutedEvent QuaberixQuoteMultiStockEvent = EventManager.RegisterRoutedEvent("QuaberixQuoteMultiStock", RoutingStrategy.Bubble, typeof(QuaberixQuoteComparisonStockEventHandler), typeof(QuaberixQuoteABComparison));
        [Description("多股同列事件")]
        public event QuaberixQuoteComparisonStockEventHandler QuaberixQuoteMultiStock { add { AddHandler(QuaberixQuoteMultiStockEvent, value); } remove { RemoveHandler(QuaberixQuoteMultiStockEvent, value); } }

        /// <summary>
        /// Backing field for SortedColumn. It stays null until something assigns a column.
        /// </summary>
        DataGridColumn sortedColumn = null;
        /// <summary>
        /// Backing field for ProductDetail. Being observable, it reports item adds and removes to
        /// bound views. Replacing the whole instance through the setter raises no notification.
        /// </summary>
        ObservableCollection<ABComparisonItem> productDetail = new ObservableCollection<ABComparisonItem>();
        EvnoRioGrid dg;
        ScrollBar scrollObj;
        private QuaberixAutoSearch m_scanStock;
        /// <summary>
        /// Backing field for SearchItemSource, which has the same replace-without-notification
        /// behaviour as ProductDetail.
        /// </summary>
        ObservableCollection<TSearchData> searchItemSource = new ObservableCollection<TSearchData>();
        int m_stockNumber = 0;
        /// <summary>
        /// Readonly and created with the control. ViewManager has no setter, so every caller works
        /// with this same instance.
        /// </summary>
        readonly QuoteBoardViewManager viewManager = new QuoteBoardViewManager();
        /// <summary>
        /// Null until assigned through the internal DataProvider setter, so code in this file that
        /// reads it must allow for null.
        /// </summary>
        IQuoteComparisonDataProvider dataProvider;
        /// <summary>
        /// Starts null and is not assigned anywhere in this file.
        /// </summary>
        private QuoteCode currentCode;
        private MenuItem firstMenuItem;
        private MenuItem secondMenuItem;
        private MenuItem thirdMenuItem;
        private StockBlockWindow stockBlockWindow;
        private Dictionary<string, string> keyValueMap;
        #region DependencyProperty

        /// <summary>
        /// PricePrecision defaults to 2. Both registrations use OnDisplayPropertyChanged, so a
        /// change refreshes the rows once the content is initialized. For example, setting
        /// PricePrecision to 3 after load calls UpdateRows.
        /// </summary>
        public static readonly DependencyProperty PricePrecisionProperty = DependencyProperty.Register("PricePrecision", typeof(int), typeof(QuaberixQuoteABComparison), new PropertyMetadata(2, OnDisplayPropertyChanged));
        public static readonly DependencyProperty NullDisplayStringProperty = DependencyProperty.Register("NullDisplayString", typeof(string), typeof(QuaberixQuoteABComparison), new PropertyMetadata("--", OnDisplayPropertyChanged));
        /// <summary>
        /// The brushes, row heights and ShowMultiStock are registered in the static constructor.
        /// </summary>
        public static readonly DependencyProperty ValueNormalBrushProperty;
        public static readonly DependencyProperty ValueUpBrushProperty;
        public static readonly DependencyProperty ValueDownBrushProperty;

        public static readonly DependencyProperty NormalStockCodeForegroundProperty;
        public static readonly DependencyProperty IndividualStockCodeForegroundProperty;
        public static readonly DependencyProperty SpliterBrushProperty;
        public static readonly DependencyProperty ItemBackgroundProperty;
        public static readonly DependencyProperty ItemMouseOverBackgroundProperty;
        public static readonly DependencyProperty ItemSelectedBackgroundProperty;

        public static readonly DependencyProperty TitleForegroundProperty;
        public static readonly DependencyProperty IndexForegroundProperty;
        public static readonly DependencyProperty InfoForegroundProperty;
        public static readonly DependencyProperty DynamicForegroundProperty;

        public static readonly DependencyProperty ItemRowHeightProperty;
        public static readonly DependencyProperty ItemMinHeightProperty;

        /// <summary>
        /// 是否加载自选（港美股）的个股行情，默认加载
        /// </summary>
        public static readonly DependencyProperty IsCustomIndividualProperty = DependencyProperty.Register("IsCustomIndividual", typeof(bool), typeof(QuaberixQuoteABComparison), new PropertyMetadata(true, OnDisplayPropertyChanged));

        /// <summary>
        /// 是否加载导出
        /// </summary>
        public static readonly DependencyProperty IsCustomExportProperty = DependencyProperty.Register("IsCustomExport", typeof(bool), typeof(QuaberixQuoteABComparison), new PropertyMetadata(true));

        /// <summary>
        /// Defaults to true with a null change callback. Unlike the display properties above,
        /// changing it never calls UpdateRows by itself; ShowIndividualGroup is registered the same
        /// way.
        /// </summary>
        public static readonly DependencyProperty ShowStockBlockBelongProperty = DependencyProperty.Register("ShowStockBlockBelong", typeof(bool), typeof(QuaberixQuoteABComparison), new PropertyMetadata(true, null));

        public static readonly DependencyProperty ShowMultiStockProperty;

        /// <summary>
        /// 是否显示自选分组
        /// </summary>
        public static readonly DependencyProperty ShowIndividualGroupProperty = DependencyProperty.Register("ShowIndividualGroup", typeof(bool), typeof(QuaberixQuoteABComparison), new PropertyMetadata(true, null));
        /// <summary>
        /// Registered under the name EnableActiveAndDeactive, which matches the CLR wrapper below.
        /// XAML and bindings address it by that name, not by this field's spelling. It defaults to
        /// false and has no change callback.
        /// </summary>
        public static DependencyProperty EnableActiveAndDeActiveProperty = DependencyProperty.Register("EnableActiveAndDeactive", typeof(bool), typeof(QuaberixQuoteABComparison), new PropertyMetadata(false));
        #endregion

        #region Properties


        /// <summary>
        /// Changing this after the content is initialized re-renders the rows through
        /// OnDisplayPropertyChanged. Before that, the value is only stored.
        /// </summary>
        public int PricePrecision
        {
            get { return (int)GetValue(PricePrecisionProperty); }
            set { SetValue(PricePrecisionProperty, value); }
        }

        [Description("空值或者默认显示字符串,默认为 --")]
        public string NullDisplayString
        {
            get { return (string)GetValue(NullDisplayStringProperty); }
            set { SetValue(NullDisplayStringProperty, value); }
        }

        [Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            get { return (SolidColorBrush)GetValue(ValueNormalBrushProperty); }
            set { SetValue(ValueNormalBrushProperty, value); }
        }

        [Description("股票详情属性值上涨颜色")]
        public SolidColorBrush ValueUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }

        [Description("股票详情属性值下跌颜色")]
        public SolidColorBrush ValueDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }

        public SolidColorBrush NormalStockCodeForeground
        {
            get { return (SolidColorBrush)GetValue(NormalStockCodeForegroundProperty); }
            set { SetValue(NormalStockCodeForegroundProperty, value); }
        }

        public SolidColorBrush IndividualStockCodeForeground
        {
            get { return (SolidColorBrush)GetValue(IndividualStockCodeForegroundProperty); }
            set { SetValue(IndividualStockCodeForegroundProperty, value); }
        }

        public SolidColorBrush SpliterBrush
        {
            get { return (SolidColorBrush)GetValue(SpliterBrushProperty); }
            set { SetValue(SpliterBrushProperty, value); }
        }

        public SolidColorBrush ItemBackground
        {
            get { return (SolidColorBrush)GetValue(ItemBackgroundProperty); }
            set { SetValue(ItemBackgroundProperty, value); }
        }

        public SolidColorBrush ItemMouseOverBackground
        {
            get { return (SolidColorBrush)GetValue(ItemMouseOverBackgroundProperty); }
            set { SetValue(ItemMouseOverBackgroundProperty, value); }
        }

        public SolidColorBrush ItemSelectedBackground
        {
            get { return (SolidColorBrush)GetValue(ItemSelectedBackgroundProperty); }
            set { SetValue(ItemSelectedBackgroundProperty, value); }
        }

        public SolidColorBrush TitleForeground
        {
            get { return (SolidColorBrush)GetValue(TitleForegroundProperty); }
            set { SetValue(TitleForegroundProperty, value); }
        }

        public SolidColorBrush IndexForeground
        {
            get { return (SolidColorBrush)GetValue(IndexForegroundProperty); }
            set { SetValue(IndexForegroundProperty, value); }
        }

        public SolidColorBrush InfoForeground
        {
            get { return (SolidColorBrush)GetValue(InfoForegroundProperty); }
            set { SetValue(InfoForegroundProperty, value); }
        }
        public SolidColorBrush DynamicForeground
        {
            get { return (SolidColorBrush)GetValue(DynamicForegroundProperty); }
            set { SetValue(DynamicForegroundProperty, value); }
        }
        public double ItemRowHeight
        {
            get { return (double)GetValue(ItemRowHeightProperty); }
            set { SetValue(ItemRowHeightProperty, value); }
        }
        public double ItemMinHeight
        {
            get { return (double)GetValue(ItemMinHeightProperty); }
            set { SetValue(ItemMinHeightProperty, value); }
        }

        /// <summary>
        /// A change goes through OnDisplayPropertyChanged like PricePrecision, so after
        /// initialization toggling it calls UpdateRows.
        /// </summary>
        public bool IsCustomIndividual
        {
            get { return (bool)GetValue(IsCustomIndividualProperty); }
            set { SetValue(IsCustomIndividualProperty, value); }
        }

        /// <summary>
        /// Registered without a change callback, so setting it triggers no row update.
        /// </summary>
        public bool IsCustomExport
        {
            get { return (bool)GetValue(IsCustomExportProperty); }
            set { SetValue(IsCustomExportProperty, value); }
        }

        public bool ShowStockBlockBelong
        {
            get { return (bool)GetValue(ShowStockBlockBelongProperty); }
            set { SetValue(ShowStockBlockBelongProperty, value); }
        }

        [Description("是否显示多股同列")]
        public bool ShowMultiStock
        {
            get { return (bool)GetValue(ShowMultiStockProperty); }
            set { SetValue(ShowMultiStockProperty, value); }
        }

        [Description("是否显示自选分组")]
        public bool ShowIndividualGroup
        {
            get { return (bool)GetValue(ShowIndividualGroupProperty); }
            set { SetValue(ShowIndividualGroupProperty, value); }
        }
        public bool EnableActiveAndDeactive
        {
            get { return (bool)GetValue(EnableActiveAndDeActiveProperty); }
            set { SetValue(EnableActiveAndDeActiveProperty, value); }
        }
        private bool balance = false;
        /// <summary>
        /// Both quote lists start null and are not assigned anywhere in this file, so a reader must
        /// check for null before enumerating.
        /// </summary>
        private List<QuoteCode> startQuoteList = null;
        private List<QuoteCode> startIndiQoteList = null;
        /// <summary>
        /// Created together with the control, so a cancellation token is available from
        /// construction on. It is not cancelled or replaced in this file.
        /// </summary>
        private CancellationTokenSource tokenSrc = new CancellationTokenSource();
        private System.Windows.Controls.Primitives.DataGridRowsPresenter rowsPresenter;
        private MouseButtonEventArgs firstMosueDown = null;
        /// <summary>
        /// A static callback shared by several properties. The "as" cast makes it do nothing for
        /// any other owner type. The IsComponentContentInitialized check skips UpdateRows while the
        /// content is not yet set up, so values set early, for example from XAML attributes, are
        /// only stored at that point.
        /// </summary>
        private static void OnDisplayPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

            var ctrl = d as QuaberixQuoteABComparison;
            if (ctrl != null && ctrl.IsComponentContentInitialized)
            {
                ctrl.UpdateRows();


            }
        }
        /// <summary>
        /// Not a registered DependencyProperty. The lambda names the property for the base class's
        /// expression-keyed GetValue/SetValue, and IsIndividualGroup and IsIndividual below follow
        /// the same pattern.
        /// </summary>
        public bool HasIndividual
        {
            get
            {
                return GetValue(() => this.HasIndividual);
            }
            set
            {
                SetValue(() => this.HasIndividual, value);
            }
        }
        public bool IsIndividualGroup
        {
            get
            {
                return GetValue(() => this.IsIndividualGroup);
            }
            set
            {
                SetValue(() => this.IsIndividualGroup, value);
            }
        }

        public bool IsIndividual
        {
            get
            {
                return GetValue(() => this.IsIndividual);
            }
            set
            {
                SetValue(() => this.IsIndividual, value);
            }
        }


        /// <summary>
        /// A plain field wrapper, so assigning a column raises no change notification to bindings.
        /// </summary>
        public DataGridColumn SortedColumn
        {
            get { return sortedColumn; }
            set { sortedColumn = value; }
        }
        /// <summary>
        /// The setter swaps the collection without notification. A view already bound to the old
        /// instance keeps showing it until it is rebound.
        /// </summary>
        public ObservableCollection<ABComparisonItem> ProductDetail
        {
            get { return productDetail; }
            set { productDetail = value; }
        }
        public ObservableCollection<TSearchData> SearchItemSource
        {
            get { return searchItemSource; }
            set { searchItemSource = value; }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Stored through the same expression-keyed GetValue/SetValue as HasIndividual. The command
        /// is null until some code sets it.
        /// </summary>
        public ICommand ShowSearchCommand
        {
            get { return this.GetValue(() => ShowSearchCommand); }
            set { this.SetValue(() => ShowSearchCommand, value); }
        }


        #endregion


        public QuoteBoardViewManager ViewManager
        {
            get { return viewManager; }
        }

        /// <summary>
        /// Anyone can read it, but the internal setter limits assignment to code in this assembly.
        /// </summary>
        public IQuoteComparisonDataProvider DataProvider
        {
            get { return dataProvider; }
            internal set { dataProvider = value; }
        }

        /// <summary>
        /// Follows the expression-keyed pattern. It holds false until something sets it, since bool
        /// defaults to false.
        /// </summary>
        public bool ExistsStockBlock
        {
            get { return GetValue(() => ExistsStockBlock); }

            set { SetValue(() => ExistsStockBlock, value); }
        }
    }
}
