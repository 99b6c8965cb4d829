// ReSharper disable once CheckNamespace
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Microsoft.Win32;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.UserComb;
using Prironor.Plugin.HQ.ViewModel;

namespace Prironor.Plugin.HQ.View
{
    /// <summary>
    /// UserCustomHQView.xaml 的交互逻辑
    /// </summary>
    public partial class UserCustomHQView
    {
        /// <summary>
        /// Maps each tab to the page model it shows; CreateNewPage adds a pair per tab and
        /// OnDeleteTabPageCommand removes the pair together with the tab, so every tab in the
        /// control has an entry.
        /// </summary>
        private readonly Dictionary<TabItem, UserCombPageModel> _pageDictionary = new Dictionary<TabItem, UserCombPageModel>();

        /// <summary>
        /// Guards InitSelfHqPage so the tabs are built once, whichever of the constructor call or
        /// the code-info notification runs first; the other call returns at the guard.
        /// </summary>
        private bool _bInitTab = false;

        /// <summary>
        /// Created as the field initializer, so the view model exists before the constructor sets
        /// it as DataContext ahead of InitializeComponent and its bindings.
        /// </summary>
        private UserCustomHQViewModel _vm = new UserCustomHQViewModel();
        public UserCustomHQView()
        {
            DataContext = _vm;
            InitializeComponent();

            // When code info finishes initializing, the handler builds the pages if that has not
            // happened yet and makes the first tab's page current.
            ClientService.GetInstance().CodeInfoInitNotify += OnContractInfRequsetFinished;

            InitSelfHqPage();
        }

        private void OnContractInfRequsetFinished(CodeInfoInit obj)
        {
            InitSelfHqPage();

            if (userCombTabControl.HasItems)
            {
                // Index 0 is always a TabItem from CreateNewPage, so the lookup finds its page
                // model and the view model starts on the first page.
                _vm.CurrentUserCombPage = _pageDictionary[userCombTabControl.Items[0] as TabItem];
            }
        }

        private void InitSelfHqPage()
        {
            if (_bInitTab)
            {
                return;
            }
            // The flag is set before loading, so re-entry while the pages are being built also
            // returns early.
            _bInitTab = true;

            foreach (UserCombPageModel userCombPageModel in ClientService.GetInstance().GetSelfHQPageList())
            {
                CreateNewPage(userCombPageModel);
            }

            // With no saved pages, one page with the default header is created and stored, so
            // after init the control has at least one tab.
            if (!userCombTabControl.HasItems)
            {
                CreateNewFile(ResourceUtility.LoadString("ST_Plugin_HQ:TabItemHeadNew"));
            }
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            UserCustomPageView inputView = new UserCustomPageView(ResourceUtility.LoadString("ST_Plugin_HQ:NewSelfHQPage"));
            // The dialog's position is derived from this view's current width, and the dialog is
            // owned by the main window.
            inputView.Left = ActualWidth / 2 - 280;
            inputView.Top = 150;
            inputView.Owner = PBoxContext.MainWindow;
            bool? result = inputView.ShowDialog();
            if (result.HasValue && result.Value == true)
            {
                // Duplicates are counted against the stored page list with string.Equals, so the
                // match is case-sensitive; any match cancels the add after a message.
                int sameNames = ClientService.GetInstance().GetSelfHQPageList().Count(uhq => uhq.PageName.Equals(inputView.Name));
                if (sameNames > 0)
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("ST_Plugin_HQ:SameSelfHQPageExists"));
                    return;
                }
                CreateNewFile(inputView.Name);
            }
        }

        private void CreateNewFile(string pageName)
        {
            //创建新的页
            UserCombPageModel newPage = new UserCombPageModel();
            newPage.PageName = pageName;
            newPage.AccountID = UserLoginMgr.GetInstance().MainAccountID;
            // The page is stored through ClientService before its tab is built. Selecting the last
            // index then fires SelectionChanged, which makes the new page current in the view
            // model.
            ClientService.GetInstance().CreateNewUserPage(newPage);
            CreateNewPage(newPage);

            //选中新创建的页
            userCombTabControl.SelectedIndex = userCombTabControl.Items.Count - 1;
        }

        private void UserCombTabControl_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Both size handlers recompute the tab strip width, so it adapts whether the tabs or
            // the grid change size.
            CalculateWidth();
        }

        private void UserCombDataGrid_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            CalculateWidth();
        }

        private void CalculateWidth()
        {
            var addBtnWidth = addBtn.ActualWidth;   //增加按钮的宽度
            var widthBorderMargin = 35;             //白色边框以及左右的边距

            // Worked example: tabPanel 800, add button 40 and tab control 760 give 760+40+35 = 835
            // > 800, so the width is clamped to 800-40-35 = 725.
            var cwidth = userCombTabControl.ActualWidth + addBtnWidth + widthBorderMargin;

            if (cwidth > tabPanel.ActualWidth)
            {
                userCombTabControl.Width = tabPanel.ActualWidth - addBtnWidth - widthBorderMargin;
            }
            else if (cwidth < tabPanel.ActualWidth - 100)
            {
                // NaN restores WPF automatic width. It is reset only when the total is at least
                // 100 below the panel; for example, with a 500 wide tab control the total is 575 <
                // 700. Totals from 700 to 800 leave the width unchanged, so the size does not flip
                // back and forth.
                userCombTabControl.Width = double.NaN;
            }
        }

        private void UserCombTabControl_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var combtabcontrol = sender as TabControl;

            if (combtabcontrol != null)
            {
                if (combtabcontrol.SelectedItem != null)
                {
                    var curTabItem = combtabcontrol.SelectedItem as TabItem;
                    // Only tabs registered in the dictionary update the current page; other
                    // selections leave the view model as it is.
                    if (_pageDictionary.ContainsKey(curTabItem))
                    {
                        _vm.CurrentUserCombPage = _pageDictionary[curTabItem];
                    }
                }
            }
        }

        /// <summary>
        /// 创建新的TabItem
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        private TabItem CreateNewPage(UserCombPageModel page)
        {
            //创建一个Tab
            TabItem newTab = new TabItem();

            //给新创建的TabItem添加ContextMenu
            SetTabContextMenu(newTab);

            //设置Tab的名称
            newTab.Header = page.PageName;

            //将新创建的TabItem添加到TabControl中
            userCombTabControl.Items.Add(newTab);

            //将新创建的TabItem与页面下自定义信息添加到字典中
            _pageDictionary.Add(newTab, page);

            return newTab;
        }

        /// <summary>
        /// 创建Tab的上下文菜单
        /// </summary>
        /// <param name="tab"></param>
        private void SetTabContextMenu(TabItem tab)
        {
            //添加设置页名的上下文菜单
            tab.ContextMenu = new HsContextMenu();
            // Each menu item carries its own tab as CommandParameter, so the shared rename and
            // delete handlers know which tab was right-clicked.
            var item = new MenuItem();
            item.Header = ResourceUtility.LoadString("ST_Plugin_HQ:ChangeTabPageName");
            item.Command = ChangeTabPageNameCommand;
            item.CommandParameter = tab;
            tab.ContextMenu.Items.Add(item);

            //添加删除页的上下文菜单
            item = new MenuItem();
            item.Header = ResourceUtility.LoadString("ST_Plugin_HQ:DeleteTabPage");
            item.Command = DeleteTabPageCommand;
            item.CommandParameter = tab;
            tab.ContextMenu.Items.Add(item);
        }

        /// <summary>
        /// Each get returns a new RelayCommand; SetTabContextMenu reads it once per menu item and
        /// keeps that instance.
        /// </summary>
        public ICommand ChangeTabPageNameCommand { get { return new RelayCommand<object>(OnChangeTabPageNameCommand); } }

        /// <summary>
        /// 更改页签
        /// </summary>
        /// <param name="eventArg"></param>
        private void OnChangeTabPageNameCommand(object eventArg)
        {
            //获取发出命令的TabItem
            TabItem curTI = eventArg as TabItem;
            //更名输入页
            UserCustomPageView inputView = new UserCustomPageView(curTI.Header.ToString());
            // The rename dialog opens pre-filled with the tab's current header and placed as in
            // the add flow.
            inputView.Left = ActualWidth / 2 - 280; ;
            inputView.Top = 150;
            inputView.Owner = PBoxContext.MainWindow;
            bool? result = inputView.ShowDialog();
            // The rename applies only on OK and for a registered tab: the stored name is updated
            // first, then the header.
            if (result.HasValue && result.Value == true && _pageDictionary.ContainsKey(curTI))
            {
                UserCombPageModel page = _pageDictionary[curTI];
                //更新数据库
                ClientService.GetInstance().UpdateUserPageName(inputView.Name, page);
                //修改本地内存
                curTI.Header = inputView.Name;
            }
        }

        public ICommand DeleteTabPageCommand { get { return new RelayCommand<object>(OnDeleteTabPageCommand); } }

        /// <summary>
        /// 删除页签
        /// </summary>
        /// <param name="eventArg"></param>
        private void OnDeleteTabPageCommand(object eventArg)
        {
            // Deleting is refused while only one tab remains, so the user always keeps at least
            // one page.
            if (userCombTabControl.Items.Count == 1)
            {
                HsMessageBox.Show(ResourceUtility.LoadString("ST_Plugin_HQ:SelfHQMYouKeep"));
                return;
            }
            TabItem curTI = eventArg as TabItem;
            if (_pageDictionary.ContainsKey(curTI))
            {
                UserCombPageModel page = _pageDictionary[curTI];
                // The confirmation shows the page name followed by '?'; any answer other than OK
                // leaves the page and tab untouched.
                if (HsMessageBox.Show(ResourceUtility.LoadString("ST_Plugin_HQ:AreYouSure") 
                    + '\n' + page.PageName + '?',
                        ResourceUtility.LoadString("ST_General_Prompt"), MessageBoxButton.OKCancel) != MessageBoxResult.OK)
                {
                    return;
                }

                //删除数据库数据
                ClientService.GetInstance().DeleteUserPage(page.PageID);
                //删除本地内存
                _pageDictionary.Remove(curTI);
                // The stored page is deleted by PageID, then the dictionary entry and the tab are
                // removed together to keep the two in step.
                userCombTabControl.Items.Remove(curTI);
            }
            if (userCombTabControl.Items.Count == 0)
            {
                _vm.CurrentUserCombPage = null;
            }
        }

        /// <summary>
        /// 打开上下文菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            // The modify item is collapsed on every open. It shows only when the menu belongs to a
            // SettingDataGrid whose selected row is an RspQryHQSnapshot with ExchangeType
            // "MT_UserComb", and row menus are visible.
            _miModifyUserComb.Visibility = Visibility.Collapsed;

            if (sender is ContextMenu)
            {
                var menu = sender as ContextMenu;

                if (menu.PlacementTarget is SettingDataGrid)
                {
                    var dataGrid = menu.PlacementTarget as SettingDataGrid;

                    if (dataGrid.SelectedItem is RspQryHQSnapshot)
                    {
                        var selectedHq = dataGrid.SelectedItem as RspQryHQSnapshot;

                        if (dataGrid.RowContextMenuVisibility == Visibility.Visible)
                        {
                            if (selectedHq.ExchangeType == "MT_UserComb")
                            {
                                _miModifyUserComb.Visibility = Visibility.Visible;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 导入按钮点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            // Lets the user pick an .ini file, with "MOES" as the suggested file name.
            OpenFileDialog saveFileDlg = new OpenFileDialog
            {
                DefaultExt = ".ini",
                Filter = "行情配置文件 (.ini)|*.ini",
                FilterIndex = 1,
                FileName = "MOES"
            };
            bool? result = saveFileDlg.ShowDialog();
            if (result == true)
            {
                try
                {
                    string filepath = saveFileDlg.FileName;
                    var file = new System.IO.FileStream(filepath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    var rdr = new System.IO.StreamReader(file, System.Text.Encoding.Default);
                    // CreateNewFile is passed as a delegate, so any page the importer makes
                    // through it is stored and gets a tab like a page added by hand.
                    var PageSelfHQs = SelfHqIniImporter.Import(rdr, CreateNewFile);
                    rdr.Close();
                    file.Close();

                    // LastOrDefault yields null when the importer returns no pages; the last tab
                    // is then selected either way.
                    _vm.CurrentUserCombPage = PageSelfHQs.LastOrDefault();
                    userCombTabControl.SelectedIndex = userCombTabControl.Items.Count - 1; 
                }
                catch (Exception)
                {
                    // Any exception while opening or importing the file shows a failure message
                    // and skips the success message.
                    HsMessageBox.Show(ResourceUtility.LoadString("ST_Plugin_HQ:FileExportFailed"));
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString("ST_Plugin_HQ:FileExported"));
            }
        }

        /// <summary>
        /// 导出按钮点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OutputButton_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDlg = new SaveFileDialog
            {
                DefaultExt = ".ini",
                Filter = "行情配置文件 (.ini)|*.ini",
                FilterIndex = 1,
                FileName = "MOES"
            };
            bool? result = saveFileDlg.ShowDialog();
            if (result == true)
            {
                try
                {
                    // The .ini file gets one section per page, named by PageName; keys are row
                    // numbers starting at 1 and values are codes.
                    var rowIndex = 0;

                    //选择用户视图列表中的数据
                    foreach (var curTabitem in _pageDictionary)
                    {
                        // The row number restarts for each page. For example, page "A" with codes
                        // X and Y writes A:1=X and A:2=Y.
                        rowIndex = 1;
                        foreach (SelfHqInfo selfHq in curTabitem.Value.UserCustomHqInfos)
                        {
                            Util.WriteIniData(curTabitem.Value.PageName, rowIndex.ToString(),
                                selfHq.Code, saveFileDlg.FileName);
                            rowIndex++;
                        }
                    }
                }
                catch (Exception)
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("ST_Plugin_HQ:FileExportFailed"));
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString("ST_Plugin_HQ:FileExported"));
            }
        }


        /// <summary>
        /// As rows load, the view model subscribes to quotes for them, so only realized rows
        /// request data.
        /// </summary>
        private void UserCombDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            if (_vm != null && e.Row != null)
            {
                _vm.DataGridRowRequestSubHq(e.Row);
            }
        }

        /// <summary>
        /// Unloading rows cancel their subscription through the view model, mirroring LoadingRow.
        /// </summary>
        private void UserCombDataGrid_OnUnloadingRow(object sender, DataGridRowEventArgs e)
        {
            if (_vm != null && e.Row != null)
            {
                _vm.DataGridRowRequestUnSubHq(e.Row);
            }
        }
    }
}
