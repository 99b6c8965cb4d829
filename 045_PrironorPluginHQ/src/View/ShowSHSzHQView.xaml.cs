/*
 * A WPF quote view that shows market tabs according to the logged-in users' business types and
 * keeps the selected tab and row in step with the code the user is working on. The constructor
 * subscribes to the event aggregator, so the three MsgHandle overloads get user switches, entrust
 * requests and code checks. Each of those handlers, like a double-click or the code search, ends
 * in LocateCodeToDataGrid. Message work is queued onto the UI dispatcher before it touches
 * controls. Separate Quaberix boards load their layout from an XML file and publish the product
 * the user double-clicks.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

using Prironor.DataModel;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using HSUCF.WPF.Core;
using Prironor.Plugin.HQ.CodeRouted;
using QUABERIX.Component.Quote;
using HSUCF.WPF.Controls;

namespace Prironor.Plugin.HQ.View
{
    /// <summary>
    /// ShowHQView.xaml 的交互逻辑
    /// </summary>
    public partial class ShowHQView : PluginBase,
        IHandle<UserSwitch>,
        IHandle<Prironor.DataModel.Request.ReqEntrustField>,
        IHandle<Prironor.DataModel.Rsponse.RspCheckCode>
    {
        /// <summary>
        /// Starts true and is cleared by the first Quote_Loaded, so the tab reset there runs once
        /// even though Loaded can fire again when the control re-enters the visual tree.
        /// </summary>
        private bool firstLod = true;

        public ShowHQView()
        {
            // Registers this instance so the IHandle implementations below receive UserSwitch,
            // ReqEntrustField and RspCheckCode messages.
            UcfContext.EventAggregator.Subscribe(this);

            this.InitializeComponent();
            this.DataContext = new Prironor.Plugin.HQ.ViewModel.QryHQVM();


            Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot quoteMhqj = new DataModel.Hq.Rsponse.RspQryHQSnapshot();
            firstLod = true;
            // Panel visibility is set here at construction and set again on every UserSwitch
            // message.
            ShowAvailablePanel();
        }

        /// <summary>
        /// 根据用户显示可用的菜单
        /// </summary>
        private void ShowAvailablePanel()
        {
            // Any exception is swallowed, for example a user whose BusiName is null making ToUpper
            // throw. Panels already changed before the failure keep their new visibility.
            try
            {
                // Market panels are only ever made Visible here, never hidden, so they add up
                // across users. CombCodePanel follows the last matching user instead: a futures
                // user followed by a securities user ends with it Hidden.
                foreach (Prironor.DataModel.Common.UserBase user in ClientService.GetInstance().GetAllUsers())
                {
                    if (user.BusiType == BusiType.BusiSopt)
                    {
                        this.OptionPanel.Visibility = System.Windows.Visibility.Visible;
                        TQuotation.Visibility = System.Windows.Visibility.Visible;
                        this.CombCodePanel.Visibility = System.Windows.Visibility.Hidden;
                    }
                    if (user.BusiType == BusiType.BusiFutu)
                    {
                        this.ZZFutuMarktPanel.Visibility = System.Windows.Visibility.Visible;
                        this.DLFutuMarktPanel.Visibility = System.Windows.Visibility.Visible;
                        this.SHFutuMarktPanel.Visibility = System.Windows.Visibility.Visible;
                        this.GoldFutuMarktPanel.Visibility = System.Windows.Visibility.Visible;
                        SNYFutuMarktPanel.Visibility = System.Windows.Visibility.Visible;
                        this.CombCodePanel.Visibility = System.Windows.Visibility.Visible;
                    }
                    if (user.BusiType == BusiType.BusiSecu)
                    {
                        this.SZMarktPanel.Visibility = System.Windows.Visibility.Visible;
                        this.SHMarktPanel.Visibility = System.Windows.Visibility.Visible;
                        this.CombCodePanel.Visibility = System.Windows.Visibility.Hidden;
                    }

                    //测试
                    if (user.BusiName.ToUpper().StartsWith("BP"))
                    {
                        // A user whose name starts with "BP", in any case, turns on the listed
                        // panels and returns at once, so users later in the list are not examined.
                        this.OptionPanel.Visibility = System.Windows.Visibility.Visible;
                        this.ZZFutuMarktPanel.Visibility = System.Windows.Visibility.Visible;
                        this.DLFutuMarktPanel.Visibility = System.Windows.Visibility.Visible;
                        this.SHFutuMarktPanel.Visibility = System.Windows.Visibility.Visible;
                        this.GoldFutuMarktPanel.Visibility = System.Windows.Visibility.Visible;
                        this.SZMarktPanel.Visibility = System.Windows.Visibility.Visible;
                        this.SHMarktPanel.Visibility = System.Windows.Visibility.Visible;
                        this.CombCodePanel.Visibility = System.Windows.Visibility.Visible;
                        return;
                    }
                }


            }
            catch { }
        }
        /******************************************************************
        ** 方法名称:textBox4_TextChanged
        ** 创建日期:2016/11/09
        ** 方法描述: 行情列表编辑框
        ******************************************************************/
        private void textBox4_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {

        }
        /******************************************************************
        ** 方法名称:_Option_DependencyPropertyChanged
        ** 创建日期:2016/11/09
        ** 方法描述: 控件属性改变通知
        ******************************************************************/
        private void _Option_DependencyPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

        }
        private void Option_MouseEnter(object sender, MouseEventArgs e)
        {
           
        }

         
        void StkDataGrid_QuoteMessage(object sender, EventArgs e)
        {
           
        }

        void Option_MouseMove(object sender, MouseEventArgs e)
        {
           
        }
        void Option_MouseLeave(object sender, MouseEventArgs e)
        {
           
        }
         
      
        /// <summary>
        /// Handles a double-click on a quote code. It turns the snapshot into an EntrustHq message,
        /// publishes it, then selects the code's tab and row and activates the plugin. A null
        /// snapshot is ignored.
        /// </summary>
        private void CodeDClickedHandler(object sender, CodeDClickedEventArgs args)
        {
            RspQryHQSnapshot hq = args.Code;
            if (hq != null)
            {
                EntrustHq entrustHq = new EntrustHq();
                // The entrust type is left at the enum's default value. Only prices, code,
                // exchange and the snapshot itself are copied.
                entrustHq.Type = default(EntrustHqType);
                entrustHq.ExchangeType = hq.ExchangeType;
                entrustHq.LastPx = hq.LastPx;
                entrustHq.Code = hq.Code;
                entrustHq.SalePx = hq.SalePx;
                entrustHq.BuyPx = hq.BuyPx;
                entrustHq.HQ = hq;
                // The message is published before the grid is moved, so subscribers get the quote
                // even if the code cannot be located below.
                UcfContext.EventAggregator.Publish(entrustHq);

                LocateCodeToDataGrid(hq.Code, hq.ExchangeType);
                this.HqPlugin.Activate();
            }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With no modifier held, a digit key, a numpad digit, or a key in the Key enum range
            // from D0 up to but not including Z opens the code search.
            if (Keyboard.Modifiers == ModifierKeys.None &&
                ((e.Key >= Key.D0 && e.Key < Key.Z) ||
                (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)))
            {
                codeSearch.Show();
            }
            else if (Keyboard.Modifiers == ModifierKeys.None && e.Key == Key.Enter && codeSearch.Visibility == Visibility.Visible)
            {
                // The search box is hidden before its selection is read. If nothing is selected,
                // Enter only closes it.
                codeSearch.Visibility = Visibility.Hidden;
                RspQryHQSnapshot hq = codeSearch.CurSelectCode;
                if (hq != null)
                {
                    LocateCodeToDataGrid(hq.Code, hq.ExchangeType);
                    this.HqPlugin.Activate();
                }

            }
        }

        /// <summary>
        /// Selects the tab for the exchange, then scans that tab's grid for the first row whose
        /// Code equals the code and selects it and scrolls it into view. Rows are matched on code
        /// only, not on exchange. Each mapped tab's Content must be an HsDataGrid, or the cast
        /// throws.
        /// </summary>
        private void LocateCodeToDataGrid(string code, string exchangeType = "")
        {
            if (string.IsNullOrEmpty(code)) { return; }

            // This placeholder grid has no ItemsSource. For an exchange type the switch does not
            // map, the method therefore returns at the null check below without changing the
            // selection.
            HsDataGrid dataGrid = new HsDataGrid();
            TabItem tabItem = new TabItem();

            // If there is no last quote for the code, nothing happens, even for an exchange that
            // has a tab.
            RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(code, exchangeType);
            if (hq == null) return;

            // An empty exchange type is taken from the stored quote. The key-press path always
            // passes one, but a caller relying on the default parameter gets the snapshot's
            // exchange here.
            if (string.IsNullOrEmpty(exchangeType))
            {
                exchangeType = hq?.ExchangeType;
            }
            switch (exchangeType)
            {
                case "E_SHANGHAI":
                    HqPanel.SelectedIndex = 1;
                    dataGrid = (HsDataGrid)((TabItem)HqPanel.SelectedItem).Content;
                    break;

                case "E_SHENZHEN":
                    HqPanel.SelectedIndex = 2;
                    dataGrid = (HsDataGrid)((TabItem)HqPanel.SelectedItem).Content;
                    break;

                case "E_GOLDDSE":
                    HqPanel.SelectedIndex = 3;
                    dataGrid = (HsDataGrid)((TabItem)HqPanel.SelectedItem).Content;
                    break;

                case "E_DALIAN":
                    HqPanel.SelectedIndex = 4;
                    dataGrid = (HsDataGrid)((TabItem)HqPanel.SelectedItem).Content;
                    break;

                case "E_ZHENGZHOU":
                    // Zhengzhou codes containing "SR" go to tab 8 rather than tab 5. A code such
                    // as "SR" plus a contract month therefore lands on index 8.
                    if (hq != null && hq.Code?.Contains("SR") == true)
                    {
                        HqPanel.SelectedIndex = 8;
                    }
                    else
                    {
                        HqPanel.SelectedIndex = 5;
                    }
                    dataGrid = (HsDataGrid)((TabItem)HqPanel.SelectedItem).Content;
                    break;

                case "E_SHFE":
                    // The same "SR" rule sends matching SHFE codes to tab 8 instead of tab 6.
                    if (hq != null && hq.Code?.Contains("SR") == true)
                    {
                        HqPanel.SelectedIndex = 8;
                    }
                    else
                    {
                        HqPanel.SelectedIndex = 6;
                    }

                    dataGrid = (HsDataGrid)((TabItem)HqPanel.SelectedItem).Content;
                    break;

                case "E_SNGY":
                    HqPanel.SelectedIndex = 7;
                    dataGrid = (HsDataGrid)((TabItem)HqPanel.SelectedItem).Content;
                    break;

                case "E_ZYZH":
                    HqPanel.SelectedIndex = 9;
                    dataGrid = (HsDataGrid)((TabItem)HqPanel.SelectedItem).Content;
                    break;
                default:
                    break;
            }

            // ItemsSource is only enumerable, so the row position is counted by hand to set
            // SelectedIndex.
            int nIndex = 0;
            if (dataGrid.ItemsSource == null) { return; }

            // Every item is cast to RspQryHQSnapshot, so any other row type in the source throws
            // here.
            foreach (RspQryHQSnapshot item in dataGrid.ItemsSource)
            {
                if (item.Code == code)
                {
                    dataGrid.SelectedIndex = nIndex;
                    // Layout is updated first so the grid has the new selection in place before
                    // ScrollIntoView runs.
                    dataGrid.UpdateLayout();
                    dataGrid.ScrollIntoView(dataGrid.SelectedItem);
                    dataGrid.Focusable = true;

                    break;
                }
                nIndex++;
            }
        }

        private void Quote_Loaded(object sender, RoutedEventArgs e)
        {
            if (firstLod)
            {
                // On first load the view opens on the first tab, whatever tab was selected at
                // design time.
                HqPanel.SelectedIndex = 0;
                TabItem tabItem = new TabItem();
                TabItem selectedTab = (TabItem)HqPanel.SelectedItem;

                firstLod = false;
            }
        }
        #region 消息处理
        /// <summary>
        /// 客户视图选中事件，为每个客户视图切换自己的下面的窗口
        /// </summary>
        /// <param name="value"></param>
        public void MsgHandle(UserSwitch value, string srcHandleID = null)
        {
            if (value == null)
            {
                return;
            }
            // The panel refresh is queued on the application dispatcher, so the visibility changes
            // run on the UI thread whichever thread delivered the message.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
            {
                ShowAvailablePanel();
            }));
        }

        public void MsgHandle(Prironor.DataModel.Request.ReqEntrustField value, string srcHandleID = null)
        {
            if (value == null)
            {
                return;
            }

            // Nothing happens while the first tab is selected. Otherwise the grid moves to the
            // entrusted code and exchange.
            if (HqPanel.SelectedIndex != 0)
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
                {
                    LocateCodeToDataGrid(value.EntrustCode, value.ExchangeType);
                }));
            }
        }

        public void MsgHandle(Prironor.DataModel.Rsponse.RspCheckCode value, string srcHandleID = null)
        {
            if (value == null)
            {
                return;
            }

            // When the T quotation tab is active and the selected option row already holds this
            // code and exchange on either side of the pair, the message is ignored so the
            // selection stays put.
            if (TQuotation.IsSelected)
            {
                // Each option row pairs two snapshots. A selection of another type yields null,
                // and the check is skipped.
                Tuple<RspQryHQSnapshot, RspQryHQSnapshot> tp = UpOptionGrid.SelectedItem as Tuple<RspQryHQSnapshot, RspQryHQSnapshot>;
                if (tp != null && ((tp.Item1.ExchangeType == value.ExchangeType && tp.Item1.Code == value.EntrustCode) || (tp.Item2.ExchangeType == value.ExchangeType && tp.Item2.Code == value.EntrustCode)))
                {
                    return;
                }
            }

            // As with entrust requests, locating is skipped on the first tab and otherwise queued
            // to the dispatcher.
            if (HqPanel.SelectedIndex != 0)
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
                {
                    LocateCodeToDataGrid(value.EntrustCode, value.ExchangeType);
                }));
            }
        }

        #endregion
        private void dataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
           
        }
        private void Option_MouseUp(object sender, MouseButtonEventArgs e)
        {
          
        }

        /// <summary>
        /// 处理页面行情数据请求，添加通用行情订阅
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RctnweQuote_Initialized(object sender, RoutedEventArgs e)
        {
            // The layout load is queued on the dispatcher, so it runs after the current
            // initialization work finishes.
            base.Dispatcher.BeginInvoke(new Action(delegate
            {
                // The layout file is resolved against the application's base directory, not the
                // current working directory.
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"quaberixQuote\Layout.xml");
                LoadData(path, sender as QuaberixQuoteBoard);
            }));
        }



        private void QuaberixQuoteView_QuaberixQuoteSimpleBoardDoubleClicked(object sender, QuaberixQuoteEventArgs e)
        {
            // The double-clicked product object is published as-is for other subscribers.
            UcfContext.EventAggregator.Publish(e.Product);
        }

        private void QuaberixQuoteView_QuaberixQuoteSimpleBoardSelected(object sender, QuaberixQuoteEventArgs e)
        {
        }

        private void LayoutName_Checked(object sender, RoutedEventArgs e)
        {
            // The four layout buttons each make exactly one of the four boards visible and hide
            // the other three.
            ucCCFX.Visibility = System.Windows.Visibility.Visible;
            ucXSGE.Visibility = System.Windows.Visibility.Hidden;
            ucXDCE.Visibility = System.Windows.Visibility.Hidden;
            ucXZCE.Visibility = System.Windows.Visibility.Hidden;
        }

        private void LayoutName1_Checked(object sender, RoutedEventArgs e)
        {
            ucCCFX.Visibility = System.Windows.Visibility.Hidden;
            ucXSGE.Visibility = System.Windows.Visibility.Visible;
            ucXDCE.Visibility = System.Windows.Visibility.Hidden;
            ucXZCE.Visibility = System.Windows.Visibility.Hidden;
        }

        private void LayoutName2_Checked(object sender, RoutedEventArgs e)
        {
            ucCCFX.Visibility = System.Windows.Visibility.Hidden;
            ucXSGE.Visibility = System.Windows.Visibility.Hidden;
            ucXDCE.Visibility = System.Windows.Visibility.Visible;
            ucXZCE.Visibility = System.Windows.Visibility.Hidden;
        }

        private void LayoutName3_Checked(object sender, RoutedEventArgs e)
        {
            ucCCFX.Visibility = System.Windows.Visibility.Hidden;
            ucXSGE.Visibility = System.Windows.Visibility.Hidden;
            ucXDCE.Visibility = System.Windows.Visibility.Hidden;
            ucXZCE.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Fills the given board from the XML layout file. Any failure, such as a missing file, is
        /// shown to the user in a message box instead of reaching the dispatcher.
        /// </summary>
        private void LoadData(string filePath, QuaberixQuoteBoard quaberixQuoteBoard)
        {
            try
            {
                QuaberixQuoteBoardHelper.LoadXmlSchemaToQuoteTable(filePath, quaberixQuoteBoard);

            }
            catch (Exception ex)
            {
                HsMessageBox.Show(ex.Message);
            }
        }
    }
}
