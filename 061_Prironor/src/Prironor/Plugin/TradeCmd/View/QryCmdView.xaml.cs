/*
 * Hosts the command query view with a QryCmdViewModel and controls editing and price steps in the
 * dgCombCmd grid. When an edit starts in the modify-amount or modify-price column, the row's new
 * value is seeded from its current entrust value, and rows that are not CmdInfo cannot be edited.
 * Number_Loaded sets each numeric spinner's step from market data or from the combination
 * contract, falling back to 0.01.
 */
using System;
using System.Windows.Controls;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using Prironor.CustomControls;
using System.Windows;
using Prironor.DataModel;
using Prironor.Plugin.TradeCmd.ViewModel;
using Prironor.Business.Core.Services;
using Prironor.Business.Core;
using Prironor.Log;
using Prironor.Common.Utilities;

namespace Prironor.Plugin.TradeCmd.View
{
    /// <summary>
    /// QryCmdView.xaml 的交互逻辑
    /// </summary>
    public partial class QryCmdView : PluginBase
    {

        public QryCmdView()
        {
            InitializeComponent();
           
            DataContext = new QryCmdViewModel();
            //添加事件处理`
            this.dgCombCmd.BeginningEdit += new EventHandler<DataGridBeginningEditEventArgs>(dataGrid_BeginningEdit);

        }

        private void dataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            if (e.Column == null)
                return;
            // Columns are told apart by comparing header text with localized resource strings, so
            // a header that doesn't match either string starts editing without seeding anything.
            string key = e.Column.Header.ToString();
            if (e.Row.DataContext is Prironor.DataModel.TradeCmd.CmdInfo)
            {
                Prironor.DataModel.TradeCmd.CmdInfo model = e.Row.DataContext as Prironor.DataModel.TradeCmd.CmdInfo;
                if (key == ResourceUtility.LoadString("TradeCmd_Title_ModifyAmount"))
                {
                    
                    // The amount editor starts from the current entrust amount; the price branch
                    // below does the same with the price.
                    model.NewEntrustAmount = model.EntrustAmount;
                }
                else if (key == ResourceUtility.LoadString("TradeCmd_Title_ModifyPrice"))
                {
                    model.NewEntrustPrice = model.EntrustPrice;
                }
            }
            else
            {
                // Cancelling blocks editing for any row whose data is not a CmdInfo.
                e.Cancel = true;
            }
        }

        void Number_Loaded(object sender, RoutedEventArgs e)
        {
            HsNumericUpDown updow = sender as HsNumericUpDown;
            if (updow == null)
            {
                return;
            }

            Prironor.DataModel.TradeCmd.CmdInfo info = updow.DataContext as Prironor.DataModel.TradeCmd.CmdInfo;

            // For these two strategy keys the step comes from the latest quote's PriceStep; every
            // other key is treated as a combination contract and uses MinPriceStep. Either lookup
            // returning null gives a step of 0.01.
            if (info.StrategyKey == "NormalStrategy" || info.StrategyKey == "LanternStrategy")
            {
                var codeModel = PublicDataService.GetInstance().GetLastHQ(info.code, info.exchangeType);
                updow.Interval = codeModel != null ? (decimal)codeModel.PriceStep : 0.01M;
            }
            else
            {
                var combContract = PublicDataService.GetInstance().GetUserCombContract(info.Code);
                updow.Interval = combContract != null ? (decimal)combContract.MinPriceStep : 0.01M;
            }
        }
    }
}
