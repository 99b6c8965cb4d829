/*
 * Hosts the order-entry tab control together with a button that opens a condition-order window
 * prefilled from the shared OrderInsertWinVm instance. Changing tabs writes the selected index
 * into the shared view-model as its TradeModel. The control subscribes to the event aggregator as
 * it is constructed; quote and entrust-request messages pick a tab from their exchange type.
 */
using HSUCF.WPF.Core;
using Prironor.CustomControls.MTControl;
using Prironor.DataModel.Common;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.View;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using Prironor.DataModel.Hq.Rsponse;
using System.Linq.Expressions;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// UCOrderInsertCombo.xaml 的交互逻辑
    /// </summary>
    public partial class UCOrderInsertCombo : UserControl, IHandle<DataModel.Common.EntrustHq>, IHandle<DataModel.Request.ReqEntrustField>
    {
        public UCOrderInsertCombo()
        {
            InitializeComponent();

            UcfContext.EventAggregator.Subscribe(this);
        }

        private void tradeCtrl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabControl tab = sender as TabControl;
            // The tab index is cast directly to TradeIndex, so the order of the tabs must match
            // the enum's values.
            OrderInsertWinVm.GetInstance().TradeModel = (TradeIndex)tab.SelectedIndex;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

            ConditionView window;

            // If a code is selected, the condition window is prefilled with that code's exchange
            // type and last price, plus the current direction, open/close flag, amount, price,
            // price type, hedge type and account from the shared view-model.
            var model = OrderInsertWinVm.GetInstance().SelectedCode;

            if (model != null)
            {
                window = new ConditionView(new DataModel.Common.EntrustCondition()
                {
                    Code = model.Code,
                    ExchangeType = model.ExchangeType,
                    LastPx = model.LastPx,
                    EntrustBs = OrderInsertWinVm.GetInstance().EntrustBs,
                    EntrustKp = OrderInsertWinVm.GetInstance().EntrustKp,
                    EntrustAmount = OrderInsertWinVm.GetInstance().EntrustAmount,
                    EntrustPx = OrderInsertWinVm.GetInstance().EntrustPrice,
                    PriceType = OrderInsertWinVm.GetInstance().FollowPriceType,
                    HedgeType = OrderInsertWinVm.GetInstance().HedgeType,
                    IsComboShift = OrderInsertWinVm.GetInstance().IsComboShift,
                    FundAccount = OrderInsertWinVm.GetInstance().BindUserBase?.AccountID
                });
            }
            else
            {
                // With no selected code, the condition window opens empty.
                window = new ConditionView();
            }

            // A new window is created on every click, owned by the application main window.
            window.Owner = Prironor.Common.Public.PBoxContext.MainWindow;
            window.Show();
        }

        #region event

        public void MsgHandle(DataModel.Common.EntrustHq value, string srcHandleID = null)
        {
            switchTraderView(value.ExchangeType);
        }

        public void MsgHandle(DataModel.Request.ReqEntrustField value, string srcHandleID = null)
        {
            switchTraderView(value.ExchangeType);
        }
        #endregion

        /// <summary>
        /// The SZ exchange type selects tab 1; any other value, null included, selects tab 0.
        /// </summary>
        private void switchTraderView(string type)
        {
            if (type == Constant.ExchangeTypeSZ)
            {
                tradeCtrl.SelectedIndex = 1;
            }
            else
            {
                tradeCtrl.SelectedIndex = 0;
            }
        }
    }
}
