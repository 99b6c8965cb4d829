using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// The K-line chart's row of indicator buttons: one item per indicator name; the indicators
    /// shown on the chart are the selected items. SelectedWindow is the number of sub panels.
    /// </summary>
    public class QuaberixQuoteIndicatorList : ListBox
    {
        public static readonly DependencyProperty SelectedWindowProperty =
            DependencyProperty.Register("SelectedWindow", typeof(int), typeof(QuaberixQuoteIndicatorList), new PropertyMetadata(1));

        private bool quiet;

        public QuaberixQuoteIndicatorList()
        {
            SelectionMode = SelectionMode.Multiple;
            ItemsSource = Indicators;
        }

        public ObservableCollection<string> Indicators { get; } = new ObservableCollection<string>();

        public int SelectedWindow
        {
            get { return (int)GetValue(SelectedWindowProperty); }
            set { SetValue(SelectedWindowProperty, value); }
        }

        public void SetSelectedWindow(int windowNum)
        {
            SelectedWindow = windowNum;
        }

        /// <summary>Marks the indicator as shown (null: marks none); raises no selection event.</summary>
        public void SetIndicatorSelectedStaus(string indicatorName)
        {
            quiet = true;
            try
            {
                if (indicatorName == null)
                {
                    SelectedItems.Clear();
                }
                else if (Indicators.Contains(indicatorName) && !SelectedItems.Contains(indicatorName))
                {
                    SelectedItems.Add(indicatorName);
                }
            }
            finally
            {
                quiet = false;
            }
        }

        /// <summary>Marks only this indicator as shown (the chart shows one at a time).</summary>
        public void SetSelectedIndicator(string indicatorName)
        {
            SetIndicatorSelectedStaus(null);
            SetIndicatorSelectedStaus(indicatorName);
        }

        /// <summary>Unmarks the indicator; remove: also takes it off the list.</summary>
        public void DelSelectedIndicators(string indicatorName, bool remove)
        {
            quiet = true;
            try
            {
                SelectedItems.Remove(indicatorName);
                if (remove)
                {
                    Indicators.Remove(indicatorName);
                }
            }
            finally
            {
                quiet = false;
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            if (!quiet)
            {
                base.OnSelectionChanged(e);
            }
        }
    }
}
