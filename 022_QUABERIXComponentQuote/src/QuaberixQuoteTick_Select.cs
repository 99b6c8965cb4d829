/*
 * Defines routed event arguments for selecting a tick view model and for double-clicking a quote
 * code, plus a converter that maps a boolean-like value to Visibility. Both argument types take
 * the RoutedEvent in their full constructors, and WPF needs that set before the arguments can be
 * raised.
 */
using QUABERIX.Common.Models;
using System;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    public class TickSelectEventArgs : RoutedEventArgs
    {

        private QuaberixQuoteTickVM tickInfo;

        public QuaberixQuoteTickVM TickInfo
        {
            get { return tickInfo; }
            set { tickInfo = value; }
        }

        public TickSelectEventArgs()
        {

        }

        /// <summary>
        /// Sets RoutedEvent here so the arguments can be passed straight to RaiseEvent.
        /// </summary>
        public TickSelectEventArgs(QuaberixQuoteTickVM tickInfo, RoutedEvent routedEvent)
        {
            this.TickInfo = tickInfo;
            this.RoutedEvent = routedEvent;
        }
    }


    public class TickDoubleClickEventArgs : RoutedEventArgs
    {

        private QuoteCode quoteCode;

        public QuoteCode QuoteCode
        {
            get { return quoteCode; }
            set { quoteCode = value; }
        }
        
        public TickDoubleClickEventArgs()
        {

        }

        public TickDoubleClickEventArgs(QuoteCode quoteCode, RoutedEvent routedEvent)
        {
            this.QuoteCode = quoteCode;
            this.RoutedEvent = routedEvent;
        }
    }

    /// <summary>
    /// 方向可见性转换类
    /// </summary>
    public class DirectionVisiblityConverter : System.Windows.Data.IValueConverter  
    {  
   
  
        /// <summary>
        /// Converts with value.ToString() and bool.TryParse, so both a bool and the strings "true"
        /// or "False" work. True becomes Collapsed, false becomes Visible, and null or any other
        /// text becomes Collapsed.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)  
        {
            if (value == null)
            {
                return Visibility.Collapsed;
            }
            bool arrow;
            if(bool.TryParse(value.ToString(), out arrow))
            {
                return arrow ? Visibility.Collapsed : Visibility.Visible;
            }
            return Visibility.Collapsed;
        }
  
        /// <summary>
        /// Throws on any call, so bindings that use this converter must be one-way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)  
        {  
            throw new NotSupportedException();
        }  
    }
}
