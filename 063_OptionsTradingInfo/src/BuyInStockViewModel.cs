using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using CommonDataInterfaceCenter;
using HSUCF.WPF.Core;

namespace OptionsTradingInfo
{
    /// <summary>
    /// 买入股票: the stock account's holdings, kept up to date by the trade interface's pushes, and
    /// its cancellable orders, which the cancel buttons withdraw through the stock account.
    /// </summary>
    public class BuyInStockViewModel : ViewModelBase
    {
        private readonly string currentHandleId;

        public ObservableCollection<StockHoldTotalModel> HoldTotalColletcion { get { return GetValue(() => HoldTotalColletcion); } set { SetValue(() => HoldTotalColletcion, value); } }

        public ObservableCollection<StockCurrentDayEntrustModel> EntrustAbleToCancelPlaceOrderLightlyColletcion { get { return GetValue(() => EntrustAbleToCancelPlaceOrderLightlyColletcion); } set { SetValue(() => EntrustAbleToCancelPlaceOrderLightlyColletcion, value); } }

        private List<CommonHoldTable> HoldTables = new List<CommonHoldTable>();

        public BuyInStockViewModel() : this("BuyInStockViewModel")
        {
        }

        protected BuyInStockViewModel(string handleId)
        {
            currentHandleId = handleId;
            HoldTotalColletcion = new ObservableCollection<StockHoldTotalModel>();
            EntrustAbleToCancelPlaceOrderLightlyColletcion = new ObservableCollection<StockCurrentDayEntrustModel>();
            RefreshClick();
        }

        public void RefreshClick()
        {
            CommonOptionHoldTableFilter filter = TradeUtility.getStockInstance().GetStockTradeHoldList(currentHandleId);
            filter.EventName -= UpdateHoldTablesTickData;
            filter.EventName += UpdateHoldTablesTickData;
            HoldTables = filter.HoldTables;
            InitHoldTotal();
        }

        public Dictionary<int, CommonWithdrawReturn> CancelEntrust(List<CommonOptionWithdrawParameter> withdrawList)
        {
            return TradeUtility.getStockInstance().OptionWithdraw(withdrawList);
        }

        private void UpdateHoldTablesTickData(CommonHoldTable holdTable)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                HoldTables.RemoveAll(item => item.OptionCode == holdTable.OptionCode);
                HoldTables.Add(holdTable);
                InitHoldTotal();
            }));
        }

        private void InitHoldTotal()
        {
            HoldTotalColletcion.Clear();
            foreach (CommonHoldTable item in HoldTables)
            {
                // A sold-out stock is no longer listed.
                if (item.HoldAmount == 0 && item.EnableAmount == 0)
                {
                    continue;
                }
                HoldTotalColletcion.Add(new StockHoldTotalModel
                {
                    StockCode = item.OptionCode,
                    StockName = item.OptionName,
                    StockHoldAmount = item.HoldAmount.ToString(),
                    MarketableQuantity = item.EnableAmount.ToString(),
                    FrozenQuantity = (item.HoldAmount - item.EnableAmount).ToString(),
                    CostConservativePrice = item.OptCostPrice.ToString("0.000"),
                    LastPrice = item.OptLastPrice.ToString("0.000"),
                    MarketValue = item.MarketValue.ToString("0.00"),
                    EstimateFloatingProfitAndLoss = item.IncomeBalance.ToString("0.00")
                });
            }
        }
    }
}
