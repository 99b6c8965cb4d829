using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Cmd.Services;
using Prironor.Common.Config;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using QUABERIX.Component.Quote;
using QUABERIX.Core;
using QUABERIX.Core.LayoutManager;
using Prironor.Log;

namespace Prironor.PBox
{
    /// <summary>
    /// 主窗口: the menu from Config\Menus.xml and the tabs that hold the docked plugins.
    /// </summary>
    public partial class MainWindow : HsWindow, IHandle<OpenPlugined>, IHandle<UserBase>
    {
        private readonly List<MenuInfo> menus;

        /// <summary>The user the login published last; screens that follow the user are given it.</summary>
        private UserBase currentUser;

        public MainWindow(List<MenuInfo> menus, UserBase user)
        {
            InitializeComponent();
            this.menus = menus;
            currentUser = user;
            UcfContext.PluginOper.DockHost = dockHost;
            foreach (var menu in menus)
            {
                mainMenu.Items.Add(CreateItem(menu));
            }
            // Screens ask for another screen (e.g. 600, the order window) by its menu ID.
            UcfContext.EventAggregator.Subscribe(this);
            // Plugins store their own layout when the host saves it; the settings then go to disk.
            // The exit tasks (e.g. withdrawing running commands) run first.
            Closing += (s, e) =>
            {
                ExitTaskManager.GetInstance().RunTasks(10000);
                UcfContext.PluginOper.SaveLayout();
                ConfigManager.GetInstance().Save();
            };
        }

        public void MsgHandle(OpenPlugined value, string srcHandleID = null)
        {
            MenuInfo menu = Find(menus, value.Id);
            if (menu != null)
            {
                Dispatcher.Invoke(() => OpenMenu(menu));
            }
        }

        public void MsgHandle(UserBase value, string srcHandleID = null)
        {
            currentUser = value;
            Prironor.Business.Core.Services.ClientService.GetInstance().SetCurUserBase(value);
            foreach (PluginBase plugin in UcfContext.PluginOper.GetOpenedPlugins())
            {
                (plugin as ZALMERELPlugin ?? plugin.Content as ZALMERELPlugin)?.UserChange(value);
            }
        }

        private static MenuInfo Find(IEnumerable<MenuInfo> list, int id)
        {
            foreach (var menu in list)
            {
                MenuInfo found = menu.ID == id && !string.IsNullOrEmpty(menu.ClassName) ? menu : Find(menu.Children ?? new List<MenuInfo>(), id);
                if (found != null)
                    return found;
            }
            return null;
        }

        private MenuItem CreateItem(MenuInfo menu)
        {
            var item = new MenuItem { Header = menu.Header ?? menu.Name };
            if (menu.Children != null)
            {
                foreach (var child in menu.Children)
                {
                    item.Items.Add(CreateItem(child));
                }
            }
            if (!string.IsNullOrEmpty(menu.ClassName))
            {
                item.Click += (s, e) => OpenMenu(menu);
            }
            else
            {
                string layout = MenuContext.GetMenuSetting(menu.ID.ToString(), "Layout");
                if (!string.IsNullOrEmpty(layout))
                    item.Click += (s, e) => OpenLayout(menu, layout);
            }
            return item;
        }

        /// <summary>
        /// QUABERIX菜单: the layout file its menu group names, its components created into a layout panel tab
        /// and given the group's strategy engine; a product double-clicked on a board of the layout goes to the
        /// other components of the board's link group.
        /// </summary>
        private void OpenLayout(MenuInfo menu, string layout)
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, layout);
            var panel = new LayoutPanel();
            panel.LayoutService.LoadLayout.Execute(file);
            panel.AddHandler(QuaberixQuoteHSBoard.StockDoubleClickedEvent, new QuaberixQuoteEventHandler((s, e) => (e.Source as LayoutElement)?.Publish(e.Product)));
            string engine = MenuContext.GetMenuSetting(menu.ID.ToString(), "StrategyEngine");
            if (!string.IsNullOrEmpty(engine))
            {
                foreach (object element in panel.Children)
                    element.GetType().GetProperty("StrategyEngine")?.SetValue(element, engine);
            }
            var tab = new TabItem { Header = menu.Header ?? menu.Name, Content = panel };
            dockHost.Items.Add(tab);
            dockHost.SelectedItem = tab;
        }

        private void OpenMenu(MenuInfo menu)
        {
            try
            {
                PluginBase plugin = UcfContext.PluginOper.OpenPlugin(new PluginOpenParam
                {
                    DllName = menu.DllSource,
                    ClassFullName = menu.ClassName,
                    PluginID = menu.ID.ToString(),
                    IsFloat = menu.IsFloat != 0
                });
                if (currentUser != null && (plugin as ZALMERELPlugin ?? plugin?.Content as ZALMERELPlugin) is ZALMERELPlugin follower)
                {
                    follower.UserChange(currentUser);
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, menu.ClassName);
                HsMessageBox.Show(this, ex.Message, menu.Header ?? menu.Name);
            }
        }
    }
}
