/*
 * Shows bid/offer detail in a window whose look and content come from dependency properties that
 * callers or XAML can set or bind. Those properties cover brushes for text, titles, separators,
 * price colours relative to the previous close and large orders, plus a stop flag and the
 * BidOfferDetailModel to show. The constructor loads the markup and subscribes to SizeChanged, so
 * each resize, including the first layout, recomputes DetailColumns from ActualWidth and
 * ColumnsMinWidth. Resizing changes nothing until BidOfferDetail is set and holds at least one
 * item. The close button hides the window rather than closing it, so the same instance can be
 * shown again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// BidOfferDetailWindow.xaml 的交互逻辑
    /// </summary>
    public partial class BidOfferDetailWindow : HSUCF.WPF.Controls.HsWindow
    {
        /// <summary>
        /// 单个模块的最小宽度
        /// </summary>
        public static readonly DependencyProperty ColumnsMinWidthProperty =
            DependencyProperty.Register("ColumnsMinWidth", typeof(double), typeof(BidOfferDetailWindow), new PropertyMetadata(43.0));

        /// <summary>
        /// 单个模块的最小宽度
        /// </summary>
        public double ColumnsMinWidth
        {
            // Per-column minimum width, 43 by default; Win_SizeChanged divides ActualWidth by it
            // to get the column count, so a larger value gives fewer columns for the same window
            // width.
            get { return (double)GetValue(ColumnsMinWidthProperty); }
            set { SetValue(ColumnsMinWidthProperty, value); }
        }

        /// <summary>
        /// 模块个数
        /// </summary>
        public static readonly DependencyProperty DetailColumnsProperty =
            DependencyProperty.Register("DetailColumns", typeof(int), typeof(BidOfferDetailWindow), new PropertyMetadata(5));

        /// <summary>
        /// 模块个数
        /// </summary>
        public int DetailColumns
        {
            // Starts at 5 and keeps that value until Win_SizeChanged first runs with data present;
            // each value that handler writes is at least 3.
            get { return (int)GetValue(DetailColumnsProperty); }
            set { SetValue(DetailColumnsProperty, value); }
        }

        /// <summary>
        /// 分隔线颜色
        /// </summary>
        public static readonly DependencyProperty SpliterBrushProperty =
            DependencyProperty.Register("SpliterBrush", typeof(SolidColorBrush), typeof(BidOfferDetailWindow), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));

        /// <summary>
        /// 分隔线颜色
        /// </summary>
        public System.Windows.Media.SolidColorBrush SpliterBrush
        {
            get { return (System.Windows.Media.SolidColorBrush)GetValue(SpliterBrushProperty); }
            set { SetValue(SpliterBrushProperty, value); }
        }

        /// <summary>
        /// 是否停止刷新
        /// </summary>
        public static readonly DependencyProperty IsStopProperty =
           DependencyProperty.Register("IsStop", typeof(bool), typeof(BidOfferDetailWindow), new PropertyMetadata(false));

        /// <summary>
        /// 是否停止刷新
        /// </summary>
        public bool IsStop
        {
            // This class only stores the flag and never reads it itself; pausing refresh depends
            // on whatever reads or binds IsStop.
            get { return (bool)GetValue(IsStopProperty); }
            set { SetValue(IsStopProperty, value); }
        }

        /// <summary>
        /// 买卖盘颜色
        /// </summary>
        public static readonly DependencyProperty BidOfferForegroundProperty =
            DependencyProperty.Register("BidOfferForeground", typeof(SolidColorBrush), typeof(BidOfferDetailWindow), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));

        /// <summary> 
        /// 买卖盘颜色
        /// </summary>
        public System.Windows.Media.SolidColorBrush BidOfferForeground
        {
            // The default brush object given in each registration's metadata is one instance
            // shared by every window that doesn't set its own value, so these defaults are white
            // for all windows alike.
            get { return (System.Windows.Media.SolidColorBrush)GetValue(BidOfferForegroundProperty); }
            set { SetValue(BidOfferForegroundProperty, value); }
        }

        /// <summary>
        /// 标题背景色
        /// </summary>
        public static readonly DependencyProperty TitleBackgroundProperty =
            DependencyProperty.Register("TitleBackground", typeof(SolidColorBrush), typeof(BidOfferDetailWindow), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));

        /// <summary>
        /// 标题背景色
        /// </summary>
        public SolidColorBrush TitleBackground
        {
            get { return (SolidColorBrush)GetValue(TitleBackgroundProperty); }
            set { SetValue(TitleBackgroundProperty, value); }
        }

        /// <summary>
        /// 买卖盘数据
        /// </summary>
        public static readonly DependencyProperty BidOfferDetailProperty =
            DependencyProperty.Register("BidOfferDetail", typeof(BidOfferDetailModel), typeof(BidOfferDetailWindow),
                new PropertyMetadata(null));

        /// <summary>
        /// 买卖盘数据
        /// </summary>
        public BidOfferDetailModel BidOfferDetail
        {
            // Null by default, which Win_SizeChanged treats as nothing to lay out, as it does an
            // empty Items collection. No change callback is registered, so assigning a new model
            // does not recompute DetailColumns; that waits for the next size change.
            get { return (BidOfferDetailModel)GetValue(BidOfferDetailProperty); }
            set { SetValue(BidOfferDetailProperty, value); }
        }

        /// <summary>
        /// 行情数据等于昨收显示颜色
        /// </summary>
        public static readonly DependencyProperty ValueNormalBrushProperty = DependencyProperty.Register(
                                   "ValueNormalBrush",
                                   typeof(SolidColorBrush),
                                   typeof(BidOfferDetailWindow),
                                   new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2d, 0xe7, 0xd2))));

        /// <summary>
        /// 行情数据等于昨收显示颜色
        /// </summary>
        public SolidColorBrush ValueNormalBrush
        {
            // The three price brushes describe a value compared with the previous close: Normal
            // when equal, Up when higher, Down when lower; the choice between them is made outside
            // this class.
            get { return (SolidColorBrush)GetValue(ValueNormalBrushProperty); }
            set { SetValue(ValueNormalBrushProperty, value); }
        }

        /// <summary>
        /// 行情数据大于昨收显示颜色
        /// </summary>
        public static readonly DependencyProperty ValueUpBrushProperty = DependencyProperty.Register(
                                   "ValueUpBrush",
                                   typeof(SolidColorBrush),
                                   typeof(BidOfferDetailWindow),
                                   new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0xff, 0x66, 0x70))));

        /// <summary>
        /// 行情数据大于昨收显示颜色
        /// </summary>
        public SolidColorBrush ValueUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }

        /// <summary>
        /// 行情数据小于昨收显示颜色
        /// </summary>
        public static readonly DependencyProperty ValueDownBrushProperty = DependencyProperty.Register(
                                   "ValueDownBrush",
                                   typeof(SolidColorBrush),
                                   typeof(BidOfferDetailWindow),
                                   new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2d, 0xe7, 0xd2))));

        /// <summary>
        /// 行情数据小于昨收显示颜色
        /// </summary>
        public SolidColorBrush ValueDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }

        /// <summary>
        /// 大额委托显示颜色
        /// </summary>
        public static readonly DependencyProperty OfferBigBrushProperty =
            DependencyProperty.Register("OfferBigBrush", typeof(SolidColorBrush), typeof(BidOfferDetailWindow), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));

        /// <summary>
        /// 大额委托显示颜色
        /// </summary>
        public static readonly DependencyProperty BidBigBrushProperty =
            DependencyProperty.Register("BidBigBrush", typeof(SolidColorBrush), typeof(BidOfferDetailWindow), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));

        /// <summary> 
        /// 大额委托显示颜色
        /// </summary>
        public System.Windows.Media.SolidColorBrush BidBigBrush
        {
            // BidBigBrushProperty has this CLR wrapper, while OfferBigBrushProperty is reached
            // only through GetValue, SetValue or bindings.
            get { return (System.Windows.Media.SolidColorBrush)GetValue(BidBigBrushProperty); }
            set { SetValue(BidBigBrushProperty, value); }
        }

        /// <summary>
        /// 构造
        /// </summary>
        public BidOfferDetailWindow()
        {
            // Loads the XAML-defined content before the resize handler is attached.
            InitializeComponent();
            //窗口大小改变或初始化时触发
            this.SizeChanged += Win_SizeChanged;
        }

        /// <summary>
        /// 窗口大小改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Win_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // With no model or no items there is nothing to split into columns, so the handler
            // leaves DetailColumns at its previous value, initially 5.
            if (this.BidOfferDetail == null || this.BidOfferDetail.Items.Count == 0)
            {
                return;
            }

            //模块个数
            int _detailColumns = (int)(ActualWidth / ColumnsMinWidth);
            //模块个数不能小于3
            if (_detailColumns <= 3)
            { _detailColumns = 3; }
            // Truncating division counts how many whole columns of ColumnsMinWidth fit. For
            // example, ActualWidth 300 with 43 gives 6.97, stored as 6. Width 150 gives 3.49,
            // which becomes 3. Width 100 gives 2, and any result at or below 3 is raised to 3.
            this.DetailColumns = _detailColumns;
        }

        /// <summary>
        /// 点击关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClosebTN_Click(object sender, RoutedEventArgs e)
        {
            // Hide keeps the window object and its property values alive for reuse; a WPF window
            // that has been closed cannot be shown again.
            this.Hide();
        }
    }
}
