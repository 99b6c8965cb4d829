// Stands in for the HSUCF host framework (HSUCF.WPF.Core): base of every screen that PluginOper opens.
using System;
using System.Windows;
using System.Windows.Controls;

namespace HSUCF.WPF.Core
{
    public delegate void PluginOperEventHandler(PluginBase plugin, PluginOperEventArgs e);

    public partial class PluginOperEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    public partial class PluginBase : UserControl
    {
        public string PluginID { get; set; }

        public string PluginTitle { get; set; }

        public PluginOpenParam OpenParam { get; internal set; }

        /// <summary>The window that holds the plugin while it floats; null while docked.</summary>
        public Window FloatWindow { get; internal set; }

        public bool IsActivated { get; private set; }

        /// <summary>true while the plugin sits in its own window.</summary>
        public bool IsFloat => FloatWindow != null;

        /// <summary>true once PluginOper has closed the plugin.</summary>
        public bool IsClosed { get; internal set; }

        /// <summary>The dock item that holds the plugin while docked; null while floating.</summary>
        public object LayoutContent { get; internal set; }

        /// <summary>Size of the floating window; NaN takes the plugin's own size.</summary>
        public double FloatWindowWidth { get; set; } = double.NaN;

        public double FloatWindowHeight { get; set; } = double.NaN;

        /// <summary>Whether the floating window has a task-bar button.</summary>
        public bool ShowInTaskbar
        {
            get { return _showInTaskbar; }
            set
            {
                _showInTaskbar = value;
                if (FloatWindow != null) FloatWindow.ShowInTaskbar = value;
            }
        }

        private bool _showInTaskbar = true;

        /// <summary>Whether the dock tab shows a close button.</summary>
        public bool ShowTabCloseBox { get; set; } = true;

        /// <summary>Whether the host wraps the plugin in a ScrollViewer.</summary>
        public bool IsAddScrollViewer { get; set; } = true;

        /// <summary>Raised when the host saves its layout, so the plugin can store its own.</summary>
        public event EventHandler PluginLayoutSaved;

        public event EventHandler PluginActived;

        public event EventHandler PluginClosed;

        public event EventHandler PluginFloated;

        public event PluginOperEventHandler PluginFloatWindowClosing;

        /// <summary>Shows or hides the plugin, together with its floating window.</summary>
        public new bool IsVisible
        {
            get { return base.IsVisible; }
            set
            {
                Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                if (FloatWindow == null) return;
                if (value) FloatWindow.Show();
                else FloatWindow.Hide();
            }
        }

        /// <summary>Brings the plugin forward: its window, or its tab in the dock host.</summary>
        public void Activate()
        {
            if (FloatWindow != null) FloatWindow.Activate();
            else if (LayoutContent is Dock.Layout.LayoutAnchorable anchorable) anchorable.IsSelected = true;
            MarkActivated();
        }

        protected virtual void OnPluginActived(RoutedEventArgs e)
        {
            PluginActived?.Invoke(this, e);
        }

        protected virtual void OnPluginFloated(RoutedEventArgs e)
        {
            PluginFloated?.Invoke(this, e);
        }

        protected virtual void OnPluginFloatWindowClosed(RoutedEventArgs e)
        {
        }

        protected virtual void OnPluginClosed(RoutedEventArgs e)
        {
            PluginClosed?.Invoke(this, e);
        }

        internal void MarkActivated()
        {
            if (IsActivated) return;
            IsActivated = true;
            OnPluginActived(new RoutedEventArgs());
        }

        internal void Deactivate() => IsActivated = false;

        internal void RaiseFloated() => OnPluginFloated(new RoutedEventArgs());

        internal bool RaiseFloatWindowClosing()
        {
            var args = new PluginOperEventArgs();
            PluginFloatWindowClosing?.Invoke(this, args);
            return args.Cancel;
        }

        internal void RaiseFloatWindowClosed() => OnPluginFloatWindowClosed(new RoutedEventArgs());

        internal void RaiseClosed() => OnPluginClosed(new RoutedEventArgs());

        internal void RaiseLayoutSaved() => PluginLayoutSaved?.Invoke(this, EventArgs.Empty);
    }
}
