using System.Windows;
using System.Windows.Media;
using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// One cell of the history-trade table: its text, colour and alignment.
    /// </summary>
    public partial class CommonHistoryTradeVM : ViewModelBase
    {
        public CommonHistoryTradeVM(string value, Brush foreground, HorizontalAlignment horizontalAlignment)
        {
            Value = value;
            Foreground = foreground;
            HorizontalAlignment = horizontalAlignment;
        }

        public string Value
        {
            get { return GetValue(() => Value); }
            set { SetValue(() => Value, value); }
        }

        public Brush Foreground
        {
            get { return GetValue(() => Foreground); }
            set { SetValue(() => Foreground, value); }
        }

        public HorizontalAlignment HorizontalAlignment
        {
            get { return GetValue(() => HorizontalAlignment); }
            set { SetValue(() => HorizontalAlignment, value); }
        }
    }
}
