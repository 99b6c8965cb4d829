/*
 * Edits price-monitoring conditions in a dialog bound to the view model returned by
 * PriceMonitoringSettingViewModel.GetInstance. When opened with a snapshot, it appends a prefilled
 * condition for that code and selects it. Pressing OK validates the selected condition, sets
 * OkClick and then closes. Any other close commits pending grid edits and asks about a condition
 * still in Creat status; Yes validates it and keeps the window open if it fails, No removes it
 * from the list.
 */
using HSUCF.WPF.Controls;
using Prironor.Common.Utilities;
using System.ComponentModel;
using System;
using System.Windows.Controls;
using Prironor.Plugin.HQ.ViewModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using System.Collections.ObjectModel;
using Prironor.DataModel.Combine;

namespace Prironor.Plugin.HQ.View
{
    /// <summary>
    /// PriceMonitorSetting.xaml 的交互逻辑
    /// </summary>
    public partial class PriceMonitorSettingView : HsWindow
    {
        /// <summary>
        /// Comes from GetInstance, so any add or remove here changes that instance's
        /// PriceMonitoringInfos.
        /// </summary>
        private PriceMonitoringSettingViewModel _priceMonitoringSettingViewModel;
        /// <summary>
        /// 确定被按下则为true
        /// </summary>
        private bool OkClick = false;
        public PriceMonitorSettingView(RspQryHQSnapshot shot)
        {
            InitializeComponent();
            if (_priceMonitoringSettingViewModel == null)
            {
                _priceMonitoringSettingViewModel = PriceMonitoringSettingViewModel.GetInstance();
            }
            if(shot != null)
            {
                //添加当前行情的监控条件
                if (_priceMonitoringSettingViewModel.PriceMonitoringInfos is ObservableCollection<ConditionInfo> priceMonitoringInfos)
                {
                    // For GCLX the buy price stands in for the last price and resource
                    // PriceMonitorText24 replaces PriceMonitorText20 as the price text.
                    ConditionInfo conditionInfo = new ConditionInfo(BooksType.PriceMonitor) { EntrustCode = shot.Code, LastPriceEx = shot.ExchangeType == "GCLX" ? shot.BuyPx : shot.LastPx, EntrustPrice = shot.ExchangeType == "GCLX" ? ResourceUtility.LoadString("PriceMonitorText24") : ResourceUtility.LoadString("PriceMonitorText20"), LastExpress = "PriceMonitorText0" };
                    priceMonitoringInfos.Add(conditionInfo);
                    _priceMonitoringSettingViewModel.SelectedPriceMonitoring = conditionInfo;
                }
            }
            DataContext = _priceMonitoringSettingViewModel;
            OkClick = false;
        }

        /// <summary>
        /// 修改编辑项后立即提交更改
        /// </summary>
        public void CommitEdit()
        {
            // Commits the row being edited, so values still inside a grid cell reach the condition
            // before it is checked.
            if (_monitorList != null)
            {
                _monitorList.CommitEdit(DataGridEditingUnit.Row, true);
            }
        }

        /// <summary>
        /// 关闭提示删除项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HsWindow_Closing(object sender, CancelEventArgs e)
        {
            //立即提交数据条件的修改
            CommitEdit();
            //如果不是确定被点击 则需判断
            if (OkClick == false)
            {
                if (_priceMonitoringSettingViewModel.SelectedPriceMonitoring is ConditionInfo priceMonitor)
                {
                    if (priceMonitor.CDStatu == ConditionStatu.Creat)
                    {
                        // Yes keeps the new condition but cancels the close while CheckDataInfo
                        // rejects it; No drops the unsaved condition from the list.
                        if (System.Windows.MessageBoxResult.Yes.Equals(HsMessageBox.Show(ResourceUtility.LoadString("PriceMonitorText9"), ResourceUtility.LoadString("InfoCaption"), System.Windows.MessageBoxButton.YesNo)))
                        {
                            e.Cancel = !_priceMonitoringSettingViewModel.CheckDataInfo(_priceMonitoringSettingViewModel.SelectedPriceMonitoring);
                        }
                        else
                        {
                            _priceMonitoringSettingViewModel.PriceMonitoringInfos.Remove(priceMonitor);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 按下确定键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HsButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The window closes only when the selected condition passes CheckDataInfo; otherwise
            // it stays open for correction.
            if (_priceMonitoringSettingViewModel.CheckDataInfo(_priceMonitoringSettingViewModel.SelectedPriceMonitoring))
            {
                OkClick = true;
                this.Close();
            }
        }

        /// <summary>
        /// 将设置预警的客户端滚动条停留在最下方
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _monitorList_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if(sender is  HsDataGrid dataGrid)
            {
                var scrollViewer = dataGrid.GetScrollViewer();
                if (scrollViewer != null)
                {
                    // Conditions are appended with Add, so scrolling to the end shows the newest
                    // entry, including the one added in the constructor.
                    scrollViewer.ScrollToEnd();
                }
            }
        }
    }
}
