/*
 * Shows a five-level quote panel for one option contract. The constructor fills every display
 * field with "--" and registers with the event aggregator under CurrentHandleId. An OptionInfo
 * message then reaches MsgHandle, which sets the code and limit prices, shows any cached quote and
 * subscribes to live quotes. UpdateData turns each quote into display text and computes each
 * price's difference from the previous settlement price by reading the formatted strings back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using CommonDataInterfaceCenter;
using HSUCF.WPF.Core;
using OptionsCommonLibs;
namespace OptionsTradingInfo
{
    /// <summary>
    /// The OptionInfo message handler decides which contract the panel shows.
    /// </summary>
    public class PriceInfoComponentViewModel:ViewModelBase,IHandle<OptionInfo>
    {
        /// <summary>
        /// Also used as the Id of the quote subscription filter built in MsgHandle.
        /// </summary>
        public static readonly string CurrentHandleId = "PriceInfoComponentViewModel";

        public OptionPriceInfoModel CurrentOptionPriceInfoModel
        {
            get { return GetValue(() => this.CurrentOptionPriceInfoModel); }
            set { SetValue(() => this.CurrentOptionPriceInfoModel, value); }

        }
        public PriceInfoComponentViewModel()
        {
            // Dashes are placeholders until the first quote arrives; the price difference fields
            // are not set here.
            CurrentOptionPriceInfoModel = new OptionPriceInfoModel{ SaleAmount5 = "--", SaleAmount4 = "--", 
                                                                  SaleAmount3 = "--", SaleAmount2 = "--", 
                                                                  SaleAmount1 = "--", SalePrice5 = "--", 
                                                                  SalePrice4 = "--", SalePrice3 = "--", 
                                                                  SalePrice2 = "--", SalePrice1 = "--", 
                                                                  BuyAmount5 = "--", BuyAmount4 = "--", 
                                                                  BuyAmount3 = "--", BuyAmount2 = "--", 
                                                                  BuyAmount1 = "--", BuyPrice5 = "--", 
                                                                  BuyPrice4 = "--", BuyPrice3 = "--", 
                                                                  BuyPrice2 = "--", BuyPrice1 = "--",
                                                                  LimitUpPrice="--",
                                                                  LimitDownPrice="--",
                                                                  LastPrice="--",
                                                                  RiseAndFallValue="--",
                                                                  RiseAndFallRange="--",
                                                                  PreSquarePrice="--"
                                                                                        };
         
                                                                        
            //消息模块注册
            UcfContext.EventAggregator.Subscribe(this, CurrentHandleId);
            
           

        }

        /// <summary>
        /// The code and limit prices must be set before UpdateData runs, because UpdateData reads
        /// LimitUpPrice and LimitDownPrice back from the model. srcHandleID is not used.
        /// </summary>
        public void MsgHandle(OptionInfo value,string srcHandleID=null)
        {
            CurrentOptionPriceInfoModel.OptionCode = value.PrimaryCode;
            CurrentOptionPriceInfoModel.LimitUpPrice = value.OptUpPrice;
            CurrentOptionPriceInfoModel.LimitDownPrice = value.OptDownPrice;
            
            
            // Cached quotes keyed by option code; a hit fills the panel at once instead of waiting
            // for the next tick.
            Dictionary<string, CommonMarketInfo> marketInfoDic = CommonDataInterfaceCenter.TradeUtility.getInstance().GetMarketData();
            // When the market data has no entry for the code yet, the panel waits for the
            // subscription below to deliver the first quote.
            CommonMarketInfo cachedInfo;
            if (marketInfoDic.TryGetValue(CurrentOptionPriceInfoModel.OptionCode, out cachedInfo))
            {
                UpdateData(cachedInfo);
            }

            CommonOptionMarketFilter myFilter = new CommonOptionMarketFilter();
            myFilter.Id = CurrentHandleId;
            myFilter.Optionlist = new List<string>() { CurrentOptionPriceInfoModel.OptionCode };
            // A new filter is built for each message, so choosing another contract subscribes with
            // the new code under the same Id.
            myFilter.EventName -= new CommonMarketInfoReceivedHander(UpdateData);
            myFilter.EventName += new CommonMarketInfoReceivedHander(UpdateData);
            // Sends the request; later quotes for this code arrive through UpdateData.
            TradeUtility.getInstance().GetAllOptionMarketByFilter(myFilter);
            
        }

       

        private void UpdateData(CommonMarketInfo value)
        {
            // The fixed format already gives four decimals, so 0.25 becomes "0.2500".
            CurrentOptionPriceInfoModel.LastPrice = value.LastPrice.ToString("0.0000").PadRight(6, '0');
            // Zero is written as the fixed text "0.0000", and negatives pad to seven characters to
            // allow for the minus sign, so -0.05 shows as "-0.0500".
            if (value.RiseAndFallValue == 0)
            {
                CurrentOptionPriceInfoModel.RiseAndFallValue = "0.0000";
            }
            else if (value.RiseAndFallValue < 0)
            {
                CurrentOptionPriceInfoModel.RiseAndFallValue = value.RiseAndFallValue.ToString("0.0000").PadRight(7, '0');
            }
            else
            {
                CurrentOptionPriceInfoModel.RiseAndFallValue = value.RiseAndFallValue.ToString("0.0000").PadRight(6, '0');
            }


            CurrentOptionPriceInfoModel.SalePrice5 = value.SalePrice5.ToString("0.0000").PadRight(6, '0');
            CurrentOptionPriceInfoModel.SalePrice4 = value.SalePrice4.ToString("0.0000").PadRight(6, '0');
            CurrentOptionPriceInfoModel.SalePrice3 = value.SalePrice3.ToString("0.0000").PadRight(6, '0');
            CurrentOptionPriceInfoModel.SalePrice2 = value.SalePrice2.ToString("0.0000").PadRight(6, '0');
            CurrentOptionPriceInfoModel.SalePrice1 = value.SalePrice1.ToString("0.0000").PadRight(6, '0');

            // Order book amounts use default number text with no padding.
            CurrentOptionPriceInfoModel.SaleAmount5 = value.SaleAmount5.ToString();
            CurrentOptionPriceInfoModel.SaleAmount4 = value.SaleAmount4.ToString();
            CurrentOptionPriceInfoModel.SaleAmount3 = value.SaleAmount3.ToString();
            CurrentOptionPriceInfoModel.SaleAmount2 = value.SaleAmount2.ToString();
            CurrentOptionPriceInfoModel.SaleAmount1 = value.SaleAmount1.ToString();


            CurrentOptionPriceInfoModel.BuyPrice5 = value.BuyPrice5.ToString("0.0000").PadRight(6, '0');
            CurrentOptionPriceInfoModel.BuyPrice4 = value.BuyPrice4.ToString("0.0000").PadRight(6, '0');
            CurrentOptionPriceInfoModel.BuyPrice3 = value.BuyPrice3.ToString("0.0000").PadRight(6, '0');
            CurrentOptionPriceInfoModel.BuyPrice2 = value.BuyPrice2.ToString("0.0000").PadRight(6, '0');
            CurrentOptionPriceInfoModel.BuyPrice1 = value.BuyPrice1.ToString("0.0000").PadRight(6, '0');

            CurrentOptionPriceInfoModel.BuyAmount5 = value.BuyAmount5.ToString();
            CurrentOptionPriceInfoModel.BuyAmount4 = value.BuyAmount4.ToString();
            CurrentOptionPriceInfoModel.BuyAmount3 = value.BuyAmount3.ToString();
            CurrentOptionPriceInfoModel.BuyAmount2 = value.BuyAmount2.ToString();
            CurrentOptionPriceInfoModel.BuyAmount1 = value.BuyAmount1.ToString();

            // The range and the previous settlement price use default formatting rather than four
            // decimals.
            CurrentOptionPriceInfoModel.RiseAndFallRange = value.RiseAndFallRange.ToString();
            CurrentOptionPriceInfoModel.PreSquarePrice = value.PreSquarePrice.ToString();

            // Each difference parses a display string back into a number, so sell and buy prices
            // enter at their four-decimal value. For example, a limit up of "0.3500" with a
            // previous settlement of 0.3 gives 0.05. The limit strings come from OptionInfo as
            // given and are not reformatted here.
            CurrentOptionPriceInfoModel.LimitUpPriceDiffWithPreSquarePrice = HSWinnerUtils.StringToDouble(CurrentOptionPriceInfoModel.LimitUpPrice) - value.PreSquarePrice;
            CurrentOptionPriceInfoModel.LimitDownPriceDiffWithPreSquarePrice = HSWinnerUtils.StringToDouble(CurrentOptionPriceInfoModel.LimitDownPrice) - value.PreSquarePrice;
            CurrentOptionPriceInfoModel.SalePrice5DiffWithPreSquarePrice = HSWinnerUtils.StringToDouble(CurrentOptionPriceInfoModel.SalePrice5) - value.PreSquarePrice;
            CurrentOptionPriceInfoModel.SalePrice4DiffWithPreSquarePrice = HSWinnerUtils.StringToDouble(CurrentOptionPriceInfoModel.SalePrice4) - value.PreSquarePrice;
            CurrentOptionPriceInfoModel.SalePrice3DiffWithPreSquarePrice = HSWinnerUtils.StringToDouble(CurrentOptionPriceInfoModel.SalePrice3) - value.PreSquarePrice;
            CurrentOptionPriceInfoModel.SalePrice2DiffWithPreSquarePrice = HSWinnerUtils.StringToDouble(CurrentOptionPriceInfoModel.SalePrice2) - value.PreSquarePrice;
            CurrentOptionPriceInfoModel.SalePrice1DiffWithPreSquarePrice = HSWinnerUtils.StringToDouble(CurrentOptionPriceInfoModel.SalePrice1) - value.PreSquarePrice;

            // The buy side uses the same calculation as the sell side, so a level above the
            // previous settlement gives a positive difference.
            CurrentOptionPriceInfoModel.BuyPrice1DiffWithPreSquarePrice = HSWinnerUtils.StringToDouble(CurrentOptionPriceInfoModel.BuyPrice1) - value.PreSquarePrice;
            CurrentOptionPriceInfoModel.BuyPrice2DiffWithPreSquarePrice = HSWinnerUtils.StringToDouble(CurrentOptionPriceInfoModel.BuyPrice2) - value.PreSquarePrice;
            CurrentOptionPriceInfoModel.BuyPrice3DiffWithPreSquarePrice = HSWinnerUtils.StringToDouble(CurrentOptionPriceInfoModel.BuyPrice3) - value.PreSquarePrice;
            CurrentOptionPriceInfoModel.BuyPrice4DiffWithPreSquarePrice = HSWinnerUtils.StringToDouble(CurrentOptionPriceInfoModel.BuyPrice4) - value.PreSquarePrice;
            CurrentOptionPriceInfoModel.BuyPrice5DiffWithPreSquarePrice = HSWinnerUtils.StringToDouble(CurrentOptionPriceInfoModel.BuyPrice5) - value.PreSquarePrice;

        }
    }
}
