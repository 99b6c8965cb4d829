/*
 * Keeps the scroll state of a paged quote board, where TotalCount and ViewportSize drive Maximum,
 * Visibility and the clamping of Value. A change to either of those two runs the same callback
 * logic, so the scroll range follows the latest pair. Within this class only those callbacks write
 * Maximum, while Value can be set freely, for example by a binding.
 */
using System;
using System.Linq;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    public class QuoteBoardViewManager: DependencyObject
    {
        /// <summary>
        /// When every row fits (TotalCount ≤ ViewportSize), the scrollbar takes VisibilityDefault;
        /// otherwise it is Visible. Maximum is the first row index of the last full page. For
        /// example, 50 rows with a viewport of 20 gives Maximum 30, and a Value of 40 is pulled
        /// back to 30.
        /// </summary>
        public static readonly DependencyProperty TotalCountProperty = DependencyProperty.Register("TotalCount", typeof(int), typeof(QuoteBoardViewManager), new PropertyMetadata(0, (d, v) =>
        {
            var manager = d as QuoteBoardViewManager;
            if (manager == null)
            {
                return;
            }
            manager.Visibility = manager.TotalCount <= manager.ViewportSize ? manager.VisibilityDefault : Visibility.Visible;


            // Math.Max keeps Maximum at zero when there are fewer rows than the viewport holds, as
            // with 10 rows and a viewport of 20.
            manager.Maximum = Math.Max(0, manager.TotalCount - manager.ViewportSize);

            if (manager.Value > manager.Maximum)
            {
                manager.Value = manager.Maximum;
            }

        }));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(int), typeof(QuoteBoardViewManager), new PropertyMetadata(0));
        /// <summary>
        /// Repeats the TotalCount callback's steps, so resizing the viewport also recomputes the
        /// range and clamps Value.
        /// </summary>
        public static readonly DependencyProperty ViewportSizeProperty = DependencyProperty.Register("ViewportSize", typeof(int), typeof(QuoteBoardViewManager), new PropertyMetadata(0, (d, v) =>
        {
            var manager = d as QuoteBoardViewManager;
            if (manager == null)
            {
                return;
            }
            manager.Visibility = manager.TotalCount <= manager.ViewportSize ? manager.VisibilityDefault : Visibility.Visible;


            manager.Maximum = Math.Max(0, manager.TotalCount - manager.ViewportSize);

            if (manager.Value > manager.Maximum)
            {
                manager.Value = manager.Maximum;
            }

        }));
        /// <summary>
        /// Value has no coercion of its own, so setting it directly is not clamped; only the two
        /// callbacks pull it down to Maximum.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(int), typeof(QuoteBoardViewManager), new PropertyMetadata(0));
        public static readonly DependencyProperty VisibilityProperty = DependencyProperty.Register("Visibility", typeof(Visibility), typeof(QuoteBoardViewManager), new PropertyMetadata(Visibility.Collapsed));
        /// <summary>
        /// Changing VisibilityDefault by itself does not update Visibility; its new value is read
        /// only at the next TotalCount or ViewportSize change.
        /// </summary>
        public static readonly DependencyProperty VisibilityDefaultProperty = DependencyProperty.Register("VisibilityDefault", typeof(Visibility), typeof(QuoteBoardViewManager), new PropertyMetadata(Visibility.Collapsed));

        public QuoteBoardViewManager()
        {
            this.VisibilityDefault = Visibility.Collapsed;
        }

        public int TotalCount
        {
            get { return (int)GetValue(TotalCountProperty); }
            set { SetValue(TotalCountProperty, value); }
        }

        public int Maximum
        {
            get { return (int)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public int ViewportSize
        {
            get { return (int)GetValue(ViewportSizeProperty); }
            set { SetValue(ViewportSizeProperty, value); }
        }

        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public Visibility Visibility
        {
            get { return (Visibility)GetValue(VisibilityProperty); }
            set { SetValue(VisibilityProperty, value); }
        }
        public Visibility VisibilityDefault
        {
            get { return (Visibility)GetValue(VisibilityDefaultProperty); }
            set { SetValue(VisibilityDefaultProperty, value); }
        }
    }
}
