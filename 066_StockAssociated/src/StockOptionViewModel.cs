/*
 * Builds quote rows from a market snapshot and keeps them current from a tick callback. The
 * constructor subscribes to the event aggregator, fills StockOptionModels from
 * TradeUtility.GetMarketSecData, and creates an empty GoodsOptionModels. It then attaches
 * UpdateSecTickData to a filter and hands the filter to GetAllSecMarket. Each tick finds its row
 * by stock code and rewrites the prices in three-decimal text, with "--" for zero. It also raises
 * per-price change flags; the last, buy and sell flags are cleared outside fixed trading windows.
 * Ticks only update rows that already exist, so a code missing from the snapshot is ignored.
 */
using CommonDataInterfaceCenter;
using HSUCF.WPF.Core;
using QUABERIX.Component.Quote;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Security.RightsManagement;
using System.Windows.Controls;

namespace StockAssociated
{
    public class StockOptionViewModel : ViewModelBase
    {
        /// <summary>
        /// Serves as this view model's aggregator subscription key and as the prefix of the tick
        /// filter's Id, "StockOptionViewModel_Sec".
        /// </summary>
        public static readonly string currentHandleId = "StockOptionViewModel";

        /// <summary>
        /// Filled once during construction; ticks change items in place and never add to or remove
        /// from it.
        /// </summary>
        public ObservableCollection<StockOptionModel> StockOptionModels
        {
            get { return GetValue(() => StockOptionModels); }
            set { SetValue(() => StockOptionModels, value); }
        }

        /// <summary>
        /// Created empty by InitGoodsOptionModels; nothing here adds items to it.
        /// </summary>
        public ObservableCollection<StockOptionModel> GoodsOptionModels
        {
            get { return GetValue(() => GoodsOptionModels); }
            set { SetValue(() => GoodsOptionModels, value); }
        }

        /// <summary>
        /// A time-only string gives the date of the day the view model is built, joined with that
        /// time. The two windows are inclusive at both ends: 09:30:00 to 11:29:59, and 12:59:59 to
        /// 14:59:59.
        /// </summary>
        private readonly DateTime morningOpen = Convert.ToDateTime("09:30:00");
        private readonly DateTime morningClose = Convert.ToDateTime("11:29:59");
        private readonly DateTime afternoonOpen = Convert.ToDateTime("12:59:59");
        private readonly DateTime afternoonClose = Convert.ToDateTime("14:59:59");

        public StockOptionViewModel()
        {
            UcfContext.EventAggregator.Subscribe(this, currentHandleId);
            InitStockOptionModels();
            InitGoodsOptionModels();

            // The Id ties this filter to this view model's tick stream.
            var commonSecOptionMarketFilter = new CommonSecOptionMarketFilter() { Id = StockOptionViewModel.currentHandleId + "_Sec" };
            // Removing the handler before adding it keeps this filter from holding
            // UpdateSecTickData twice. The handler is attached before the filter reaches
            // GetAllSecMarket.
            commonSecOptionMarketFilter.EventName -= UpdateSecTickData;
            commonSecOptionMarketFilter.EventName += UpdateSecTickData;
            TradeUtility.getInstance().GetAllSecMarket(commonSecOptionMarketFilter);
        }

        /// <summary>
        /// 更新市场行情数据
        /// </summary>
        /// <param name="value"></param>
        private void UpdateSecTickData(CommonSecMarketInfo value)
        {
            // A tick that arrives while the collection is empty, such as when the snapshot was
            // empty, is dropped.
            if (StockOptionModels.Count > 0)
            {
                // Takes the first row whose StockCode equals stock_code. When none matches,
                // isStock is null and the tick is ignored.
                var isStock = StockOptionModels.Where(item => item.StockCode.Equals(value.stock_code)).FirstOrDefault();
                if (isStock != null)
                {
                    // For example, "10.5" becomes "10.500" and "0" becomes "0.000". The latter
                    // marks the value as not opened and is shown as "--".
                    var LastPrice = Convert.ToDouble(value.last_price).ToString("0.000");
                    bool LastPriceUnOpenFlag = "0.000".Equals(LastPrice);
                    // The flag marks only the tick on which the formatted value differs from the
                    // stored text. An unchanged tick resets it to false, so it stays raised for a
                    // single update.
                    if (!isStock.LastPrice.Equals(LastPrice))
                    {
                        isStock.LastPrice = LastPriceUnOpenFlag ? "--" : LastPrice;
                        isStock.LastPriceFlag = !LastPriceUnOpenFlag;
                        isStock.LastPriceRange = LastPriceUnOpenFlag ? "--" : Convert.ToDouble(value.riseAndFallRange).ToString("0.00");
                        isStock.LastPriceRisingValue = LastPriceUnOpenFlag ? "--" : Convert.ToDouble(value.riseAndFallValue).ToString("0.000");
                        // Uses the raw parsed numbers rather than the rounded text. For example,
                        // last 9.8 and close 10.0 give about -0.2.
                        isStock.LastPriceDiffWithClosePrice = LastPriceUnOpenFlag ? 0 : Convert.ToDouble(value.last_price) - Convert.ToDouble(value.close_price);
                    }
                    else
                    {
                        isStock.LastPriceFlag = false;
                    }

                    var BuyPrice = Convert.ToDouble(value.buy_price1).ToString("0.000");
                    bool BuyPriceUnOpenFlag = "0.000".Equals(BuyPrice);
                    if (!isStock.BuyPrice.Equals(BuyPrice))
                    {
                        isStock.BuyPrice = BuyPriceUnOpenFlag ? "--" : BuyPrice;
                        isStock.BuyPriceFlag = !BuyPriceUnOpenFlag;
                        isStock.BuyPriceDiffWithClosePrice = BuyPriceUnOpenFlag ? 0 : Convert.ToDouble(value.buy_price1) - Convert.ToDouble(value.close_price);
                    }
                    else
                    {
                        isStock.BuyPriceFlag = false;
                    }

                    var SalePrice = Convert.ToDouble(value.sale_price1).ToString("0.000");
                    bool SalePriceUnOpenFlag = "0.000".Equals(SalePrice);
                    if (!isStock.SalePrice.Equals(SalePrice))
                    {
                        isStock.SalePrice = SalePriceUnOpenFlag ? "--" : SalePrice;
                        isStock.SalePriceFlag = !SalePriceUnOpenFlag;
                        isStock.SalePriceDiffWithClosePrice = SalePriceUnOpenFlag ? 0 : Convert.ToDouble(value.sale_price1) - Convert.ToDouble(value.close_price);
                    }
                    else
                    {
                        isStock.SalePriceFlag = false;
                    }

                    var HighPrice = Convert.ToDouble(value.high_price).ToString("0.000");
                    bool HighPriceUnOpenFlag = "0.000".Equals(HighPrice);
                    if (!isStock.HighPrice.Equals(HighPrice))
                    {
                        isStock.HighPrice = HighPriceUnOpenFlag ? "--" : HighPrice;
                        // Unlike the last, buy and sell flags, this one is set true even when the
                        // new value is "--". The trading-window check below also leaves it set.
                        isStock.HighPriceFlag = true;
                        isStock.HighPriceDiffWithClosePrice = HighPriceUnOpenFlag ? 0 : Convert.ToDouble(value.high_price) - Convert.ToDouble(value.close_price);
                    }
                    else
                    {
                        isStock.HighPriceFlag = false;
                    }

                    var LowPrice = Convert.ToDouble(value.low_price).ToString("0.000");
                    bool LowPriceUnOpenFlag = "0.000".Equals(LowPrice);
                    if (!isStock.LowPrice.Equals(LowPrice))
                    {
                        isStock.LowPrice = LowPriceUnOpenFlag ? "--" : LowPrice;
                        isStock.LowPriceFlag = true;
                        isStock.LowPriceDiffWithClosePrice = LowPriceUnOpenFlag ? 0 : Convert.ToDouble(value.low_price) - Convert.ToDouble(value.close_price);
                    }
                    else
                    {
                        isStock.LowPriceFlag = false;
                    }

                    DateTime nowDateTime = DateTime.Now;
                    // The check runs after all the price branches so it can override their flags.
                    // For example, at 12:00 the time is after morningClose (11:29:59) and before
                    // afternoonOpen (12:59:59), so the last, buy and sell flags are cleared. High
                    // and low flags are not touched.
                    if (!((DateTime.Compare(nowDateTime, morningOpen) >= 0 && DateTime.Compare(nowDateTime, morningClose) <= 0) || (DateTime.Compare(nowDateTime, afternoonOpen) >= 0 && DateTime.Compare(nowDateTime, afternoonClose) <= 0)))
                    {
                        isStock.LastPriceFlag = false;
                        isStock.BuyPriceFlag = false;
                        isStock.SalePriceFlag = false;
                    }

                    // Runs on every matched tick. int.Parse throws if business_amount is null, is
                    // not an integer, or is out of int range.
                    isStock.BusinessAmount = int.Parse(value.business_amount);

                    // The close price text is rebuilt each tick with the same zero-to-"--" rule.
                    // The differences above use the raw close_price, not this text.
                    var ClosePrice = Convert.ToDouble(value.close_price).ToString("0.000");
                    bool ClosePriceUnOpenFlag = "0.000".Equals(ClosePrice);
                    isStock.ClosePrice = ClosePriceUnOpenFlag ? "--" : ClosePrice;

                    // Copied every tick without formatting.
                    isStock.BusinessBalance = value.business_balance;
                }
            }
        }

        /// <summary>
        /// 初始化数据模型
        /// </summary>
        private void InitStockOptionModels()
        {
            // Creates the collection only on first use; the Clear below makes any later call
            // rebuild it from a fresh snapshot.
            if (StockOptionModels == null)
            {
                StockOptionModels = new ObservableCollection<StockOptionModel>();
            }
            //清空数据
            StockOptionModels.Clear();
            //获取数据
            var dic = TradeUtility.getInstance().GetMarketSecData();
            // The key list is captured once so each row's SerialNumber can be its key's index in
            // the list plus one.
            var stockCodeList = dic.Keys.ToList<string>();
            // An empty snapshot leaves the collection empty, and UpdateSecTickData then ignores
            // every tick.
            if (dic.Count > 0)
            {
                foreach (var p in dic)
                {
                    var secMarketInfo = p.Value;
                    // Uses the same "0.000" test and "--" substitution as UpdateSecTickData, so
                    // new and updated rows show values alike.
                    var LastPrice = Convert.ToDouble(secMarketInfo.last_price).ToString("0.000");
                    bool LastPriceUnOpenFlag = "0.000".Equals(LastPrice);
                    var BuyPrice = Convert.ToDouble(secMarketInfo.buy_price1).ToString("0.000");
                    bool BuyPriceUnOpenFlag = "0.000".Equals(BuyPrice);
                    var SalePrice = Convert.ToDouble(secMarketInfo.sale_price1).ToString("0.000");
                    bool SalePriceUnOpenFlag = "0.000".Equals(SalePrice);
                    var HighPrice = Convert.ToDouble(secMarketInfo.high_price).ToString("0.000");
                    bool HighPriceUnOpenFlag = "0.000".Equals(HighPrice);
                    var ClosePrice = Convert.ToDouble(secMarketInfo.close_price).ToString("0.000");
                    bool ClosePriceUnOpenFlag = "0.000".Equals(ClosePrice);
                    var LowPrice = Convert.ToDouble(secMarketInfo.low_price).ToString("0.000");
                    bool LowPriceUnOpenFlag = "0.000".Equals(LowPrice);

                    // The change flags are left at false. Columns with no source field here get
                    // "", CurrentBusinessAmount gets 0, and OpeningPrice gets "".
                    StockOptionModel stockOptionModel = new StockOptionModel()
                    {
                        StockCode = secMarketInfo.stock_code,
                        StockName = secMarketInfo.stock_name,
                        LastPrice = LastPriceUnOpenFlag ? "--" : LastPrice,
                        LastPriceRange = LastPriceUnOpenFlag ? "--" : Convert.ToDouble(secMarketInfo.riseAndFallRange).ToString("0.00"),
                        LastPriceRisingValue = LastPriceUnOpenFlag ? "--" : Convert.ToDouble(secMarketInfo.riseAndFallValue).ToString("0.000"),
                        BuyPrice = BuyPriceUnOpenFlag ? "--" : BuyPrice,
                        SalePrice = SalePriceUnOpenFlag ? "--" : SalePrice,
                        BusinessAmount = int.Parse(secMarketInfo.business_amount),
                        CurrentBusinessAmount = 0,
                        RisingSpeed = "",
                        PerChangedHands = "",
                        OpeningPrice = "",
                        ClosePrice = ClosePriceUnOpenFlag ? "--" : ClosePrice,
                        HighPrice = HighPriceUnOpenFlag ? "--" : HighPrice,
                        LowPrice = LowPriceUnOpenFlag ? "--" : LowPrice,
                        PERatios = "",
                        BusinessBalance = secMarketInfo.business_balance,
                        Amplitudes = "",
                        VolumeRatios = "",
                        MainInflow = "",
                        CapitalFlow = "",
                        AppointRatios = "",
                        InsideDish = "",
                        OutsideDish = "",
                        InternalAndExternalRatios = "",
                        SerialNumber = stockCodeList.IndexOf(p.Key) + 1,
                        ExchangeType = secMarketInfo.exchange_type,
                        LastPriceDiffWithClosePrice = LastPriceUnOpenFlag ? 0 : Convert.ToDouble(secMarketInfo.last_price) - Convert.ToDouble(secMarketInfo.close_price),
                        BuyPriceDiffWithClosePrice = BuyPriceUnOpenFlag ? 0 : Convert.ToDouble(secMarketInfo.buy_price1) - Convert.ToDouble(secMarketInfo.close_price),
                        SalePriceDiffWithClosePrice = SalePriceUnOpenFlag ? 0 : Convert.ToDouble(secMarketInfo.sale_price1) - Convert.ToDouble(secMarketInfo.close_price),
                        HighPriceDiffWithClosePrice = HighPriceUnOpenFlag ? 0 : Convert.ToDouble(secMarketInfo.high_price) - Convert.ToDouble(secMarketInfo.close_price),
                        LowPriceDiffWithClosePrice = LowPriceUnOpenFlag ? 0 : Convert.ToDouble(secMarketInfo.low_price) - Convert.ToDouble(secMarketInfo.close_price)
                    };
                    // Rows are added in the snapshot's enumeration order.
                    StockOptionModels.Add(stockOptionModel);
                }
            }
        }

        /// <summary>
        /// 初始化商品数据模型
        /// </summary>
        private void InitGoodsOptionModels()
        {
            // Same lazy creation and clearing as InitStockOptionModels, but no items are loaded
            // afterwards.
            if (GoodsOptionModels == null)
            {
                GoodsOptionModels = new ObservableCollection<StockOptionModel>();
            }
            //清空数据
            GoodsOptionModels.Clear();
        }
    }
}
