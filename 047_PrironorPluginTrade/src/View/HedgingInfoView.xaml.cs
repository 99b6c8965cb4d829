/*
 * Window listing hedging results, with its own HedgingInfoVM as DataContext. Deleting a row needs
 * a selected row and an OK confirmation before the VM is asked to remove it.
 */
using System;
using Prironor.Common.Utilities;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade;
using Prironor.Plugin.Trade.ViewModel;
using HSUCF.WPF.Controls;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// HedgingInfoView.xaml 的交互逻辑
    /// </summary>
    public partial class HedgingInfoView : HsWindow
    {
        HedgingInfoVM hedgingInfoVM;
        public HedgingInfoView()
        {
            InitializeComponent();            
            hedgingInfoVM = new HedgingInfoVM();           
            DataContext = hedgingInfoVM;          
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {

        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            if (hedgingInfoVM==null)
            {
                return;
            }

            // With no row selected, the "NoSelectRow" message is shown and nothing is deleted.
            if (this.hedgingInfoInfoTable.SelectedItem == null)
            {
                HsMessageBox.Show(ResourceUtility.LoadString("NoSelectRow"));
                return;
            }
            if (HsMessageBox.Show(ResourceUtility.LoadString("IsClearHedge"), ResourceUtility.LoadString("OKCancel"), MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
            {
                try
                {
                    // The selected row is cast to RspOptOffsetResultQry, so any other item type
                    // throws into the catch below.
                    hedgingInfoVM.DeleteInfo((RspOptOffsetResultQry)this.hedgingInfoInfoTable.SelectedItem);
                }
                catch (Exception ex)
                {
                    // Failures are logged with message and stack trace and then swallowed, so the
                    // user sees no error dialog.
                    NLogger.LogSysError("删除对冲", ex.Message + "\r\n" + ex.StackTrace);
                }
            }
        }        
    }
}
