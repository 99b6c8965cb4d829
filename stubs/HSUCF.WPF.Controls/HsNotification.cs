// Stands in for the HSUCF host framework (HSUCF.WPF.Controls): short pop-up notices.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace HSUCF.WPF.Controls
{
    /// <summary>Where a notice appears.</summary>
    public enum RectType
    {
        MiddlePopUp
    }

    public static partial class HsNotification
    {
        /// <summary>Shows a notice that closes itself after a few seconds or on click.</summary>
        public static void Show(string title, string content, RectType rectType)
        {
            var text = new StackPanel { Margin = new Thickness(16) };
            text.Children.Add(new TextBlock { Text = title, FontWeight = FontWeights.Bold, Margin = new Thickness(0, 0, 0, 8) });
            text.Children.Add(new TextBlock { Text = content, TextWrapping = TextWrapping.Wrap });
            var window = new Window
            {
                Content = text,
                WindowStyle = WindowStyle.ToolWindow,
                Title = title,
                Topmost = true,
                ShowInTaskbar = false,
                SizeToContent = SizeToContent.WidthAndHeight,
                MaxWidth = 480,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };
            window.MouseLeftButtonUp += (s, e) => window.Close();
            var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(5) };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                window.Close();
            };
            window.Show();
            timer.Start();
        }
    }
}
