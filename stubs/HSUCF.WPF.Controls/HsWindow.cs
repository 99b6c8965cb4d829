// Stands in for the HSUCF host framework (HSUCF.WPF.Controls): the host's window.
using System;
using System.IO;
using System.Windows;

namespace HSUCF.WPF.Controls
{
    public partial class HsWindow : Window
    {
        public static readonly DependencyProperty SaveWindowPositionProperty =
            DependencyProperty.Register(nameof(SaveWindowPosition), typeof(bool), typeof(HsWindow), new PropertyMetadata(false));

        public static readonly DependencyProperty ShowIconProperty =
            DependencyProperty.Register(nameof(ShowIcon), typeof(bool), typeof(HsWindow), new PropertyMetadata(true));

        public HsWindow()
        {
            SourceInitialized += (s, e) => RestorePosition();
            Closing += (s, e) => StorePosition();
        }

        /// <summary>true: the window's place and size are kept per window class between runs.</summary>
        public bool SaveWindowPosition
        {
            get { return (bool)GetValue(SaveWindowPositionProperty); }
            set { SetValue(SaveWindowPositionProperty, value); }
        }

        /// <summary>Whether the title bar of the host's window template shows the icon.</summary>
        public bool ShowIcon
        {
            get { return (bool)GetValue(ShowIconProperty); }
            set { SetValue(ShowIconProperty, value); }
        }

        private string PositionFile =>
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WindowPosition", GetType().FullName + ".txt");

        private void RestorePosition()
        {
            if (!SaveWindowPosition || !File.Exists(PositionFile)) return;
            string[] parts = File.ReadAllText(PositionFile).Split(',');
            double left, top, width, height;
            if (parts.Length == 4 && double.TryParse(parts[0], out left) && double.TryParse(parts[1], out top)
                && double.TryParse(parts[2], out width) && double.TryParse(parts[3], out height))
            {
                WindowStartupLocation = WindowStartupLocation.Manual;
                Left = left;
                Top = top;
                Width = width;
                Height = height;
            }
        }

        private void StorePosition()
        {
            if (!SaveWindowPosition || WindowState != WindowState.Normal) return;
            Directory.CreateDirectory(Path.GetDirectoryName(PositionFile));
            File.WriteAllText(PositionFile, string.Join(",", Left, Top, ActualWidth, ActualHeight));
        }
    }
}
