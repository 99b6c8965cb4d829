// Stands in for the HSUCF host framework (HSUCF.WPF.Core): opens, lists and closes plugins.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using HSUCF.WPF.Core.Dock.Layout;

namespace HSUCF.WPF.Core
{
    public partial class PluginOper
    {
        private readonly List<PluginBase> _opened = new List<PluginBase>();

        internal static PluginOper Default { get; } = new PluginOper();

        /// <summary>
        /// Region of the main window that holds docked plugins, one tab each. The main window sets it;
        /// while it is null every plugin floats.
        /// </summary>
        public TabControl DockHost { get; set; }

        /// <summary>
        /// Loads param.DllName from the program's folder, creates param.ClassFullName (a PluginBase, or
        /// another element that is then wrapped in one) and shows it
        /// docked in DockHost or, when param.IsFloat, in a window of its own.
        /// </summary>
        public PluginBase OpenPlugin(PluginOpenParam param)
        {
            if (param == null) throw new ArgumentNullException(nameof(param));
            string file = param.DllName ?? string.Empty;
            if (!file.EndsWith(".dll", StringComparison.OrdinalIgnoreCase)) file += ".dll";
            Assembly assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file));
            Type type = assembly.GetType(param.ClassFullName, true);
            object created = Activator.CreateInstance(type, param.InnerParams ?? new object[0]);
            if (created is Window window)
            {
                window.Show();
                return null;
            }
            var plugin = created as PluginBase ?? new PluginBase { Content = (UIElement)created };
            plugin.PluginID = param.PluginID;
            plugin.OpenParam = param;
            if (string.IsNullOrEmpty(plugin.PluginTitle)) plugin.PluginTitle = param.PluginID;
            _opened.Add(plugin);
            if (param.IsFloat || DockHost == null) Float(plugin);
            else Dock(plugin);
            plugin.Activate();
            return plugin;
        }

        public IList<PluginBase> GetOpenedPlugins() => _opened.ToList();

        /// <summary>Removes the plugin from the host or closes its window.</summary>
        public void ClosePlugin(PluginBase plugin)
        {
            if (plugin == null || !_opened.Remove(plugin)) return;
            if (plugin.FloatWindow != null)
            {
                Window window = plugin.FloatWindow;
                plugin.FloatWindow = null;
                window.Content = null;
                window.Close();
            }
            else if (plugin.LayoutContent is LayoutAnchorable anchorable)
            {
                if (anchorable.Tab.Content is ScrollViewer viewer) viewer.Content = null;
                anchorable.Tab.Content = null;
                (anchorable.Tab.Parent as ItemsControl)?.Items.Remove(anchorable.Tab);
            }
            plugin.LayoutContent = null;
            plugin.IsClosed = true;
            plugin.Deactivate();
            plugin.RaiseClosed();
        }

        /// <summary>Tells every open plugin that the host is saving its layout.</summary>
        public void SaveLayout()
        {
            foreach (var plugin in _opened.ToList()) plugin.RaiseLayoutSaved();
        }

        private void Dock(PluginBase plugin)
        {
            var header = new StackPanel { Orientation = Orientation.Horizontal };
            header.Children.Add(new TextBlock { Text = plugin.PluginTitle });
            if (plugin.ShowTabCloseBox)
            {
                var close = new Button { Content = "×", Margin = new Thickness(6, 0, 0, 0), Padding = new Thickness(2, 0, 2, 0) };
                close.Click += (s, e) => ClosePlugin(plugin);
                header.Children.Add(close);
            }
            var tab = new TabItem
            {
                Header = header,
                Content = plugin.IsAddScrollViewer ? (object)new ScrollViewer { Content = plugin, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto } : plugin
            };
            tab.AddHandler(Selector.SelectedEvent, new RoutedEventHandler((s, e) => { if (e.OriginalSource == tab) plugin.MarkActivated(); }));
            tab.AddHandler(Selector.UnselectedEvent, new RoutedEventHandler((s, e) => { if (e.OriginalSource == tab) plugin.Deactivate(); }));
            DockHost.Items.Add(tab);
            DockHost.SelectedItem = tab;
            plugin.LayoutContent = new LayoutAnchorable(tab);
        }

        private void Float(PluginBase plugin)
        {
            var window = new Window
            {
                Title = plugin.PluginTitle,
                Content = plugin,
                Width = !double.IsNaN(plugin.FloatWindowWidth) ? plugin.FloatWindowWidth : double.IsNaN(plugin.Width) ? 800 : plugin.Width,
                Height = !double.IsNaN(plugin.FloatWindowHeight) ? plugin.FloatWindowHeight : double.IsNaN(plugin.Height) ? 600 : plugin.Height,
                ShowInTaskbar = plugin.ShowInTaskbar,
                Owner = Application.Current?.MainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            window.Activated += (s, e) => plugin.MarkActivated();
            window.Deactivated += (s, e) => plugin.Deactivate();
            window.Closing += (s, e) =>
            {
                if (plugin.FloatWindow == window && plugin.RaiseFloatWindowClosing()) e.Cancel = true;
            };
            window.Closed += (s, e) =>
            {
                if (plugin.FloatWindow != window) return;
                plugin.RaiseFloatWindowClosed();
                ClosePlugin(plugin);
            };
            plugin.FloatWindow = window;
            window.Show();
            plugin.RaiseFloated();
        }
    }
}
