/*
 * Keeps a floating tool box window tied to a layout panel. Commands open and close it, and hiding
 * the panel closes it. Showing the panel again reopens it only if that hide was what closed it.
 * Two flags carry this between visibility events.
 */
#region

using System;
using System.Windows;
using System.Windows.Input;

#endregion

namespace QUABERIX.Core.LayoutManager
{
    public class ToolBoxService
    {
        private Boolean _closeToolBoxForce;

        protected LayoutPanel _panel;

        private Window _toolBoxWindow;
        private Boolean _wasClicked;

        public ToolBoxService(LayoutPanel panel)
        {
            _panel = panel;
            _panel.IsVisibleChanged += Panel_VisibleChanged;
        }

        /// <summary>
        /// Trace: hiding the panel with a non-expanded tool box open gives _wasClicked true, and
        /// CloseToolBox sets _closeToolBoxForce, so the next show reopens it. If the box was
        /// already closed by command, _closeToolBoxForce was true at hide time, _wasClicked becomes
        /// false and the box stays closed.
        /// </summary>
        private void Panel_VisibleChanged(object sender, DependencyPropertyChangedEventArgs obj)
        {
            if ((Boolean)obj.NewValue)
            {
                if (_closeToolBoxForce && _wasClicked)
                {
                    OpenToolBoxCommand.Execute(null);
                }

                _closeToolBoxForce = false;
            }
            else
            {
                _wasClicked = !_closeToolBoxForce;

                CloseToolBoxCommand.Execute(null);
            }
        }

        protected virtual Window CreateToolBox()
        {
            return new ToolBox(_panel);
        }

        protected virtual LayoutPanelCommand<LayoutPanel> CreateCommand(Action<LayoutPanel, Object> action)
        {
            return new LayoutPanelCommand<LayoutPanel>(_panel, action);
        }

        /// <summary>
        /// The first window is placed 350 pixels in from the panel's right edge and 20 below its
        /// top, in screen coordinates. Later opens take the old window's Left and Top, close it and
        /// build a new one there.
        /// </summary>
        protected virtual void OpenToolBox()
        {
            var toolboxpoint = _panel.PointToScreen(new Point(0, 0));

            if (_toolBoxWindow != null)
            {
                toolboxpoint.X = _toolBoxWindow.Left;
                toolboxpoint.Y = _toolBoxWindow.Top;
                _toolBoxWindow.Close();
                _toolBoxWindow = null;
            }
            else
            {
                toolboxpoint.X += _panel.ActualWidth - 350;
                toolboxpoint.Y += 20;
            }

            if (_toolBoxWindow == null)
            {
                _toolBoxWindow = CreateToolBox();
                _toolBoxWindow.Owner = QuaberixContext.MainWidow;
                _toolBoxWindow.Left = toolboxpoint.X;
                _toolBoxWindow.Top = toolboxpoint.Y;
            }

            _toolBoxWindow.Show();
        }

        public ICommand OpenToolBoxCommand
        {
            get { return CreateCommand((a, b) => { OpenToolBox(); }); }
        }

        public ICommand CloseToolBoxCommand
        {
            get { return CreateCommand((a, b) => { CloseToolBox(); }); }
        }

        /// <summary>
        /// Does nothing unless the current window is a ToolBox that is not expanded. The reference
        /// is kept after closing so the next open can reuse its position.
        /// </summary>
        protected virtual void CloseToolBox()
        {
            var toolbox = _toolBoxWindow as ToolBox;

            if (toolbox == null)
            {
                return;
            }

            if (toolbox.IsExpandedWindow)
            {
                return;
            }

            _toolBoxWindow.Close();
            _closeToolBoxForce = true;
        }
    }
}
