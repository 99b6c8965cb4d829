/*
 * Holds a title string and its brush as dependency properties, so both can be bound and styled in
 * XAML; Title defaults to an empty string and Foreground to null.
 */
using QUABERIX.Component.Quote.Common;
using System.Windows;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    public class BaseTitle : DependencyObject
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title), typeof(string), typeof(BaseTitle), new PropertyMetadata(string.Empty));
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Foreground starts null, so code that reads it before anything sets it must handle a
        /// missing brush.
        /// </summary>
        public static readonly DependencyProperty ForegroundProperty = DependencyProperty.Register(nameof(Foreground), typeof(SolidColorBrush), typeof(BaseTitle), new PropertyMetadata(null));
        public SolidColorBrush Foreground
        {
            get { return (SolidColorBrush)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }
    }
}
