/*
 * A button that hands its clicks to subscribers of the static DelayedClicked event. If there are
 * none, it shows a Chinese error box, owned by the button's window, saying the quote database
 * connection may have failed.
 */
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.ComponentModel;

namespace QUABERIX.Component.Quote {
    public partial class QuaberixQuoteDelayedButton : UserControl {

        /// <summary>
        /// Static, so one subscription receives clicks from every instance; the clicked button
        /// arrives as sender.
        /// </summary>
        public static event EventHandler DelayedClicked;

        /// <summary>
        /// Registered without metadata, so both hover brushes default to null until set.
        /// </summary>
        public static readonly DependencyProperty MouseOverBackgroundProperty = DependencyProperty.Register("MouseOverBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteDelayedButton));

        public static readonly DependencyProperty MouseOverForegroundProperty = DependencyProperty.Register("MouseOverForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteDelayedButton));

        public SolidColorBrush MouseOverBackground {
            get { return this.GetValue(MouseOverBackgroundProperty) as SolidColorBrush; }
            set { this.SetValue(MouseOverBackgroundProperty, value); }
        }

        public SolidColorBrush MouseOverForeground {
            get { return this.GetValue(MouseOverForegroundProperty) as SolidColorBrush; }
            set { this.SetValue(MouseOverForegroundProperty, value); }
        }

        public QuaberixQuoteDelayedButton() {
            InitializeComponent();
        }

        private void hsButton_Click(object a, RoutedEventArgs b) {
            // A subscriber replaces the error box entirely; the box appears only while nobody is
            // subscribed.
            if (DelayedClicked != null) { DelayedClicked(this, b); return; }
            QuaberixMessageBox.Show(Window.GetWindow(this), "这可能是行情数据库连接异常",
                "错误", "确定", Visibility.Collapsed);
        }
    }
}
