/*
 * Works out scrollbar state for the quote board from two inputs: TotalCount (rows available) and
 * ViewportSize (rows that fit). A change to either sets Visibility, Maximum and Value together.
 * Setting Maximum from those callbacks fires the Maximum callback, which only sets Visibility
 * again to the same result. Value is clamped only when TotalCount or ViewportSize changes, not
 * when it is set directly.
 */
using System;
using System.Windows;

namespace QUABERIX.Component.Quote
{
   public class QuoteTBoardViewManager : DependencyObject
    {
         /// <summary>
         /// TotalCount's change callback is OnMaximumChanged, and MaximumProperty below uses
         /// OnCountChanged. The callback names do not match the properties they handle.
         /// </summary>
         public static readonly DependencyProperty TotalCountProperty = DependencyProperty.Register(
            "TotalCount", typeof(int), typeof(QuoteTBoardViewManager), new PropertyMetadata(0, OnMaximumChanged));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
           "Maximum", typeof(int), typeof(QuoteTBoardViewManager), new PropertyMetadata(0, OnCountChanged));

        public static readonly DependencyProperty ViewportSizeProperty = DependencyProperty.Register(
            "ViewportSize", typeof(int), typeof(QuoteTBoardViewManager), new PropertyMetadata(0, OnViewportSizeChanged));

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(int), typeof(QuoteTBoardViewManager), new PropertyMetadata(0));
        /// <summary>
        /// Visibility is derived from TotalCount and ViewportSize, not meant to be set directly. It
        /// starts Collapsed because TotalCount and ViewportSize both start at 0.
        /// </summary>
        public static readonly DependencyProperty VisibilityProperty = DependencyProperty.Register(
            "Visibility", typeof(Visibility), typeof(QuoteTBoardViewManager), new PropertyMetadata(Visibility.Collapsed));
        /// <summary>
        /// VisibilityDefault is the value Visibility takes when all rows fit in the viewport.
        /// Changing it does not recompute Visibility until TotalCount, ViewportSize or Maximum next
        /// changes.
        /// </summary>
        public static readonly DependencyProperty VisibilityDefaultProperty = DependencyProperty.Register(
           "VisibilityDefault", typeof(Visibility), typeof(QuoteTBoardViewManager), new PropertyMetadata(Visibility.Collapsed));
        
        public QuoteTBoardViewManager()
        {
            this.VisibilityDefault = Visibility.Collapsed;
        }

        /// <summary>
        /// 总数量
        /// </summary>
        public int TotalCount
        {
            get { return (int)this.GetValue(QuoteTBoardViewManager.TotalCountProperty); }
            set { this.SetValue(QuoteTBoardViewManager.TotalCountProperty, value); }
        }
        /// <summary>
        /// Runs when TotalCount changes. For example, TotalCount 50 and ViewportSize 20 give
        /// Visible and Maximum 30, and a Value of 40 is pulled back to 30. TotalCount 10 and
        /// ViewportSize 20 give VisibilityDefault and Maximum 0, because Math.Max stops it at -10.
        /// </summary>
        private static void OnMaximumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var quote = d as QuoteTBoardViewManager;
            if (quote == null)
            {
                return;
            }
            quote.Visibility = (quote.TotalCount <= quote.ViewportSize) ? quote.VisibilityDefault : Visibility.Visible;
            quote.Maximum = Math.Max(0, quote.TotalCount - quote.ViewportSize);
            if (quote.Value > quote.Maximum)
            {
                quote.Value = quote.Maximum;
            }
        }

        public int Maximum
        {
            get { return (int)this.GetValue(QuoteTBoardViewManager.MaximumProperty); }
            set { this.SetValue(QuoteTBoardViewManager.MaximumProperty, value); }
        }
        /// <summary>
        /// Runs when Maximum changes and only recomputes Visibility from TotalCount and
        /// ViewportSize. It does not read Maximum itself.
        /// </summary>
        private static void OnCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var quote = d as QuoteTBoardViewManager;
            if (quote == null)
            {
                return;
            }
            quote.Visibility = (quote.TotalCount <= quote.ViewportSize) ? quote.VisibilityDefault : Visibility.Visible;
        }

        public int ViewportSize
        {
            get { return (int)this.GetValue(QuoteTBoardViewManager.ViewportSizeProperty); }
            set { this.SetValue(QuoteTBoardViewManager.ViewportSizeProperty, value); }
        }
        /// <summary>
        /// Uses the same steps as the TotalCount callback, so a resize keeps Value within 0 to
        /// TotalCount minus ViewportSize when Value is not negative.
        /// </summary>
        private static void OnViewportSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var engin = d as QuoteTBoardViewManager;
            if (engin == null)
            {
                return;
            }
            engin.Visibility = (engin.TotalCount <= engin.ViewportSize) ? engin.VisibilityDefault : Visibility.Visible;
            engin.Maximum = Math.Max(0, engin.TotalCount - engin.ViewportSize);
            if (engin.Value > engin.Maximum)
            {
                engin.Value = engin.Maximum;
            }
        }

        public int Value
        {
            get { return (int)this.GetValue(QuoteTBoardViewManager.ValueProperty); }
            set { this.SetValue(QuoteTBoardViewManager.ValueProperty, value); }
        }
        public Visibility Visibility
        {
            get { return (Visibility)this.GetValue(QuoteTBoardViewManager.VisibilityProperty); }
            set { this.SetValue(QuoteTBoardViewManager.VisibilityProperty, value); }
        }

        public Visibility VisibilityDefault
        {
            get { return (Visibility)this.GetValue(QuoteTBoardViewManager.VisibilityDefaultProperty); }
            set { this.SetValue(QuoteTBoardViewManager.VisibilityDefaultProperty, value); }
        }
    }
}
