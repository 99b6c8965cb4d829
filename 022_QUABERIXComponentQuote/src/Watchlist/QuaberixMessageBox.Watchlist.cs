using System.Windows;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 消息框按钮
    /// </summary>
    public enum QUABERIXMessageBoxButton
    {
        OK = 0,
        OKCancel = 1,
    }

    public partial class QuaberixMessageBox
    {
        /// <summary>
        /// Shows the message under the caption as the window title; OKCancel shows the cancel
        /// button whatever cancelButtonVisibility says.
        /// </summary>
        public static bool? Show(Window owner, string message, string caption, QUABERIXMessageBoxButton button, Visibility cancelButtonVisibility)
        {
            var window = new QuaberixMessageBox(message, "确定", "取消",
                button == QUABERIXMessageBoxButton.OKCancel ? Visibility.Visible : cancelButtonVisibility)
            {
                Owner = owner,
                Title = caption,
            };

            return window.ShowDialog();
        }
    }
}
