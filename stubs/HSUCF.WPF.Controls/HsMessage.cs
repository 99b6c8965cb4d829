// Stands in for the HSUCF host framework (HSUCF.WPF.Controls): short typed notices.
using System.Windows;

namespace HSUCF.WPF.Controls
{
    public enum MessageTypes
    {
        Default,
        Info,
        Warning,
        Alert,
        Error,
        错误 = Error
    }

    public static partial class HsMessage
    {
        public static void Show(string message, MessageTypes type = MessageTypes.Default, string title = null, Window owner = null)
        {
            Show(owner, message, type, title);
        }

        public static void Show(Window owner, string message, MessageTypes type = MessageTypes.Default, string title = null,
            WindowStartupLocation location = WindowStartupLocation.CenterOwner)
        {
            MessageBoxImage image;
            switch (type)
            {
                case MessageTypes.Info: image = MessageBoxImage.Information; break;
                case MessageTypes.Warning:
                case MessageTypes.Alert: image = MessageBoxImage.Warning; break;
                case MessageTypes.Error: image = MessageBoxImage.Error; break;
                default: image = MessageBoxImage.None; break;
            }
            HsMessageBox.Show(owner, message, title ?? string.Empty, MessageBoxButton.OK, image);
        }
    }
}
