/*
 * Holds the display values for one quote tick row: strings for time, price, amount, count, balance
 * and change, brushes to colour three of them, an icon path and size, and a flag. Every property
 * except TimeStamp is read and written through the base class's GetValue and SetValue.
 */
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteTickVM : HSUCF.WPF.Core.ViewModelBase
    {
        string timeStamp;
        /// <summary>
        /// TimeStamp is stored in a plain field and never goes through SetValue, so whatever
        /// SetValue does on a change does not happen for it.
        /// </summary>
        public string TimeStamp
        {
            get { return timeStamp; }
            set { timeStamp = value; }
        }

        /// <summary>
        /// Each getter and setter passes a lambda naming its own property to the base class, so
        /// both accessors of one property must name the same member.
        /// </summary>
        public string Time { get => GetValue(() => Time); set => SetValue(() => Time, value); }
        public string Price { get => GetValue(() => Price); set => SetValue(() => Price, value); }
        /// <summary>
        /// Price, Amount and Balance each have their own Brush property.
        /// </summary>
        public Brush PriceBrush { get => GetValue(() => PriceBrush); set => SetValue(() => PriceBrush, value); }
        public string Amount { get => GetValue(() => Amount); set => SetValue(() => Amount, value); }
        public Brush AmountBrush { get => GetValue(() => AmountBrush); set => SetValue(() => AmountBrush, value); }
        public string IconPath { get => GetValue(() => IconPath); set => SetValue(() => IconPath, value); }
        public int IconSize { get => GetValue(() => IconSize); set => SetValue(() => IconSize, value); }
        public string Count { get => GetValue(() => Count); set => SetValue(() => Count, value); }
        public string Balance { get => GetValue(() => Balance); set => SetValue(() => Balance, value); }
        public string Change { get => GetValue(() => Change); set => SetValue(() => Change, value); }
        public Brush BalanceBrush { get => GetValue(() => BalanceBrush); set => SetValue(() => BalanceBrush, value); }

        public bool IsCollectBidTick { get => GetValue(() => IsCollectBidTick); set => SetValue(() => IsCollectBidTick, value); }
    }
}
