/*
 * Shows two index trend charts taken from template parts and gives them their quote codes once,
 * when the content is initialized. IsHKIndexContrast picks which fixed pair of codes the upper and
 * lower charts get. The label-height multiplier is copied onto both charts at the same time.
 * Dispose releases whichever charts were found.
 */
using QUABERIX.Core;
using QUABERIX.Common.Models;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteHKIndexContrast : ComponentBase, System.IDisposable
    {
        #region DependencyProperty
        public double TLineYAxisLabeltexHeightMultiples
        {
            get { return (double)GetValue(TLineYAxisLabeltexHeightMultiplesProperty); }
            set { SetValue(TLineYAxisLabeltexHeightMultiplesProperty, value); }
        }
        /// <summary>
        /// Defaults to 2.5 and is read only in OnComponentContentInitialized, so later changes
        /// don't reach the charts.
        /// </summary>
        public static readonly DependencyProperty TLineYAxisLabeltexHeightMultiplesProperty = DependencyProperty.Register("TLineYAxisLabeltexHeightMultiples", typeof(double), typeof(QuaberixQuoteHKIndexContrast), new PropertyMetadata(2.5));

        [Description("是否是港股指数对比")]
        public bool IsHKIndexContrast
        {
            get { return (bool)GetValue(IsHKIndexContrastProperty); }
            set { SetValue(IsHKIndexContrastProperty, value); }
        }
        /// <summary>
        /// Defaults to true, so the first code pair is used unless this is set otherwise before
        /// initialization.
        /// </summary>
        public static readonly DependencyProperty IsHKIndexContrastProperty = DependencyProperty.Register("IsHKIndexContrast", typeof(bool), typeof(QuaberixQuoteHKIndexContrast), new PropertyMetadata(true));
        #endregion
        static QuaberixQuoteHKIndexContrast()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteHKIndexContrast), new FrameworkPropertyMetadata(typeof(QuaberixQuoteHKIndexContrast)));
        }
        public QuaberixQuoteHKIndexContrast()
        {
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
        }

        private QuaberixQuoteIndexTrendChart _upperTrendBoard;
        private QuaberixQuoteIndexTrendChart _lowerTrendBoard;
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            this._upperTrendBoard = this.FindFirstVisualChild<QuaberixQuoteIndexTrendChart>("PART_UpT_Chart");
            this._lowerTrendBoard = this.FindFirstVisualChild<QuaberixQuoteIndexTrendChart>("PART_DownT_Chart");
            // If either part is missing, neither chart is configured, not even the one that was
            // found.
            if (_upperTrendBoard == null || this._lowerTrendBoard == null)
            {
                return;
            }
            _upperTrendBoard.TLineYAxisLabeltexHeightMultiples = this.TLineYAxisLabeltexHeightMultiples;
            _lowerTrendBoard.TLineYAxisLabeltexHeightMultiples = this.TLineYAxisLabeltexHeightMultiples;


            if (IsHKIndexContrast)//港股对比：HSI（恒生指数） 和 HSCEI（恒生H股指数）
            {
                this._upperTrendBoard.StockCodeKey = new QuoteCode("HSI", "1001");
                this._lowerTrendBoard.StockCodeKey = new QuoteCode("HSCEI", "1001");
            }
            else
            {
                // Both branches use the same second argument for every code; only the first part
                // differs between the pairs.
                this._upperTrendBoard.StockCodeKey = new QuoteCode("112060", "1001");
                this._lowerTrendBoard.StockCodeKey = new QuoteCode("112004", "1001");
            }
        }

        public void Dispose()
        {
            // The null checks cover templates where a part was missing and controls whose content
            // was never initialized.
            if (this._lowerTrendBoard != null)
            {
                this._lowerTrendBoard.Dispose();
            }
            if (this._upperTrendBoard != null)
            {
                this._upperTrendBoard.Dispose();
            }
        }
    }
}
