/*
 * Shows a five-level quote board for one security: ask and bid prices and volumes, last price,
 * change, limit prices, and each price's difference from the previous close. The constructor
 * registers under CurrentHandleId with the event aggregator, attaches UpdateData to a market-feed
 * filter and then requests all market data. UpdateData is the only method that writes the model.
 * It is called by the live feed and by MsgHandle, which receives a code published by the order
 * form and looks up that security's cached snapshot. The board shows whichever quote reached
 * UpdateData last.
 */
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Linq.Expressions;
using CommonDataInterfaceCenter;

namespace OptionsTradingInfo
{
    /// <summary>
    /// IHandle&lt;string&gt; lets the aggregator deliver codes addressed to CurrentHandleId into
    /// MsgHandle.
    /// </summary>
    public  class StockPriceInfoComponentViewModel : ViewModelBase, IHandle<string>
    {
        #region properties

        /// <summary>
        /// Created once in the constructor and then updated field by field in UpdateData rather
        /// than replaced.
        /// </summary>
        public OptionPriceInfoModel CurrentOptionPriceInfoModel
        {
            get
            {
                return  GetValue<OptionPriceInfoModel>(() => this.CurrentOptionPriceInfoModel);
            }
            set
            {
                SetValue<OptionPriceInfoModel>(() => this.CurrentOptionPriceInfoModel, value);
            }
        }
        #endregion properties
        #region construct

        public StockPriceInfoComponentViewModel()
        {
            // The place-order view model publishes to this id after the user changes its
            // selection.
            UcfContext.EventAggregator.Subscribe(this, CurrentHandleId);
            CurrentOptionPriceInfoModel = new OptionPriceInfoModel();
            var commonFilter = new CommonSecOptionMarketFilter()
            {
                Id = CurrentHandleId
            };
            // Removing the handler before adding it leaves one registration of UpdateData on this
            // filter.
            commonFilter.EventName -= new CommonSecMarketInfoReceivedHander(UpdateData);
            commonFilter.EventName += new CommonSecMarketInfoReceivedHander(UpdateData);

             TradeUtility.getInstance().GetAllSecMarket(commonFilter);   
           
        }

        #endregion

        #region IHandle<string> implement

        /// <summary>
        /// Public so that other components can address this one when publishing.
        /// </summary>
        public static readonly string CurrentHandleId = "StockPriceInfoComponentViewModel";

        /// <summary>
        /// Shows the snapshot for the published code at once, without waiting for the next feed
        /// update.
        /// </summary>
        public void MsgHandle(string value, string srcHandleID = null)
        {
            // Throws KeyNotFoundException if the code is not in the cached snapshot map.
            Dictionary<string, CommonSecMarketInfo> resultMap = TradeUtility.getInstance().GetMarketSecData();
            UpdateData(resultMap[value]);
        }

        #endregion

        #region private method

        private void UpdateData(CommonSecMarketInfo value)
        {
            #region 买入卖出

            // Each price string is padded to at least five characters, with a point added when
            // missing: "2" becomes "2.000" and "0.35" becomes "0.350".
            CurrentOptionPriceInfoModel.SalePrice5 = value.sale_price5.Contains(".") ? value.sale_price5.PadRight(5, '0') : (value.sale_price5 + ".").PadRight(5, '0');
            CurrentOptionPriceInfoModel.SalePrice4 = value.sale_price4.Contains(".") ? value.sale_price4.PadRight(5, '0') : (value.sale_price4 + ".").PadRight(5, '0');
            CurrentOptionPriceInfoModel.SalePrice3 = value.sale_price3.Contains(".") ? value.sale_price3.PadRight(5, '0') : (value.sale_price3 + ".").PadRight(5, '0');
            CurrentOptionPriceInfoModel.SalePrice2 = value.sale_price2.Contains(".") ? value.sale_price2.PadRight(5, '0') : (value.sale_price2 + ".").PadRight(5, '0');
            CurrentOptionPriceInfoModel.SalePrice1 = value.sale_price1.Contains(".") ? value.sale_price1.PadRight(5, '0') : (value.sale_price1 + ".").PadRight(5, '0');

            // Volumes are copied without formatting.
            CurrentOptionPriceInfoModel.SaleAmount5 = value.sale_amount5;
            CurrentOptionPriceInfoModel.SaleAmount4 = value.sale_amount4;
            CurrentOptionPriceInfoModel.SaleAmount3 = value.sale_amount3;
            CurrentOptionPriceInfoModel.SaleAmount2 = value.sale_amount2;
            CurrentOptionPriceInfoModel.SaleAmount1 = value.sale_amount1;

            // Bid prices get the same padding as the ask side, level 5 down to level 1.
            CurrentOptionPriceInfoModel.BuyPrice5 = value.buy_price5.Contains(".") ? value.buy_price5.PadRight(5, '0') : (value.buy_price5 + ".").PadRight(5, '0');
            CurrentOptionPriceInfoModel.BuyPrice4 = value.buy_price4.Contains(".") ? value.buy_price4.PadRight(5, '0') : (value.buy_price4 + ".").PadRight(5, '0');
            CurrentOptionPriceInfoModel.BuyPrice3 = value.buy_price3.Contains(".") ? value.buy_price3.PadRight(5, '0') : (value.buy_price3 + ".").PadRight(5, '0');
            CurrentOptionPriceInfoModel.BuyPrice2 = value.buy_price2.Contains(".") ? value.buy_price2.PadRight(5, '0') : (value.buy_price2 + ".").PadRight(5, '0');
            CurrentOptionPriceInfoModel.BuyPrice1 = value.buy_price1.Contains(".") ? value.buy_price1.PadRight(5, '0') : (value.buy_price1 + ".").PadRight(5, '0');

            CurrentOptionPriceInfoModel.BuyAmount5 = value.buy_amount5;
            CurrentOptionPriceInfoModel.BuyAmount4 = value.buy_amount4;
            CurrentOptionPriceInfoModel.BuyAmount3 = value.buy_amount3;
            CurrentOptionPriceInfoModel.BuyAmount2 = value.buy_amount2;
            CurrentOptionPriceInfoModel.BuyAmount1 = value.buy_amount1;

            #endregion 买入卖出

            #region 现价值和涨幅

            // riseAndFallValue and the two limit prices get the same padding, while
            // riseAndFallRange is copied as is.
            CurrentOptionPriceInfoModel.LastPrice = value.last_price.Contains(".") ? value.last_price.PadRight(5, '0') : (value.last_price + ".").PadRight(5, '0');
            CurrentOptionPriceInfoModel.RiseAndFallValue = value.riseAndFallValue.Contains(".") ? value.riseAndFallValue.PadRight(5, '0') : (value.riseAndFallValue + ".").PadRight(5, '0');
            CurrentOptionPriceInfoModel.LimitUpPrice = value.opt_up_price.Contains(".") ? value.opt_up_price.PadRight(5, '0') : (value.opt_up_price + ".").PadRight(5, '0');
            CurrentOptionPriceInfoModel.LimitDownPrice = value.opt_down_price.Contains(".") ? value.opt_down_price.PadRight(5, '0') : (value.opt_down_price + ".").PadRight(5, '0');
            CurrentOptionPriceInfoModel.RiseAndFallRange = value.riseAndFallRange;

            #endregion 现价值和涨幅

            #region 买入卖出价格距离昨收比例

            // The previous close is stored unpadded. Each difference below parses both the padded
            // model string and the raw close_price with HSWinnerUtils.StringToDouble, so a
            // positive result means that level is above the previous close.
            CurrentOptionPriceInfoModel.PreSquarePrice = value.close_price;
            // These differences read the model strings written above in this call, so they must
            // stay after the padding steps. For example, limit-up 1.100 against close 1.000 gives
            // about 0.1, subject to double rounding.
            CurrentOptionPriceInfoModel.LimitUpPriceDiffWithPreSquarePrice = HSWinnerUtils.StringToDouble(CurrentOptionPriceInfoModel.LimitUpPrice) - HSWinnerUtils.StringToDouble(value.close_price);
            CurrentOptionPriceInfoModel.LimitDownPriceDiffWithPreSquarePrice = HSWinnerUtils.StringToDouble(CurrentOptionPriceInfoModel.LimitDownPrice) - HSWinnerUtils.StringToDouble(value.close_price);
            CurrentOptionPriceInfoModel.SalePrice5DiffWithPreSquarePrice = HSWinnerUtils.StringToDouble(CurrentOptionPriceInfoModel.SalePrice5) - HSWinnerUtils.StringToDouble(value.close_price);
            CurrentOptionPriceInfoModel.SalePrice4DiffWithPreSquarePrice = HSWinnerUtils.StringToDouble(CurrentOptionPriceInfoModel.SalePrice4) - HSWinnerUtils.StringToDouble(value.close_price);
            CurrentOptionPriceInfoModel.SalePrice3DiffWithPreSquarePrice = HSWinnerUtils.StringToDouble(CurrentOptionPriceInfoModel.SalePrice3) - HSWinnerUtils.StringToDouble(value.close_price);
            CurrentOptionPriceInfoModel.SalePrice2DiffWithPreSquarePrice = HSWinnerUtils.StringToDouble(CurrentOptionPriceInfoModel.SalePrice2) - HSWinnerUtils.StringToDouble(value.close_price);
            CurrentOptionPriceInfoModel.SalePrice1DiffWithPreSquarePrice = HSWinnerUtils.StringToDouble(CurrentOptionPriceInfoModel.SalePrice1) - HSWinnerUtils.StringToDouble(value.close_price);
            // Bid-side differences follow the same pattern, from level 1 out to level 5.
            CurrentOptionPriceInfoModel.BuyPrice1DiffWithPreSquarePrice = HSWinnerUtils.StringToDouble(CurrentOptionPriceInfoModel.BuyPrice1) - HSWinnerUtils.StringToDouble(value.close_price);
            CurrentOptionPriceInfoModel.BuyPrice2DiffWithPreSquarePrice = HSWinnerUtils.StringToDouble(CurrentOptionPriceInfoModel.BuyPrice2) - HSWinnerUtils.StringToDouble(value.close_price);
            CurrentOptionPriceInfoModel.BuyPrice3DiffWithPreSquarePrice = HSWinnerUtils.StringToDouble(CurrentOptionPriceInfoModel.BuyPrice3) - HSWinnerUtils.StringToDouble(value.close_price);
            CurrentOptionPriceInfoModel.BuyPrice4DiffWithPreSquarePrice = HSWinnerUtils.StringToDouble(CurrentOptionPriceInfoModel.BuyPrice4) - HSWinnerUtils.StringToDouble(value.close_price);
            CurrentOptionPriceInfoModel.BuyPrice5DiffWithPreSquarePrice = HSWinnerUtils.StringToDouble(CurrentOptionPriceInfoModel.BuyPrice5) - HSWinnerUtils.StringToDouble(value.close_price);

            #endregion
        }
         

        #endregion
    }
}
