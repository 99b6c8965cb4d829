// Stands in for the HSUCF host framework (HSUCF.WPF.Controls): the host's message box dialog.
using System.Windows;
using System.Windows.Controls;

namespace HSUCF.WPF.Controls
{
    public partial class HsMessageBox : HsWindow
    {
        private readonly TextBlock _text = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(16) };
        private readonly StackPanel _buttons = new StackPanel
        {
            Orientation = Orientation.Horizontal,
            HorizontalAlignment = HorizontalAlignment.Right,
            Margin = new Thickness(8)
        };

        public HsMessageBox()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            MinWidth = 260;
            MaxWidth = 600;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var panel = new DockPanel();
            DockPanel.SetDock(_buttons, Dock.Bottom);
            panel.Children.Add(_buttons);
            panel.Children.Add(_text);
            Content = panel;
            SetButtons(MessageBoxButton.OK, MessageBoxResult.None);
        }

        public string Message
        {
            get { return _text.Text; }
            set { _text.Text = value; }
        }

        /// <summary>The button the user chose; None when the box was closed otherwise.</summary>
        public MessageBoxResult Result { get; private set; } = MessageBoxResult.None;

        public static MessageBoxResult Show(string message, string caption = "", MessageBoxButton button = MessageBoxButton.OK,
            MessageBoxImage icon = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.None)
        {
            return Show(null, message, caption, button, icon, defaultResult);
        }

        public static MessageBoxResult Show(string message, string caption, bool topmost)
        {
            return Show(null, message, caption, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.None, topmost);
        }

        /// <param name="topmost">true: the box stays above other windows.</param>
        public static MessageBoxResult Show(Window owner, string message, string caption = "", MessageBoxButton button = MessageBoxButton.OK,
            MessageBoxImage icon = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.None, bool topmost = false)
        {
            var box = new HsMessageBox { Message = message, Title = caption ?? string.Empty, Topmost = topmost };
            if (owner == null) owner = Application.Current?.MainWindow;
            if (owner != null && owner.IsVisible) box.Owner = owner;
            else box.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            box.SetButtons(button, defaultResult);
            box.ShowDialog();
            if (box.Result == MessageBoxResult.None)
                return button == MessageBoxButton.OK ? MessageBoxResult.OK : button == MessageBoxButton.YesNo ? MessageBoxResult.No : MessageBoxResult.Cancel;
            return box.Result;
        }

        public static MessageBoxResult ShowException(string message, string detail)
        {
            return ShowException(null, message, detail);
        }

        public static MessageBoxResult ShowException(Window owner, string message, string detail)
        {
            return Show(owner, message + "\r\n\r\n" + detail, string.Empty, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        private void SetButtons(MessageBoxButton button, MessageBoxResult defaultResult)
        {
            _buttons.Children.Clear();
            switch (button)
            {
                case MessageBoxButton.OK: AddButton("确定", MessageBoxResult.OK, defaultResult); break;
                case MessageBoxButton.OKCancel:
                    AddButton("确定", MessageBoxResult.OK, defaultResult);
                    AddButton("取消", MessageBoxResult.Cancel, defaultResult);
                    break;
                case MessageBoxButton.YesNo:
                    AddButton("是", MessageBoxResult.Yes, defaultResult);
                    AddButton("否", MessageBoxResult.No, defaultResult);
                    break;
                case MessageBoxButton.YesNoCancel:
                    AddButton("是", MessageBoxResult.Yes, defaultResult);
                    AddButton("否", MessageBoxResult.No, defaultResult);
                    AddButton("取消", MessageBoxResult.Cancel, defaultResult);
                    break;
            }
        }

        private void AddButton(string text, MessageBoxResult result, MessageBoxResult defaultResult)
        {
            var b = new Button
            {
                Content = text,
                MinWidth = 72,
                Margin = new Thickness(4, 0, 4, 0),
                IsDefault = result == defaultResult || (defaultResult == MessageBoxResult.None && _buttons.Children.Count == 0),
                IsCancel = result == MessageBoxResult.Cancel || result == MessageBoxResult.No
            };
            b.Click += (s, e) =>
            {
                Result = result;
                Close();
            };
            _buttons.Children.Add(b);
        }
    }
}
