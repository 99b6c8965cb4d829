/*
 * Lets the user enter optional price, amount and time ranges in a popup and turns them into a
 * filter kind plus bounds for a confirm handler. On confirm, each text box or time picker is
 * parsed into a decimal. A blank or unparsable start becomes 0 and a blank or unparsable end
 * becomes decimal.MaxValue, so an open range means no limit. The ranges that differ from those
 * defaults pick the filter kind, and the handler gets the kind and all six bounds before the popup
 * closes. The reset button clears the inputs and raises the cancel delegate, while the close
 * button only hides the popup.
 */
using HSUCF.WPF.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// QuaberixQuoteTickFilter.xaml 的交互逻辑
    /// </summary>
    public partial class QuaberixQuoteTickFilter : Popup
    {
        /// <summary>
        /// Visibility dependency property that defaults to Visible; this code-behind only stores it
        /// and never reads it.
        /// </summary>
        public static readonly DependencyProperty ShowPriceConditionProperty =
        DependencyProperty.Register("ShowPriceCondition", typeof(Visibility), typeof(QuaberixQuoteTickFilter), new PropertyMetadata(Visibility.Visible));

        public Visibility ShowPriceCondition
        {
            get
            {
                return (Visibility)this.GetValue(ShowPriceConditionProperty);
            }
            set
            {
                this.SetValue(ShowPriceConditionProperty, value);
            }
        }

        public static readonly DependencyProperty ShowTimeConditionProperty =
        DependencyProperty.Register("ShowTimeCondition", typeof(Visibility), typeof(QuaberixQuoteTickFilter), new PropertyMetadata(Visibility.Visible));

        public Visibility ShowTimeCondition
        {
            get
            {
                return (Visibility)this.GetValue(ShowTimeConditionProperty);
            }
            set
            {
                this.SetValue(ShowTimeConditionProperty, value);
            }
        }
        public QuaberixQuoteTickFilter()
        {
            InitializeComponent();

            // Both time pickers start empty, and DoTryParse reads an empty picker as no time
            // limit.
            this.timeNumEnd.Value = null;
            this.timeNumStart.Value = null;
        }

        /// <summary>
        /// These are public or internal delegate fields rather than events, so callers assign or
        /// combine them directly, and each one is null-checked before it is invoked.
        /// </summary>
        internal QuaberixQuoteTickEventHandler TransactionFilterBtnOkEvent;

        public EventHandler TransactionFilterCancelEvent;

        private void btnQuertQuery_Click(object sender, RoutedEventArgs e)
        {
            QuaberixQuoteTickFilterType filterType = QuaberixQuoteTickFilterType.None;
            decimal amountStart = 0, amountEnd = 0, priceStart = 0, priceEnd = 0, timeStart = 0, timeEnd = 0;

            // Starts fall back to 0 and ends fall back to decimal.MaxValue, so a range left blank
            // on both sides gives the pair (0, MaxValue), which the checks below treat as unset.
            DoTryParse(this.priceNumStart.Text, out priceStart, 0);
            DoTryParse(this.priceNumEnd.Text, out priceEnd, decimal.MaxValue);
            DoTryParse(this.amountNumStart.Text, out amountStart, 0);

            DoTryParse(this.amountNumEnd.Text, out amountEnd, decimal.MaxValue);
            DoTryParse(this.timeNumStart.Value, out timeStart, 0);
            DoTryParse(this.timeNumEnd.Value, out timeEnd, decimal.MaxValue);
            // A range counts as set when its start is above 0 or its end is not MaxValue. Price
            // "10" to blank gives (10, MaxValue) and counts, but a start of 0 or below with a
            // blank end does not. The checks run from all three ranges, through the pairs, to
            // single ranges, and the kind stays None when nothing is set.
            if ((amountStart > 0 || amountEnd != decimal.MaxValue) && (priceStart > 0 || priceEnd != decimal.MaxValue) && (timeStart > 0 || timeEnd != decimal.MaxValue))//3个都有值
            {
                filterType = QuaberixQuoteTickFilterType.PriceAmountAndTime;
            }           
            else if ((amountStart > 0 || amountEnd != decimal.MaxValue) && (priceStart > 0 || priceEnd != decimal.MaxValue))
            {
                filterType = QuaberixQuoteTickFilterType.PriceAndAmount;
            }
            else if ((amountStart > 0 || amountEnd != decimal.MaxValue) && (timeStart > 0 || timeEnd != decimal.MaxValue))
            {
                filterType = QuaberixQuoteTickFilterType.AmountAndTime;
            }
           else if ((priceStart > 0 || priceEnd != decimal.MaxValue) && (timeStart > 0 || timeEnd != decimal.MaxValue))
            {
                filterType = QuaberixQuoteTickFilterType.PriceAndTime;
            }
            else if (priceStart > 0 || priceEnd != decimal.MaxValue)
            {
                filterType = QuaberixQuoteTickFilterType.Price;
            }
            else if (amountStart > 0 || amountEnd != decimal.MaxValue)
            {
                filterType = QuaberixQuoteTickFilterType.Amount;
            }
            else if (timeStart > 0 || timeEnd != decimal.MaxValue)
            {
                filterType = QuaberixQuoteTickFilterType.Time;
            }
            // All six bounds are passed even for unset ranges, where they hold 0 and MaxValue.
            QuaberixQuoteTickFilterConditionArgs condition = new QuaberixQuoteTickFilterConditionArgs()
            {
                TransactionStartPrice = priceStart,
                TransactionEndPrice = priceEnd,
                TransactionStartAmount = amountStart,
                TransactionEndAmount = amountEnd,
                TickStartTime = timeStart,
                TickEndTime = timeEnd
            };
            if (TransactionFilterBtnOkEvent != null)
            {
                TransactionFilterBtnOkEvent(this, new QuaberixQuoteTickEventArgs(filterType, condition));
            }
            // The popup closes only after the handler has run.
            this.IsOpen = false;
        }

        /// <summary>
        /// Parses a text box value and returns the default for null, whitespace or unparsable text.
        /// TryParse writes 0 when it fails, so the default is assigned again after it.
        /// </summary>
        private void DoTryParse(string inputString, out decimal result, decimal defaultValue = 0)
        {
            result = defaultValue;
            if (string.IsNullOrWhiteSpace(inputString))
            {
                return;
            }
            if (!decimal.TryParse(inputString, out result))
            {
                result = defaultValue;
            }
        }

        /// <summary>
        /// Turns a time into the digits HHmmss read as a number. For example, 09:30:15 becomes
        /// 93015 because the leading zero is dropped, and 00:00:00 becomes 0, which the set-range
        /// check cannot tell from an empty start.
        /// </summary>
        private void DoTryParse(DateTime? inputString, out decimal result, decimal defaultValue = 0)
        {
            result = defaultValue;
            if (inputString == null)
            {
                return;
            }
            if (!decimal.TryParse(inputString.Value.ToString("HHmmss"), out result))
            {
                result = defaultValue;
            }
        }

        /// <summary>
        /// Resets every input and notifies the cancel delegate, and the popup stays open
        /// afterwards.
        /// </summary>
        private void btnQuertCancel_Click(object sender, RoutedEventArgs e)
        {
            this.priceNumStart.Text = "";
            this.amountNumStart.Text = "";
            this.priceNumEnd.Text = "";
            this.amountNumEnd.Text = "";
            this.timeNumStart.Value = null;
            this.timeNumEnd.Value = null;
            if (TransactionFilterCancelEvent != null)
            {
                TransactionFilterCancelEvent(this, new EventArgs());
            }
            this.IsOpen = true;
        }

        /// <summary>
        /// Hides the popup without calling either delegate, so the inputs keep their values.
        /// </summary>
        private void btnQuertClose_Click(object sender, RoutedEventArgs e)
        {
            this.IsOpen = false;
        }
    }
}
