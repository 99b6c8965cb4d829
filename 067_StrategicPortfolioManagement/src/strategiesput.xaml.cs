/*
 * Builds an order window from a strategy model. initData turns each open-interest row into an
 * order row, with its direction reversed from the source row. A row is either a stock row, priced
 * from security market data and capped by the real stock holding, or an option row, priced from
 * option market data and given the option holding. updateCodeList then fills per-row price caches
 * and subscribes to option and security market pushes, whose handlers rewrite each row's
 * CompetitorsOnePrice according to refreashMarketInfoFlag. The order-type combo box switches that
 * flag and restores the shown price from the matching cache, while checkbox handlers keep the
 * select-all box and the checked-row total in step. OneKey_Click validates the checked rows, sends
 * option and stock orders through the view model and closes the window only when every reply has
 * ErroNo 0.
 */
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// StrategiesPut.xaml 的交互逻辑（这里头的代码用来指出xaml中定义的控件的事件方法）
    /// </summary>
    public partial class StrategiesPut : HsWindow, IHandle<Dictionary<string, object>>
    {
        /// <summary>
        /// Created in the constructor and set as DataContext; the handlers read and write rows,
        /// totals, price caches and display flags through it, and several return early while it or
        /// its parts are null.
        /// </summary>
        public StrategiesPutViewModel strategiesPutViewModel;
        /// <summary>
        /// Identifies this window to shared services: the event aggregator subscription, the
        /// src_page_id check in MsgHandle, the option market filter id (with "_Sec" appended for
        /// the security filter), the prefix of the order id sent in OneKey_Click, and the T2Uint
        /// call on close.
        /// </summary>
        private string currentHandleId = "StrategiesPut";
        /// <summary>
        /// Option codes passed as Optionlist to the option market subscription; updateCodeList
        /// clears and refills it from the row collection.
        /// </summary>
        private List<string> currentCodeList = new List<string>();
        public string strategyName = "";
        /// <summary>
        /// Copied from the strategy model in initData, so it stays -1 until then; OneKey_Click uses
        /// it to update the strategy, name the sent orders and report failures back.
        /// </summary>
        public int strategyNo = -1;
        /// <summary>
        /// Works as a guard: OneDataCheck_Unchecked sets it to 2 while it clears the select-all
        /// box, so that AllCheckBox_Unchecked returns without clearing every row, then sets it back
        /// to 1.
        /// </summary>
        private int checkFlag = 1; // 1 表示全选，2 表示全不选
        /// <summary>
        /// Chooses how market pushes change the shown price; it starts at FANGZHAN to match the
        /// constructor making only the first price-mode indicator visible, and
        /// OneKeyOrderType_SelectionChanged changes it.
        /// </summary>
        private int refreashMarketInfoFlag = (int)CommonBaseTypes.CPRefreashMarketInfoFlag.FANGZHAN;

        public StrategiesPut(StrategicModel strategicModel)
        {
            InitializeComponent();
            strategiesPutViewModel = new StrategiesPutViewModel();
            this.DataContext = strategiesPutViewModel; //绑定上下文
            // Registers this window with the event aggregator under currentHandleId so MsgHandle
            // receives messages; StrategyOneKeyOrder_Closed removes the registration.
            UcfContext.EventAggregator.Subscribe(this, currentHandleId);
            // OneKeyTotalNumInfo must exist before initData, which writes the starting order
            // totals into it, and before the checkbox handlers run, which return early when it is
            // null.
            strategiesPutViewModel.OneKeyTotalNumInfo = new TotalNum();
            strategiesPutViewModel.RefreashMarketInfo = new RefreashMarketInfo();
            // These three flags match order-type index 0 as OneKeyOrderType_SelectionChanged sets
            // them, in step with the FANGZHAN default of refreashMarketInfoFlag.
            strategiesPutViewModel.RefreashMarketInfo.RefreashMarketInfoOneFlag = Visibility.Visible;
            strategiesPutViewModel.RefreashMarketInfo.RefreashMarketInfoTwoFlag = Visibility.Collapsed;
            strategiesPutViewModel.RefreashMarketInfo.RefreashMarketInfoThreeFlag = Visibility.Collapsed;
            // initData must fill the row collection first, because updateCodeList reads it to
            // build the subscription list and the price caches.
            initData(strategicModel);
            updateCodeList();
        }

        /// <summary>
        /// Converts the strategy's open-interest rows into order rows. Holdings are fetched only
        /// when the matching login exists: without an option login no option row gets a holding,
        /// and without a security login stock rows keep the amount chosen in the strategy instead
        /// of being capped by the available quantity.
        /// </summary>
        private void initData(StrategicModel strategicModel)
        {
            // 查询期权持仓
            CommonOptionHoldTableFilter optionHoldTableFilter = CommonFields.currentTradeLoginOperator() == null ? null : TradeUtility.getInstance().GetOptionTradeHoldList("StrategiesPut");
            IList<CommonHoldTable> optionHoldTableList1 = CommonFields.currentTradeLoginOperator() == null ? null : optionHoldTableFilter.HoldTables;
            Dictionary<string, CommonHoldTable> optPositionDic = new Dictionary<string, CommonHoldTable>();
            if (optionHoldTableList1 != null && optionHoldTableList1.Count > 0)
            {
                foreach (CommonHoldTable commonHoldTable in optionHoldTableList1)
                {
                    // Option holdings are keyed by code and hold type joined with "-", e.g. code
                    // 10001 with OptholdType 0 gives "10001-0"; a repeated key keeps the last
                    // table seen.
                    if (optPositionDic.ContainsKey(commonHoldTable.OptionCode + "-" + commonHoldTable.OptholdType.ToString()))
                    {
                        optPositionDic[commonHoldTable.OptionCode + "-" + commonHoldTable.OptholdType.ToString()] = commonHoldTable;
                    }
                    else
                    {
                        optPositionDic.Add(commonHoldTable.OptionCode + "-" + commonHoldTable.OptholdType.ToString(), commonHoldTable);
                    }
                }
            }

            // 查询ETF真实持仓
            CommonOptionHoldTableFilter sectionHoldTableFilter = CommonFields.currentSecTradeLoginOperator() == null ? null : TradeUtility.getStockInstance().GetStockTradeHoldList("StrategiesPut");
            IList<CommonHoldTable> sectionHoldTableList = CommonFields.currentSecTradeLoginOperator() == null ? null : sectionHoldTableFilter.HoldTables;
            Dictionary<string, CommonHoldTable> secPositionDic = new Dictionary<string, CommonHoldTable>();
            if (sectionHoldTableList != null && sectionHoldTableList.Count > 0)
            {
                foreach (CommonHoldTable commonHoldTable in sectionHoldTableList)
                {
                    // Stock holdings are keyed by code alone; a repeated code keeps the last table
                    // seen.
                    if (secPositionDic.ContainsKey(commonHoldTable.OptionCode))
                    {
                        secPositionDic[commonHoldTable.OptionCode] = commonHoldTable;
                    }
                    else
                    {
                        secPositionDic.Add(commonHoldTable.OptionCode, commonHoldTable);
                    }
                }
            }

            // Option rows add to orderETFTotalAmount and stock rows to orderStockTotalAmount; both
            // are written to OneKeyTotalNumInfo once every row is built.
            double orderETFTotalAmount = 0;
            double orderStockTotalAmount = 0;
            ObservableCollection<OneKeyStrategyModel> oneKeyETFDataColletcion = new ObservableCollection<OneKeyStrategyModel>();
            //填充数据
            var marketInfos = CommonDataInterfaceCenter.TradeUtility.getInstance().GetMarketData();
            var secMarketInfos = CommonDataInterfaceCenter.TradeUtility.getInstance().GetMarketSecData();
            foreach (OpenInterestModel openInterestModel in strategicModel.OpenInterests)
            {
                // Total and blank rows are display-only and produce no order row.
                if (openInterestModel.IsTotalRow == true || openInterestModel.IsBlankRow == true)
                {
                    continue;
                }
                // Stock rows get the contract code as both OptionCode and CategoryCode;
                // UpdateSecTickData, refreashMarketInfo and OneKey_Click rely on that equality to
                // tell stock rows from option rows.
                if (openInterestModel.CollapsedTextBlock == true)
                {//ETF真实持仓填充
                    OneKeyStrategyModel oneKeyStrategyModel = new OneKeyStrategyModel();
                    oneKeyStrategyModel.CategoryName = openInterestModel.FuturesContractName;
                    oneKeyStrategyModel.CategoryCode = openInterestModel.FuturesContractCode;
                    oneKeyStrategyModel.OptionMonth = openInterestModel.OptionMonth;
                    // The order direction is the reverse of the source row's: source "1" gives 2
                    // and any other number gives 1; a non-numeric DirectionType makes int.Parse
                    // throw.
                    if (int.Parse(openInterestModel.DirectionType) == 1)
                    {
                        oneKeyStrategyModel.DirectionType = 2;
                    }
                    else
                    {
                        oneKeyStrategyModel.DirectionType = 1;
                    }
                    // This starting price is replaced further down by the security snapshot's
                    // last_price.
                    oneKeyStrategyModel.NowPrice = openInterestModel.NewPrice.Equals("--") ? "0" : openInterestModel.NewPrice;
                    // Stock rows use a per-hand amount of 1 and a strike price of "0".
                    oneKeyStrategyModel.AmountPerHand = "1";
                    oneKeyStrategyModel.OrderTotalAmount = openInterestModel.ChooseHoldAmount;
                    oneKeyStrategyModel.OrderAmount = openInterestModel.ChooseHoldAmount;
                    oneKeyStrategyModel.TheoryHoldAmount = openInterestModel.TheoryHoldAmount;
                    oneKeyStrategyModel.ChooseHoldAmount = openInterestModel.ChooseHoldAmount;
                    oneKeyStrategyModel.OrderAmountStrategy = openInterestModel.ChooseHoldAmount;
                    oneKeyStrategyModel.PreSquarePrice = openInterestModel.PreSquarePrice;
                    oneKeyStrategyModel.StrikePrice = "0";
                    oneKeyStrategyModel.OptionType = openInterestModel.OptionType;  //合约类型
                    oneKeyStrategyModel.OptionCode = openInterestModel.FuturesContractCode;
                    oneKeyStrategyModel.OptionName = openInterestModel.FuturesContractName;
                    // A missing or "--" quote becomes "0", so the row never holds the dash text.
                    oneKeyStrategyModel.SellOnePrice = (openInterestModel.SellOnePrice == null || openInterestModel.SellOnePrice.Equals("--") ? "0" : openInterestModel.SellOnePrice);
                    oneKeyStrategyModel.BuyOnePrice = (openInterestModel.BuyOnePrice == null || openInterestModel.BuyOnePrice.Equals("--") ? "0" : openInterestModel.BuyOnePrice);
                    // Direction 1 takes the first ask price and volume from the security snapshot,
                    // direction 2 the first bid.
                    if (oneKeyStrategyModel.DirectionType == 1)
                    {
                        oneKeyStrategyModel.CompetitorsOnePrice = secMarketInfos[oneKeyStrategyModel.OptionCode].sale_price1;
                        oneKeyStrategyModel.CompetitorsOneAmount = secMarketInfos[oneKeyStrategyModel.OptionCode].sale_amount1.ToString();
                    }
                    else
                    {
                        oneKeyStrategyModel.CompetitorsOnePrice = secMarketInfos[oneKeyStrategyModel.OptionCode].buy_price1;
                        oneKeyStrategyModel.CompetitorsOneAmount = secMarketInfos[oneKeyStrategyModel.OptionCode].buy_amount1.ToString();
                    }
                    // IntervalNum is 100 for stock rows, against 1 for option rows.
                    oneKeyStrategyModel.IntervalNum = 100;
                    oneKeyStrategyModel.NowPrice = secMarketInfos[oneKeyStrategyModel.OptionCode].last_price;
                    oneKeyStrategyModel.ModelType = openInterestModel.ModelType;
                    oneKeyStrategyModel.StockType = "股票";
                    oneKeyStrategyModel.FrozenHold = "0";
                    oneKeyStrategyModel.HoldAmount = "0";
                    // A zero price step from the strategy falls back to 0.001 for stock rows;
                    // option rows fall back to 0.0001.
                    oneKeyStrategyModel.OptPriceStep = (openInterestModel.OptPriceStep == 0 ? "0.001" : openInterestModel.OptPriceStep.ToString());

                    // With a real holding, the order amount is capped at the available quantity
                    // and the rest is shown as frozen. Example: HoldAmount 500, EnableAmount 300
                    // and a chosen amount of 400 give FrozenHold 200 and OrderTotalAmount and
                    // OrderAmount 300.
                    if (secPositionDic.ContainsKey(oneKeyStrategyModel.OptionCode))
                    {
                        var holdTable = secPositionDic[oneKeyStrategyModel.OptionCode];
                        oneKeyStrategyModel.HoldAmount = holdTable.HoldAmount.ToString();
                        oneKeyStrategyModel.FrozenHold = (holdTable.HoldAmount - holdTable.EnableAmount).ToString();
                        oneKeyStrategyModel.OrderTotalAmount = holdTable.EnableAmount < openInterestModel.ChooseHoldAmount ? holdTable.EnableAmount : openInterestModel.ChooseHoldAmount;
                        oneKeyStrategyModel.OrderAmount = holdTable.EnableAmount < openInterestModel.ChooseHoldAmount ? holdTable.EnableAmount : openInterestModel.ChooseHoldAmount;
                    }
                    // Stock rows start checked only if something is left to order after the cap,
                    // so a holding with nothing available starts unchecked.
                    oneKeyStrategyModel.IsCheck = oneKeyStrategyModel.OrderTotalAmount > 0 ? true : false;

                    oneKeyETFDataColletcion.Add(oneKeyStrategyModel);
                    orderStockTotalAmount += oneKeyStrategyModel.OrderTotalAmount;
                }
                else
                {
                    OneKeyStrategyModel oneKeyStrategyModel = new OneKeyStrategyModel();
                    oneKeyStrategyModel.CategoryName = openInterestModel.CategoryCode;
                    oneKeyStrategyModel.CategoryCode = openInterestModel.CategoryName;
                    oneKeyStrategyModel.OptionMonth = openInterestModel.OptionMonth;
                    if (int.Parse(openInterestModel.DirectionType) == 1)
                    {
                        oneKeyStrategyModel.DirectionType = 2;
                    }
                    else
                    {
                        oneKeyStrategyModel.DirectionType = 1;
                    }
                    oneKeyStrategyModel.NowPrice = openInterestModel.NewPrice.Equals("--") ? "0" : openInterestModel.NewPrice;
                    // Option rows keep the source row's own per-hand amount and strike price.
                    oneKeyStrategyModel.AmountPerHand = openInterestModel.AmountPerHand.ToString();
                    oneKeyStrategyModel.OrderTotalAmount = openInterestModel.ChooseHoldAmount;
                    oneKeyStrategyModel.OrderAmount = openInterestModel.ChooseHoldAmount;
                    oneKeyStrategyModel.TheoryHoldAmount = openInterestModel.TheoryHoldAmount;
                    oneKeyStrategyModel.ChooseHoldAmount = openInterestModel.ChooseHoldAmount;
                    oneKeyStrategyModel.OrderAmountStrategy = openInterestModel.ChooseHoldAmount;
                    oneKeyStrategyModel.PreSquarePrice = openInterestModel.PreSquarePrice;
                    oneKeyStrategyModel.StrikePrice = openInterestModel.StrikePrice;
                    oneKeyStrategyModel.OptionType = openInterestModel.OptionType;  //合约类型
                    oneKeyStrategyModel.OptionCode = openInterestModel.FuturesContractCode;
                    oneKeyStrategyModel.OptionName = openInterestModel.FuturesContractName;
                    oneKeyStrategyModel.SellOnePrice = (openInterestModel.SellOnePrice.Equals("--") ? "0" : openInterestModel.SellOnePrice);
                    oneKeyStrategyModel.BuyOnePrice = (openInterestModel.BuyOnePrice.Equals("--") ? "0" : openInterestModel.BuyOnePrice);
                    // The shown opposing price reuses the cleaned first ask or bid from the source
                    // row, while the volume comes from the option snapshot.
                    if (oneKeyStrategyModel.DirectionType == 1)
                    {
                        oneKeyStrategyModel.CompetitorsOnePrice = oneKeyStrategyModel.SellOnePrice;
                        oneKeyStrategyModel.CompetitorsOneAmount = marketInfos[oneKeyStrategyModel.OptionCode].SaleAmount1.ToString();
                    }
                    else
                    {
                        oneKeyStrategyModel.CompetitorsOnePrice = oneKeyStrategyModel.BuyOnePrice;
                        oneKeyStrategyModel.CompetitorsOneAmount = marketInfos[oneKeyStrategyModel.OptionCode].BuyAmount1.ToString();
                    }
                    oneKeyStrategyModel.IntervalNum = 1;
                    // The option snapshot's last price replaces the strategy's price, formatted to
                    // four decimals.
                    oneKeyStrategyModel.NowPrice = marketInfos[oneKeyStrategyModel.OptionCode].LastPrice.ToString("0.0000");
                    oneKeyStrategyModel.ModelType = openInterestModel.ModelType;
                    oneKeyStrategyModel.StockType = "期权";
                    // Option rows start checked when the strategy chose a positive amount, and
                    // their order amount is not capped by the holding.
                    if (oneKeyStrategyModel.ChooseHoldAmount > 0)
                    {
                        oneKeyStrategyModel.IsCheck = true;
                    }
                    else
                    {
                        oneKeyStrategyModel.IsCheck = false;
                    }
                    oneKeyStrategyModel.FrozenHold = "0";
                    oneKeyStrategyModel.HoldAmount = "0";
                    oneKeyStrategyModel.OptPriceStep = (openInterestModel.OptPriceStep == 0 ? "0.0001" : openInterestModel.OptPriceStep.ToString());
                    // The option hold type looked up is the source direction minus one: source
                    // direction "1" looks up "10001-0" and "2" looks up "10001-1". A found holding
                    // only fills the HoldAmount and FrozenHold columns.
                    string dirtype = ((int.Parse(openInterestModel.DirectionType)) - 1).ToString();
                    if (optPositionDic.ContainsKey(oneKeyStrategyModel.OptionCode + "-" + dirtype))
                    {
                        var holdTable = optPositionDic[oneKeyStrategyModel.OptionCode + "-" + dirtype];
                        oneKeyStrategyModel.HoldAmount = holdTable.HoldAmount.ToString();
                        oneKeyStrategyModel.FrozenHold = (holdTable.HoldAmount - holdTable.EnableAmount).ToString();
                    }
                    oneKeyETFDataColletcion.Add(oneKeyStrategyModel);
                    orderETFTotalAmount += oneKeyStrategyModel.OrderTotalAmount;
                }
            }

            // The name is shown in the StrategyName text block and kept in the field; strategyNo
            // is kept for OneKey_Click.
            StrategyName.Text = strategicModel.StrategicName;
            strategyName = strategicModel.StrategicName;
            strategyNo = strategicModel.StrategicNo;
            // The finished collection is handed to the view model in one assignment, after all
            // rows are built.
            strategiesPutViewModel.oneKeyETFDataColletcion = oneKeyETFDataColletcion;
            strategiesPutViewModel.OneKeyTotalNumInfo.OneKeyTotalNum = 1;
            strategyName = strategicModel.StrategicName;
            // These starting totals are split by row kind; later recalculation in
            // updateOrderETFTotalAmount and updateColletcionTotalAmount sums every checked row of
            // either kind into OrderETFTotalAmount.
            strategiesPutViewModel.OneKeyTotalNumInfo.OrderETFTotalAmount = orderETFTotalAmount;
            strategiesPutViewModel.OneKeyTotalNumInfo.OrderStockTotalAmount = orderStockTotalAmount;
        }

        /// <summary>
        /// Runs on the dispatcher, after the constructor returns. Each row's code goes into the
        /// option subscription list, and its starting opposing and last prices are stored in the
        /// view model caches under "code_direction" keys such as "10001_1", so switching the order
        /// type before any push still restores a price.
        /// </summary>
        private void updateCodeList()
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(delegate
            {
                currentCodeList.Clear();
                foreach (OneKeyStrategyModel oneKeyStratetyModel in strategiesPutViewModel.OneKeyETFDataColletcion)
                {
                    currentCodeList.Add(oneKeyStratetyModel.OptionCode);
                    //对手价格
                    if (!strategiesPutViewModel.compitPriceDic.ContainsKey(oneKeyStratetyModel.OptionCode + "_" + oneKeyStratetyModel.DirectionType))
                    {
                        strategiesPutViewModel.compitPriceDic.Add(oneKeyStratetyModel.OptionCode + "_" + oneKeyStratetyModel.DirectionType, oneKeyStratetyModel.CompetitorsOnePrice);
                    }
                    else
                    {
                        strategiesPutViewModel.compitPriceDic[oneKeyStratetyModel.OptionCode + "_" + oneKeyStratetyModel.DirectionType] = oneKeyStratetyModel.CompetitorsOnePrice;
                    }
                    //最新价格
                    if (!strategiesPutViewModel.lastPriceDic.ContainsKey(oneKeyStratetyModel.OptionCode + "_" + oneKeyStratetyModel.DirectionType))
                    {
                        strategiesPutViewModel.lastPriceDic.Add(oneKeyStratetyModel.OptionCode + "_" + oneKeyStratetyModel.DirectionType, oneKeyStratetyModel.NowPrice);
                    }
                    else
                    {
                        strategiesPutViewModel.lastPriceDic[oneKeyStratetyModel.OptionCode + "_" + oneKeyStratetyModel.DirectionType] = oneKeyStratetyModel.NowPrice;
                    }
                }
                // 订阅行情
                CommonDataInterfaceCenter.CommonOptionMarketFilter CommonOptionMarketFilter = new CommonDataInterfaceCenter.CommonOptionMarketFilter()
                {
                    Id = currentHandleId,
                    Optionlist = currentCodeList
                };
                // The option filter sends pushes for the listed codes to refreashMarketInfo; on
                // this new filter object, removing and then adding leaves the handler attached
                // once.
                CommonOptionMarketFilter.EventName -= refreashMarketInfo;
                CommonOptionMarketFilter.EventName += refreashMarketInfo;
                CommonDataInterfaceCenter.TradeUtility.getInstance().GetAllOptionMarketByFilter(CommonOptionMarketFilter);


                // The security filter carries no code list; UpdateSecTickData itself matches
                // pushes against each row's stock code.
                CommonDataInterfaceCenter.CommonSecOptionMarketFilter CommonSecOptionMarketFilter = new CommonDataInterfaceCenter.CommonSecOptionMarketFilter()
                {
                    Id = currentHandleId + "_Sec"
                };
                CommonSecOptionMarketFilter.EventName -= UpdateSecTickData;
                CommonSecOptionMarketFilter.EventName += UpdateSecTickData;
                CommonDataInterfaceCenter.TradeUtility.getInstance().GetAllSecMarket(CommonSecOptionMarketFilter);

            }), null);
        }

        /// <summary>
        /// Handles security pushes on the dispatcher. Only stock rows (OptionCode equal to
        /// CategoryCode) matching stock_code with direction 2 are updated; direction-1 stock rows
        /// keep the price and cache entries set in initData.
        /// </summary>
        private void UpdateSecTickData(CommonDataInterfaceCenter.CommonSecMarketInfo secMarketInfo)
        {
            //更新显示内容
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(delegate
            {
                if (strategiesPutViewModel.OneKeyETFDataColletcion == null)
                {
                    return;
                }
                foreach (var item in strategiesPutViewModel.OneKeyETFDataColletcion)
                {
                    if (item.OptionCode.Equals(item.CategoryCode) && item.OptionCode == secMarketInfo.stock_code && item.DirectionType == 2)
                    {
                        // In opposing-price mode the displayed price is the first bid. In
                        // last-price mode it is the last trade. In any other mode the displayed
                        // price is left unchanged.
                        if (refreashMarketInfoFlag == (int)CommonBaseTypes.CPRefreashMarketInfoFlag.FANGZHAN)
                        {
                            item.CompetitorsOnePrice = CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(secMarketInfo.buy_price1).ToString("0.0000");
                        }
                        else if (refreashMarketInfoFlag == (int)CommonBaseTypes.CPRefreashMarketInfoFlag.XINJIA)
                        {
                            item.CompetitorsOnePrice = CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(secMarketInfo.last_price).ToString("0.0000");
                        }
                        //对手价格
                        if (!strategiesPutViewModel.compitPriceDic.ContainsKey(item.OptionCode + "_" + item.DirectionType))
                        {
                            // Whatever the current mode, the opposing-price cache takes the first
                            // bid and the last-price cache the last trade, so a later mode switch
                            // can restore either one.
                            strategiesPutViewModel.compitPriceDic.Add(item.OptionCode + "_" + item.DirectionType, CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(secMarketInfo.buy_price1).ToString("0.0000"));
                        }
                        else
                        {
                            strategiesPutViewModel.compitPriceDic[item.OptionCode + "_" + item.DirectionType] = CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(secMarketInfo.buy_price1).ToString("0.0000");
                        }
                        //最新价格
                        if (!strategiesPutViewModel.lastPriceDic.ContainsKey(item.OptionCode + "_" + item.DirectionType))
                        {
                            strategiesPutViewModel.lastPriceDic.Add(item.OptionCode + "_" + item.DirectionType, CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(secMarketInfo.last_price).ToString("0.0000"));
                        }
                        else
                        {
                            strategiesPutViewModel.lastPriceDic[item.OptionCode + "_" + item.DirectionType] = CommonDataInterfaceCenter.HSWinnerUtils.StringToDouble(secMarketInfo.last_price).ToString("0.0000");
                        }
                    }
                }
            }), null);
        }

        /// <summary>
        /// Handles option pushes for option rows only (OptionCode different from CategoryCode) and
        /// changes the rows directly on the thread that delivers the push, without going through
        /// the dispatcher.
        /// </summary>
        public void refreashMarketInfo(CommonDataInterfaceCenter.CommonMarketInfo value)
        {
            if (strategiesPutViewModel.OneKeyETFDataColletcion == null)
            {
                return;
            }
            foreach (var item in strategiesPutViewModel.OneKeyETFDataColletcion)
            {
                if (!item.OptionCode.Equals(item.CategoryCode) && item.OptionCode.Equals(value.OptionCode))
                {
                    // Direction 1 shows the first ask as its opposing price and direction 2 the
                    // first bid; XINJIA mode shows the last price instead, and any other mode
                    // leaves the shown price alone.
                    if (item.DirectionType == 1)
                    {
                        if (refreashMarketInfoFlag == (int)CommonBaseTypes.CPRefreashMarketInfoFlag.FANGZHAN)
                        {
                            item.CompetitorsOnePrice = value.SalePrice1.ToString("0.0000");
                        }
                        else if (refreashMarketInfoFlag == (int)CommonBaseTypes.CPRefreashMarketInfoFlag.XINJIA)
                        {
                            item.CompetitorsOnePrice = value.LastPrice.ToString("0.0000");
                        }
                        //对手价格
                        if (!strategiesPutViewModel.compitPriceDic.ContainsKey(item.OptionCode + "_" + item.DirectionType))
                        {
                            strategiesPutViewModel.compitPriceDic.Add(item.OptionCode + "_" + item.DirectionType, value.SalePrice1.ToString("0.0000"));
                        }
                        else
                        {
                            strategiesPutViewModel.compitPriceDic[item.OptionCode + "_" + item.DirectionType] = value.SalePrice1.ToString("0.0000");
                        }
                    }
                    else
                    {
                        if (refreashMarketInfoFlag == (int)CommonBaseTypes.CPRefreashMarketInfoFlag.FANGZHAN)
                        {
                            item.CompetitorsOnePrice = value.BuyPrice1.ToString("0.0000");
                        }
                        else if (refreashMarketInfoFlag == (int)CommonBaseTypes.CPRefreashMarketInfoFlag.XINJIA)
                        {
                            item.CompetitorsOnePrice = value.LastPrice.ToString("0.0000");
                        }
                        //对手价格
                        if (!strategiesPutViewModel.compitPriceDic.ContainsKey(item.OptionCode + "_" + item.DirectionType))
                        {
                            strategiesPutViewModel.compitPriceDic.Add(item.OptionCode + "_" + item.DirectionType, value.BuyPrice1.ToString("0.0000"));
                        }
                        else
                        {
                            strategiesPutViewModel.compitPriceDic[item.OptionCode + "_" + item.DirectionType] = value.BuyPrice1.ToString("0.0000");
                        }
                    }
                    //最新价格
                    if (!strategiesPutViewModel.lastPriceDic.ContainsKey(item.OptionCode + "_" + item.DirectionType))
                    {
                        strategiesPutViewModel.lastPriceDic.Add(item.OptionCode + "_" + item.DirectionType, value.LastPrice.ToString("0.0000"));
                    }
                    else
                    {
                        strategiesPutViewModel.lastPriceDic[item.OptionCode + "_" + item.DirectionType] = value.LastPrice.ToString("0.0000");
                    }
                }
            }
        }

        /// <summary>
        /// Only messages whose src_page_id matches currentHandleId are handled; the dictionary must
        /// contain that key, or its indexer throws.
        /// </summary>
        public void MsgHandle(Dictionary<string, object> value, string srcHandleID = null)
        {
            if (value["src_page_id"].ToString() != currentHandleId)
            {
                return;
            }

            System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(delegate
            {
                if (value.ContainsKey("cmdEntrustRel")) //数据库插入后的回调
                {
                    CmdEntrustRel cmdEntrustRel = (CmdEntrustRel)value["cmdEntrustRel"];
                    // On a background task, reports the entrust code as failed (ErroNo -1) to
                    // UpdateBackStrategies for the strategy in strategy_id, which must parse as an
                    // int.
                    Task.Factory.StartNew(() =>
                    {
                        var t2Info = new Dictionary<string, CommonEntrustReturn>();
                        t2Info.Add(cmdEntrustRel.entrust_code, new CommonEntrustReturn() { ErroNo = -1 });
                        strategiesPutViewModel.UpdateBackStrategies(t2Info, int.Parse(value["strategy_id"].ToString()));
                    });
                }
            }), null);
        }

        /*一键下单，ETF模式*/
        private void OneKey_Click(object sender, RoutedEventArgs e)
        {
            // Checked rows are validated in collection order, and the first problem stops the
            // click with a message before the login check or any order is sent.
            bool haveSelect = false;
            List<string> optionMonths = new List<string>();
            foreach (OneKeyStrategyModel model in strategiesPutViewModel.OneKeyETFDataColletcion)
            {
                if (model.IsCheck)
                {
                    // The same code checked in two rows is rejected, since one contract cannot be
                    // bought and sold in one submission.
                    if (optionMonths.Contains(model.OptionCode))
                    {
                        HsMessageBox.Show(CommonFields.currentMainWindow(), model.OptionName + "(" + model.OptionCode + ")" + ",同一合约不能买卖同时操作！");
                        return;
                    }
                    optionMonths.Add(model.OptionCode);
                    haveSelect = true;
                    // Every checked row needs a positive amount, and a stock row may not exceed
                    // HoldAmount minus FrozenHold: 500 held and 200 frozen allow up to 300. Both
                    // strings must parse as integers.
                    if (model.OrderTotalAmount <= 0)
                    {
                        HsMessageBox.Show(CommonFields.currentMainWindow(), model.OptionCode + "平仓挂单可用数量不足！");
                        return;
                    }
                    if (model.OptionCode == model.CategoryCode && model.OrderTotalAmount > (Int32.Parse(model.HoldAmount) - Int32.Parse(model.FrozenHold)))
                    {
                        HsMessageBox.Show(CommonFields.currentMainWindow(), model.OptionCode + "平仓挂单可用数量不足！");
                        return;
                    }
                }
            }

            if (!haveSelect)//是否选中内容
            {
                HsMessageBox.Show(CommonFields.currentMainWindow(), "请勾选内容！");
                return;
            }
            // Without an option trading login, the login dialog opens and nothing is sent; the
            // user has to click again after logging in.
            if (CommonFields.currentTradeLoginOperator() == null)
            {
                LoginOption loginOption = new LoginOption(CommonBaseTypes.LoginOptionType.Option_Only);
                loginOption.ShowDialog();
                return;
            }
            // The strategy is updated first, then option orders are sent under the id
            // currentHandleId_strategyNo, then stock orders. The stock replies are merged into the
            // option reply map by key, and a key present in both would make Add throw.
            strategiesPutViewModel.UpdateStrategies(strategyNo);
            Dictionary<string, CommonEntrustReturn> t2Info = strategiesPutViewModel.sendT2Strategy(currentHandleId + "_" + strategyNo);
            Dictionary<string, CommonEntrustReturn> t2SecInfo = strategiesPutViewModel.sendT2SecStrategy();
            if (t2SecInfo.Count > 0)
            {
                foreach (KeyValuePair<string, CommonEntrustReturn> pair in t2SecInfo)
                {
                    t2Info.Add(pair.Key, pair.Value);
                }
            }
            if (t2Info != null && t2Info.Count > 0)
            {
                // On the first reply with a nonzero ErroNo, the whole reply map goes back to
                // UpdateBackStrategies on a background task, that reply's T2ErroInfo is shown and
                // the window stays open. The success message and Close come only when every reply
                // is 0; an empty map does neither.
                foreach (string key in t2Info.Keys)
                {
                    if (t2Info[key].ErroNo != 0)
                    {
                        Task.Factory.StartNew(() =>
                        {
                            strategiesPutViewModel.UpdateBackStrategies(t2Info, strategyNo);
                        });
                        HsMessageBox.Show(CommonFields.currentMainWindow(), "一键下单申请提交失败:" + t2Info[key].T2ErroInfo);
                        return;
                    }
                }
                HsMessage.Show(CommonFields.currentMainWindow(), "一键下单申请已提交！");
                this.Close();
            }
        }

        /// <summary>
        /// When a row is checked, the select-all box is ticked only if every row is now checked;
        /// ticking it raises AllCheckBox_Checked, which checks all rows and recomputes the total.
        /// Otherwise only the total is recomputed.
        /// </summary>
        private void OneDataCheck_Checked(object sender, RoutedEventArgs e)
        {
            bool checkAll = true;
            foreach (OneKeyStrategyModel item in strategiesPutViewModel.OneKeyETFDataColletcion)
            {
                if (!item.IsCheck)
                {
                    updateOrderETFTotalAmount();
                    return;
                }
            }
            if (checkAll)
            {
                AllCheckBox.IsChecked = true;
            }
            else
            {
                AllCheckBox.IsChecked = false;
            }
            updateOrderETFTotalAmount();
        }

        /// <summary>
        /// Clearing the select-all box raises AllCheckBox_Unchecked at once, during this handler;
        /// checkFlag 2 makes that call return, so the other rows stay checked.
        /// </summary>
        private void OneDataCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            checkFlag = 2;
            AllCheckBox.IsChecked = false;
            updateOrderETFTotalAmount();
            checkFlag = 1;
        }

        private void AllCheckBox_Checked(object sender, RoutedEventArgs e)//checkbox全选
        {
            // Returns when the event comes before the view model or its collection exists, e.g.
            // while InitializeComponent runs in the constructor.
            if (strategiesPutViewModel == null || strategiesPutViewModel.OneKeyETFDataColletcion == null)
            {
                return;
            }
            foreach (var item in strategiesPutViewModel.OneKeyETFDataColletcion)
            {
                item.IsCheck = true;
            }
            updateOrderETFTotalAmount();
        }

        private void AllCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // Returns without touching rows while OneDataCheck_Unchecked is clearing the box;
            // otherwise every row is unchecked.
            if (checkFlag == 2)
            {
                return;
            }
            foreach (var item in strategiesPutViewModel.OneKeyETFDataColletcion)
            {
                item.IsCheck = false;
            }
            updateOrderETFTotalAmount();
        }

        /// <summary>
        /// Sums OrderTotalAmount over checked rows, stock and option alike, into
        /// OrderETFTotalAmount; checked rows of 300 and 5 give 305, and unchecked rows add nothing.
        /// </summary>
        private void updateOrderETFTotalAmount()
        {
            if (strategiesPutViewModel == null || strategiesPutViewModel.OneKeyTotalNumInfo == null)
            {
                return;
            }
            double totalNum = 0;
            foreach (OneKeyStrategyModel oneKeyStrategyModel in strategiesPutViewModel.OneKeyETFDataColletcion)
            {
                if (oneKeyStrategyModel.IsCheck)
                {
                    totalNum += oneKeyStrategyModel.OrderTotalAmount;
                }
            }
            strategiesPutViewModel.OneKeyTotalNumInfo.OrderETFTotalAmount = totalNum;
        }

        /// <summary>
        /// Resets each checked row's OrderTotalAmount to OrderAmount times value and sums them;
        /// unchecked rows keep their old total and are not counted. With value 1, as
        /// OrderAmount_ValueChanged passes, OrderAmount 4 gives a total of 4.
        /// </summary>
        private void updateColletcionTotalAmount(int value)
        {
            if (strategiesPutViewModel == null || strategiesPutViewModel.OneKeyTotalNumInfo == null)
            {
                return;
            }
            double totalNum = 0;
            foreach (OneKeyStrategyModel oneKeyStrategyModel in strategiesPutViewModel.OneKeyETFDataColletcion)
            {
                if (oneKeyStrategyModel.IsCheck)
                {
                    oneKeyStrategyModel.OrderTotalAmount = oneKeyStrategyModel.OrderAmount * value;
                    totalNum += oneKeyStrategyModel.OrderTotalAmount;
                }
            }
            strategiesPutViewModel.OneKeyTotalNumInfo.OrderETFTotalAmount = totalNum;
        }

        private void StrategyOneKeyOrder_Closed(object sender, EventArgs e)
        {
            // Undoes the constructor's aggregator subscription, then calls T2Uint with
            // currentHandleId, the same id the market filters and orders were registered under.
            UcfContext.EventAggregator.Unsubscribe(this);
            CommonDataInterfaceCenter.TradeUtility.getInstance().T2Uint(currentHandleId);
        }

        private void OrderAmount_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            // The editor's new value is not read here; totals are rebuilt from each checked row's
            // OrderAmount.
            updateColletcionTotalAmount(1);
        }

        private void OneKeyOrderType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Returns when the selection changes before the view model is assigned, which happens
            // only after InitializeComponent.
            if (strategiesPutViewModel == null)
            {
                return;
            }
            // Index 0 sets FANGZHAN and restores each row's price from the opposing-price cache,
            // index 1 sets XINJIA and restores from the last-price cache, and index 2 sets
            // SHOUWEIJIA and keeps the shown prices, which pushes then leave unchanged. Rows
            // without a cache entry keep their current price, and the index picks the same
            // position in OrderTypeModels.
            if (OneKeyOrderType.SelectedIndex == 0)
            {
                strategiesPutViewModel.SelectedOrderTypeModel = strategiesPutViewModel.OrderTypeModels[0];
                strategiesPutViewModel.RefreashMarketInfo.RefreashMarketInfoOneFlag = Visibility.Visible;
                strategiesPutViewModel.RefreashMarketInfo.RefreashMarketInfoTwoFlag = Visibility.Collapsed;
                strategiesPutViewModel.RefreashMarketInfo.RefreashMarketInfoThreeFlag = Visibility.Collapsed;
                refreashMarketInfoFlag = (int)CommonBaseTypes.CPRefreashMarketInfoFlag.FANGZHAN;
                if (strategiesPutViewModel != null)
                {
                    foreach (OneKeyStrategyModel item in strategiesPutViewModel.OneKeyETFDataColletcion)
                    {
                        if (strategiesPutViewModel.compitPriceDic.ContainsKey(item.OptionCode + "_" + item.DirectionType))
                        {
                            item.CompetitorsOnePrice = strategiesPutViewModel.compitPriceDic[item.OptionCode + "_" + item.DirectionType];
                        }
                    }
                }
            }
            else if (OneKeyOrderType.SelectedIndex == 1)
            {
                strategiesPutViewModel.SelectedOrderTypeModel = strategiesPutViewModel.OrderTypeModels[1];
                strategiesPutViewModel.RefreashMarketInfo.RefreashMarketInfoOneFlag = Visibility.Collapsed;
                strategiesPutViewModel.RefreashMarketInfo.RefreashMarketInfoTwoFlag = Visibility.Collapsed;
                strategiesPutViewModel.RefreashMarketInfo.RefreashMarketInfoThreeFlag = Visibility.Visible;
                refreashMarketInfoFlag = (int)CommonBaseTypes.CPRefreashMarketInfoFlag.XINJIA;
                if (strategiesPutViewModel != null)
                {
                    foreach (OneKeyStrategyModel item in strategiesPutViewModel.OneKeyETFDataColletcion)
                    {
                        if (strategiesPutViewModel.lastPriceDic.ContainsKey(item.OptionCode + "_" + item.DirectionType))
                        {
                            item.CompetitorsOnePrice = strategiesPutViewModel.lastPriceDic[item.OptionCode + "_" + item.DirectionType];
                        }
                    }
                }
            }
            else if (OneKeyOrderType.SelectedIndex == 2)
            {
                strategiesPutViewModel.SelectedOrderTypeModel = strategiesPutViewModel.OrderTypeModels[2];
                strategiesPutViewModel.RefreashMarketInfo.RefreashMarketInfoOneFlag = Visibility.Collapsed;
                strategiesPutViewModel.RefreashMarketInfo.RefreashMarketInfoTwoFlag = Visibility.Visible;
                strategiesPutViewModel.RefreashMarketInfo.RefreashMarketInfoThreeFlag = Visibility.Collapsed;
                refreashMarketInfoFlag = (int)CommonBaseTypes.CPRefreashMarketInfoFlag.SHOUWEIJIA;
            }
        }

    }
}
