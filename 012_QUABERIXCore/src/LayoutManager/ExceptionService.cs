/*
 * Shows an exception's message and stack trace in an HsMessageBox, using the Window that
 * TryFindParent returns for the panel as owner.
 */
namespace QUABERIX.Core.LayoutManager
{
    using System;

    using HSUCF.WPF.Controls;

    /// <summary>
    /// Manages error messaging
    /// </summary>
    public class ExceptionService
    {
        protected LayoutPanel _panel;

        public ExceptionService(LayoutPanel panel)
        {
            _panel = panel;
        }

        public virtual void ShowException(Exception ex)
        {
            HsMessageBox.ShowException(_panel.TryFindParent<System.Windows.Window>(), ex.Message, ex.StackTrace);
        }
    }
}
