/*
 * Hosts the combination quote panel as a plugin: each tab is one user-defined page of
 * combinations, backed by a UserCombPageModel stored in userCombPageModelDict under its TabItem.
 * Pages are read from the SQLite selection service once code info is ready, either in the
 * constructor or on the CodeInfoInitNotify event. Selecting a tab pushes its model into the view
 * model as CurrentUserCombPage. Adding, renaming and deleting pages go through the name dialog and
 * the same service, so the database, the dictionary and the tabs change together. Grid clicks are
 * forwarded to view model commands along with the selected row.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.UserComb;
using Prironor.Plugin.CombHQ.ViewModel;
using Prironor.Persistence.Database.SqlLite;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace Prironor.Plugin.CombHQ.View
{
    /// <summary>
    /// CombHQView.xaml 的交互逻辑
    /// </summary>
    public partial class CombHQView : PluginBase
    {
        /// <summary>
        /// Data context of the view; it holds the current page and the commands that the grid
        /// clicks execute.
        /// </summary>
        CombHQViewModel viewModel = null;

        /// <summary>
        /// Set on the first LoadTabPage call so pages load only once, even when both the
        /// constructor and the init event reach it.
        /// </summary>
        private bool m_IsContentLoad = false;

        /// <summary>
        /// Every tab added through AddTab has an entry here, and the selection, rename and delete
        /// handlers look up their page model by tab.
        /// </summary>
        private Dictionary<TabItem, UserCombPageModel> userCombPageModelDict = new Dictionary<TabItem, UserCombPageModel>();

        public CombHQView()
        {
            InitializeComponent();

            viewModel = new CombHQViewModel();
            this.DataContext = viewModel;
            // Subscribing before checking IsCodeInfoInit covers both orders: if code info is
            // already initialised the pages load now, otherwise the event loads them later.
            ClientService.GetInstance().CodeInfoInitNotify += CombHQView_CodeInfoInitNotify;
            
            if (ClientService.GetInstance().IsCodeInfoInit == true)
            {
                LoadTabPage();
            }
           
        }

        private void CombHQView_CodeInfoInitNotify(CodeInfoInit obj)
        {
            
            LoadTabPage();
            // After loading, the first tab's page becomes current in the view model; the
            // dictionary lookup relies on every tab having come from AddTab.
            if (this.userCombTabControl.HasItems)
            {
                viewModel.CurrentUserCombPage = userCombPageModelDict[this.userCombTabControl.Items[0] as TabItem];
            }
        }

        private void LoadTabPage()
        {
            if(m_IsContentLoad)
            {
                return;
            }
            m_IsContentLoad = true;


            // Pages are read for the logged-in account, and each one becomes a tab in the order
            // returned.
            var userCombPageList = UserCombHQSelectionSqlLiteService.GetInstance().SelectAllCombPage(ClientService.GetInstance().CurUserBase.AccountID);

            foreach (var item in userCombPageList)
            {
                AddTab(item);
            }
            
            // With no stored pages, a default page named Page1 is created and saved, so loading
            // never leaves zero tabs.
            if(this.userCombTabControl.HasItems==false)
            {
                AddTabPage("Page1");
            }
        }


        private void addBtn_Click(object sender, RoutedEventArgs e)
        {
            UserCombPageNameInputView view = new UserCombPageNameInputView("新窗口");
            // ShowDialog returns true only when the dialog's confirm button set DialogResult; the
            // entered text is then read from the dialog's Name property.
            var result = view.ShowDialog();
            if (result == true)
            {
                AddTabPage(view.Name);
            }

            
        }

        private void AddTabPage(string pageName)
        {
            UserCombPageModel userCombPage = new UserCombPageModel();
            userCombPage.PageName = pageName;
            // The page is saved before its tab is added, and the new tab, being last, is then
            // selected.
            UserCombHQSelectionSqlLiteService.GetInstance().InsertUserCombPage(userCombPage);
            AddTab(userCombPage);
            this.userCombTabControl.SelectedIndex = this.userCombTabControl.Items.Count - 1;
        }



        private void tabControl1_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SetTabControlWidth();
        }

        private void TabPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SetTabControlWidth();
        }

        // 設置tabControl的寬度
        private void SetTabControlWidth()
        {
            var addBtnW = this.addBtn.ActualWidth;
            var tabExtend = 35;
            var tabnewW = this.userCombTabControl.ActualWidth + addBtnW + tabExtend;
            // The tab strip plus the add button plus a 35-unit margin must fit in tabPanel; for
            // example, with a panel of 800, a button of 40 and a tab control of 760, the total is
            // 835, so the width is clamped to 800-40-35 = 725. Width is reset to NaN (automatic)
            // only when the total falls more than 100 below the panel width, and totals between
            // those bounds leave the current width as it is.
            if (tabnewW > this.tabPanel.ActualWidth)
            {
                this.userCombTabControl.Width = this.tabPanel.ActualWidth - addBtnW - tabExtend;
            }
            else if (tabnewW < (this.tabPanel.ActualWidth - 100))
            {
                this.userCombTabControl.Width = double.NaN;
            }
        }


        private void HsTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var tabControl = sender as HsTabControl;
            if (tabControl != null && tabControl.SelectedItem != null)
            {
                var tabItem = tabControl.SelectedItem as TabItem;
                // A tab without a page model leaves the current page unchanged.
                if (userCombPageModelDict.ContainsKey(tabItem))
                {
                    viewModel.CurrentUserCombPage = userCombPageModelDict[tabItem];
                }
            }
        }


        private TabItem AddTab(UserCombPageModel userCombPage)
        {
            TabItem tabItem = new TabItem();
            InitTabItem(tabItem);
            tabItem.Header = userCombPage.PageName;
            userCombTabControl.Items.Add(tabItem);
            userCombPageModelDict.Add(tabItem, userCombPage);
            
            return tabItem;
        }

        private void InitTabItem(TabItem tabItem)
        {

            // Each tab gets its own context menu, and its items carry the tab as CommandParameter,
            // so the shared commands know which page to act on.
            tabItem.ContextMenu = new HsContextMenu();
            MenuItem editorMenuItem = new MenuItem();
            editorMenuItem.Header = "CombHQ.EditTabName";
            editorMenuItem.Command = ChangeTabPageNameCommand;
            editorMenuItem.CommandParameter = tabItem;
            tabItem.ContextMenu.Items.Add(editorMenuItem);

            MenuItem delMenuItem = new MenuItem();
            delMenuItem.Header = "CombHQ.DeleteTab";
            delMenuItem.Command = DeleteTabPageCommand;
            delMenuItem.CommandParameter = tabItem;
            tabItem.ContextMenu.Items.Add(delMenuItem);
        }


        // A click or double-click on a row hands the row's quote to the view model, which
        // publishes it for the order window.
        private void UserCombDataGrid_Click(object sender, MouseButtonEventArgs e)
        {
            viewModel.CombHQSelectedCommand.Execute(new ExCommandParameter { Sender = sender, EventArgs = e, Parameter = UserCombDataGrid.SelectedItem });
        }

        private void UserCombDataGrid_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            viewModel.MouseDoubleClickCommand.Execute(new ExCommandParameter { Sender = sender, EventArgs = e, Parameter = UserCombDataGrid.SelectedItem });
        }

        public ICommand ChangeTabPageNameCommand
        {
            get
            {
                // Each get builds a new command, and InitTabItem reads it once per tab; the dialog
                // opens with the tab's current header as the default name.
                return new RelayCommand<object>((param) =>
                {

                    TabItem tabItem = param as TabItem;
                    UserCombPageNameInputView view = new UserCombPageNameInputView(tabItem.Header.ToString());

                    var result = view.ShowDialog();
                    if(result==true)
                    {
                        if(userCombPageModelDict.ContainsKey(tabItem))
                        {
                            // The model is updated before the service call, which persists the
                            // name taken from it, and the header changes last.
                            var userCombPageModel = userCombPageModelDict[tabItem];
                            userCombPageModel.PageName = view.Name;
                            UserCombHQSelectionSqlLiteService.GetInstance().UpdateCombPageName(userCombPageModel);
                            tabItem.Header = view.Name;
                            
                        }
                    }
                });
            }
        }

        public ICommand DeleteTabPageCommand
        {
            get
            {
                return new RelayCommand<object>((param) =>
                {

                    TabItem tabItem = param as TabItem;

                    if (userCombPageModelDict.ContainsKey(tabItem))
                    {
                        var userCombPageModel = userCombPageModelDict[tabItem];

                        //先删除数据库表的数据
                        UserCombHQSelectionSqlLiteService.GetInstance().DeleteAll(userCombPageModel.PageID);

                        // Deletion in the database is keyed by PageID; the dictionary entry and
                        // the tab are removed only afterwards, keeping all three in step.
                        userCombPageModelDict.Remove(tabItem);
                        userCombTabControl.Items.Remove(tabItem);
                    }
                });
            }
        }

    }
}
