/*
 * Finds two index trend charts in its template once content is initialized, gives both this
 * control's Y-axis label height multiple, and assigns each a fixed quote code; Dispose disposes
 * whichever charts were found.
 */
namespace QUABERIX.Component.Quote
{
    using QUABERIX.Core;

    using QUABERIX.Common.Config;
    using QUABERIX.Common.Models;

    using System;
    using System.ComponentModel;
    using QUABERIX.Adapter.Quote;
    using System.Windows;

    /// <summary>
    /// 指数对比曲线
    /// </summary>
    public class QuaberixQuoteHSIndexContrast : QUABERIX.Core.ComponentBase, IDisposable
    {
        /// <summary>
        /// Y轴文字高度倍数属性
        /// </summary>
        public static readonly DependencyProperty TLineYAxisLabeltexHeightMultiplesProperty =
            DependencyProperty.Register("TLineYAxisLabeltexHeightMultiples",
            typeof(double), typeof(QuaberixQuoteHSIndexContrast),
            new PropertyMetadata(2.5));

        /// <summary>
        /// Y轴文字高度倍数属性
        /// </summary>
        public double TLineYAxisLabeltexHeightMultiples
        {
            // Default 2.5; the value is copied into both charts only at content initialization, so
            // later changes do not reach them.
            get { return (double)GetValue(TLineYAxisLabeltexHeightMultiplesProperty); }
            set { SetValue(TLineYAxisLabeltexHeightMultiplesProperty, value); }
        }

        /// <summary>
        /// Initializes static members of the <see cref="QuaberixQuoteHSIndexContrast"/> class.
        /// </summary>
        static QuaberixQuoteHSIndexContrast()
        {
            // Makes WPF use the style keyed by this type, whose template must contain the parts
            // szZhishu and depthZhishu.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteHSIndexContrast), new FrameworkPropertyMetadata(typeof(QuaberixQuoteHSIndexContrast)));

        }

        #region 变量定义
        /// <summary>
        /// 上证指数控件
        /// </summary>
        private QuaberixQuoteIndexTrendChart _szIndexTrend;

        /// <summary>
        /// 深证成指控件
        /// </summary>
        private QuaberixQuoteIndexTrendChart _depthIndexTrend;

        /// <summary>
        /// Initializes a new instance of the <see cref="QuaberixQuoteHSIndexContrast"/> class.
        /// </summary>
        public QuaberixQuoteHSIndexContrast()
        {
            DesignerProperties.GetIsInDesignMode(this);
        }


        /// <summary>
        /// 加载内容完毕事件
        /// </summary>
        /// <param name="e">路由是事件参数</param>
        protected override void OnComponentContentInitialized(System.Windows.RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            // Both charts are found by name; if either is missing, neither is configured.
            _szIndexTrend = VisualTreeOper.FindFirstVisualChild<QuaberixQuoteIndexTrendChart>(this, "szZhishu");
            _depthIndexTrend = VisualTreeOper.FindFirstVisualChild<QuaberixQuoteIndexTrendChart>(this, "depthZhishu");

            if (_szIndexTrend == null || _depthIndexTrend == null) { return; }
            _szIndexTrend.TLineYAxisLabeltexHeightMultiples = this.TLineYAxisLabeltexHeightMultiples;
            _depthIndexTrend.TLineYAxisLabeltexHeightMultiples = this.TLineYAxisLabeltexHeightMultiples;
            // The codes are fixed: market SH with code 000001 for the first chart and market SZ
            // with code 399001 for the second.
            _szIndexTrend.StockCodeKey = new QuoteCode("SH", "000001");
            _depthIndexTrend.StockCodeKey = new QuoteCode("SZ", "399001");
        }

  

        /// <summary>
        /// 资源销毁
        /// </summary>
        public void Dispose()
        {
            // Each chart is disposed only if it was found, so Dispose can be called before the
            // template is applied.
            if (_szIndexTrend != null) { _szIndexTrend.Dispose(); }
            if (_depthIndexTrend != null) { _depthIndexTrend.Dispose(); }
        }
        #endregion
    }
}
