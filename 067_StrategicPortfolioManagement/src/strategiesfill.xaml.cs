/*
 * Turns a strategy's open-interest rows into an editable one-key order ticket and submits it. The
 * constructor builds OneKeyStrategyModel rows from the StrategicModel. Each row is either a stock
 * row or an option row, with holds and quotes taken from the trade and market caches. It then
 * registers the row codes for live option quotes. Quote pushes update the shown competitor prices
 * and two price dictionaries, which the order-type selector later reads back. Checkbox and
 * quantity handlers keep the ETF and stock totals in step with the checked rows, and the order
 * button validates, sends option and stock orders, and rolls back on a failed result.
 */
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// StrategiesFill.xaml 的交互逻辑
    /// </summary>
    public partial class StrategiesFill : HsWindow, IHandle<Dictionary<string, object>>
    {
        /// <summary>
        /// One id shared by the event-aggregator subscription, the quote filter id, the MsgHandle
        /// page filter, the option order tag and the T2Uint call on close, so all of these stay
        /// linked through this value.
        /// </summary>
        private readonly string currentHandleId = "StrategiesFill";
        /// <summary>
        /// Bound as DataContext but created only after InitializeComponent, so handlers that can
        /// fire while the XAML loads check it for null.
        /// </summary>
        public StrategiesFillViewModel strategiesFillViewModel;
        public string strategyName = "";
        /// <summary>
        /// Both keep their defaults until initData copies the strategy's name and number;
        /// strategyNo is later passed to UpdateStrategies and built into the option order tag.
        /// </summary>
        public int strategyNo = -1;

        /// <summary>
        /// Codes of every row, rebuilt by updateCodeList and handed to the market filter; a code
        /// that appears in two rows is listed twice.
        /// </summary>
        private List<string> currentCodeList = new List<string>();

        /// <summary>
        /// 1 in normal use; OneDataCheck_Unchecked sets it to 2 while it unticks the header box, so
        /// AllCheckBox_Unchecked does not untick every other row.
        /// </summary>
        private int checkFlag = 1;

        /// <summary>
        /// Order matters: the view model, OneKeyTotalNumInfo and RefreashMarketInfo must exist
        /// before initData writes to them, and updateCodeList reads the collection that initData
        /// builds. The refresh panels start with panel one visible, which matches order type index
        /// 0.
        /// </summary>
        public StrategiesFill(StrategicModel strategicModel)
        {
            InitializeComponent();
            strategiesFillViewModel = new StrategiesFillViewModel();
            this.DataContext = strategiesFillViewModel;
            // Subscribing under currentHandleId lets MsgHandle receive entrust results for this
            // window; StrategyOneKeyOrder_Closed removes the subscription.
            UcfContext.EventAggregator.Subscribe(this, currentHandleId);

            strategiesFillViewModel.OneKeyTotalNumInfo = new TotalNum();
            strategiesFillViewModel.RefreashMarketInfo = new RefreashMarketInfo();
            strategiesFillViewModel.RefreashMarketInfo.RefreashMarketInfoOneFlag = Visibility.Visible;
            strategiesFillViewModel.RefreashMarketInfo.RefreashMarketInfoTwoFlag = Visibility.Collapsed;
            strategiesFillViewModel.RefreashMarketInfo.RefreashMarketInfoThreeFlag = Visibility.Collapsed;
            initData(strategicModel);
            updateCodeList();
        }


        /// <summary>
        /// Builds one order row per real strategy row and seeds the totals; total and blank rows
        /// produce nothing. Rows with CollapsedTextBlock set become stock rows whose OptionCode and
        /// CategoryCode are both the futures contract code; the rest become option rows. Later code
        /// tells the two kinds apart by that equality. DirectionType must parse as an integer and
        /// each code must be in its market dictionary, or this throws.
        /// </summary>
        private void initData(StrategicModel strategicModel)
        {
            // Option holds are read only when an option trade login exists; otherwise no hold
            // lookup matches and every option row keeps zero hold and frozen amounts.
            List<CommonHoldTable> optionHoldTables = CommonDataInterfaceCenter.CommonFields.currentTradeLoginOperator() == null ? 
                null : CommonDataInterfaceCenter.TradeUtility.getInstance().GetOptionTradeHoldList("Strategies_fill_Click").HoldTables; //ETF
            // Keyed by code, '-', OptholdType so that positions on both sides of one contract stay
            // apart; a repeated key keeps the last table seen.
            Dictionary<string, CommonHoldTable> tradeHoldDict = new Dictionary<string, CommonHoldTable>();
            if (optionHoldTables != null && optionHoldTables.Count > 0)
            {
                foreach (var tempTable in optionHoldTables)
                {
                    if (tradeHoldDict.ContainsKey(tempTable.OptionCode+"-"+tempTable.OptholdType))
                    {
                        tradeHoldDict[tempTable.OptionCode+"-"+tempTable.OptholdType] = tempTable;
                    }
                    else
                    {
                        tradeHoldDict.Add(tempTable.OptionCode+"-"+tempTable.OptholdType, tempTable);
                    }
                }
            }

            // Stock holds come from the securities login and are keyed by code alone, since stock
            // rows carry no hold side.
            List<CommonHoldTable> stockHoldTables = CommonDataInterfaceCenter.CommonFields.currentSecTradeLoginOperator() == null ?
                null : CommonDataInterfaceCenter.TradeUtility.getStockInstance().GetStockTradeHoldList("Strategies_fill_Click").HoldTables;

            Dictionary<string, CommonHoldTable> stockTradeHoldDict = new Dictionary<string, CommonHoldTable>();

            if (stockHoldTables != null && stockHoldTables.Count > 0)
            {
                foreach (var tempTable in stockHoldTables)
                {
                    if (stockTradeHoldDict.ContainsKey(tempTable.OptionCode))
                    {
                        stockTradeHoldDict[tempTable.OptionCode] = tempTable;
                    }
                    else
                    {
                        stockTradeHoldDict.Add(tempTable.OptionCode, tempTable);
                    }
                }
            }

            // Running sums of OrderTotalAmount, one for option rows and one for stock rows,
            // written to OneKeyTotalNumInfo at the end.
            double orderTotalETFAmount = 0;
            double orderTotalStockAmount = 0;
            // Lookups below use the dictionary indexer, so a row code missing from either cache
            // raises KeyNotFoundException and stops the window from opening.
            Dictionary<string, CommonMarketInfo> optionMarketInfoDict = CommonDataInterfaceCenter.TradeUtility.getInstance().GetMarketData();
            Dictionary<string, CommonSecMarketInfo> secMarketInfoDict = CommonDataInterfaceCenter.TradeUtility.getInstance().GetMarketSecData();
            ObservableCollection<OneKeyStrategyModel> tempOneKeyETFDataColletcion = new ObservableCollection<OneKeyStrategyModel>();
            foreach (OpenInterestModel item in strategicModel.OpenInterests)
            {
                if (!item.IsTotalRow && !item.IsBlankRow)
                {
                    // Stock row: one unit per hand, strike "0", lot step 100 and a default price
                    // step of 0.001 when the source step is 0.
                    if (item.CollapsedTextBlock)
                    {
                        OneKeyStrategyModel tempItem = new OneKeyStrategyModel();
                        tempItem.CategoryName = item.FuturesContractName;
                        tempItem.CategoryCode = item.FuturesContractCode;
                        tempItem.DirectionType = int.Parse(item.DirectionType);
                        // A quote of "--" means no price and is stored as "0"; the live last price
                        // written further down replaces this value.
                        tempItem.NowPrice = item.NewPrice.Equals("--") ? "0" : item.NewPrice;
                        tempItem.AmountPerHand = "1";
                        tempItem.OrderTotalAmount = item.TheoryHoldAmount;
                        tempItem.OrderAmount = item.TheoryHoldAmount;
                        tempItem.TheoryHoldAmount = item.TheoryHoldAmount;
                        tempItem.ChooseHoldAmount = item.ChooseHoldAmount;
                        tempItem.OrderAmountStrategy = item.ChooseHoldAmount;
                        tempItem.PreSquarePrice = item.PreSquarePrice;
                        tempItem.StrikePrice = "0";
                        tempItem.OptionType = item.OptionType;
                        tempItem.OptionCode = item.FuturesContractCode;
                        tempItem.OptionName = item.FuturesContractName;
                        tempItem.SellOnePrice = item.SellOnePrice == null || item.SellOnePrice.Equals("--") ? "0" : item.SellOnePrice;
                        tempItem.BuyOnePrice = item.BuyOnePrice == null || item.BuyOnePrice.Equals("--") ? "0" : item.BuyOnePrice;

                        if (tempItem.DirectionType == 1) //持仓方向  卖出 取买一价 买入取 卖一价
                        {
                            tempItem.CompetitorsOnePrice = secMarketInfoDict[tempItem.OptionCode].sale_price1;
                            tempItem.CompetitorsOneAmount = secMarketInfoDict[tempItem.OptionCode].sale_amount1.ToString();
                        }
                        else
                        {
                            tempItem.CompetitorsOnePrice = secMarketInfoDict[tempItem.OptionCode].buy_price1;
                            tempItem.CompetitorsOneAmount = secMarketInfoDict[tempItem.OptionCode].buy_amount1.ToString();
                        }
                            // The securities cache's last price overrides the NewPrice copied
                            // earlier.
                            tempItem.NowPrice = secMarketInfoDict[tempItem.OptionCode].last_price;
                        tempItem.ModelType = item.ModelType;
                        tempItem.StockType = "股票";
                        tempItem.IsCheck = true;
                        tempItem.FrozenHold = "0";
                        tempItem.HoldAmount = "0";
                        tempItem.IntervalNum = 100;

                        //标的合约--加载最小单位变动价位 OptPriceStep
                        tempItem.OptPriceStep = item.OptPriceStep == 0 ? "0.001" : item.OptPriceStep.ToString();

                        //股票类型
                        if (stockTradeHoldDict.ContainsKey(tempItem.OptionCode))
                        {
                            // Frozen quantity is total hold minus the amount still usable; for
                            // example, hold 500 with 300 enabled gives 200 frozen.
                            CommonHoldTable tempTable = stockTradeHoldDict[tempItem.OptionCode];
                            tempItem.HoldAmount = tempTable.HoldAmount.ToString();
                            tempItem.FrozenHold = (tempTable.HoldAmount - tempTable.EnableAmount).ToString();
                        }
                        tempOneKeyETFDataColletcion.Add(tempItem);
                        orderTotalStockAmount += tempItem.OrderTotalAmount;
                    }
                    else
                    {
                        // Option row: lot step 1 and a default price step of 0.0001, with month,
                        // strike and multiplier per hand copied from the source row.
                        OneKeyStrategyModel tempItem = new OneKeyStrategyModel();
                        tempItem.CategoryName = item.CategoryName;
                        tempItem.CategoryCode = item.CategoryCode;
                        tempItem.OptionMonth = item.OptionMonth;
                        tempItem.DirectionType = int.Parse(item.DirectionType);
                        tempItem.NowPrice = item.NewPrice.Equals("--") ? "0" : item.NewPrice;
                        tempItem.AmountPerHand = item.AmountPerHand.ToString();
                        tempItem.OrderTotalAmount = item.TheoryHoldAmount;
                        tempItem.OrderAmount = item.TheoryHoldAmount;
                        tempItem.TheoryHoldAmount = item.TheoryHoldAmount;
                        tempItem.ChooseHoldAmount = item.ChooseHoldAmount;
                        tempItem.OrderAmountStrategy = item.ChooseHoldAmount;
                        tempItem.PreSquarePrice = item.PreSquarePrice;
                        tempItem.StrikePrice = item.StrikePrice;
                        tempItem.OptionType = item.OptionType;
                        tempItem.OptionCode = item.FuturesContractCode;
                        tempItem.OptionName = item.FuturesContractName;
                        tempItem.SellOnePrice = item.SellOnePrice.Equals("--") ? "0" : item.SellOnePrice;
                        tempItem.BuyOnePrice = item.BuyOnePrice.Equals("--") ? "0" : item.BuyOnePrice;
                        if (tempItem.DirectionType == 1)
                        {
                            // The competitor price comes from the row's own SellOnePrice or
                            // BuyOnePrice, while the quantity beside it comes from the option
                            // market cache.
                            tempItem.CompetitorsOnePrice = tempItem.SellOnePrice; 
                            tempItem.CompetitorsOneAmount = optionMarketInfoDict[tempItem.OptionCode].SaleAmount1.ToString();
                        }
                        else
                        {
                            tempItem.CompetitorsOnePrice = tempItem.BuyOnePrice;
                            tempItem.CompetitorsOneAmount = optionMarketInfoDict[tempItem.OptionCode].BuyAmount1.ToString();
                        }
                        // Formatted to four decimals, the same format refreashMarketInfo uses for
                        // later pushes.
                        tempItem.NowPrice = optionMarketInfoDict[tempItem.OptionCode].LastPrice.ToString("0.0000");
                        tempItem.ModelType = item.ModelType;
                        tempItem.StockType = "期权";
                        tempItem.IsCheck = true;
                        tempItem.FrozenHold = "0";
                        tempItem.HoldAmount = "0";
                        tempItem.IntervalNum = 1;

                        //期权类型--加载最小单位变动价位 OptPriceStep
                        tempItem.OptPriceStep = item.OptPriceStep == 0 ? "0.0001" : item.OptPriceStep.ToString();

                        // Hold side is DirectionType minus one. For example, DirectionType 1 looks
                        // up "CODE-0" and 2 looks up "CODE-1", matching the OptholdType part of
                        // the tradeHoldDict keys.
                        string tempDirectionType = (tempItem.DirectionType - 1).ToString();
                        if (tradeHoldDict.ContainsKey(tempItem.OptionCode + "-" + tempDirectionType))
                        {
                            CommonHoldTable tempTable =tradeHoldDict[tempItem.OptionCode + "-" + tempDirectionType];
                            tempItem.HoldAmount = tempTable.HoldAmount.ToString();
                            tempItem.FrozenHold = (tempTable.HoldAmount - tempTable.EnableAmount).ToString();
                        }
                        tempOneKeyETFDataColletcion.Add(tempItem);
                        orderTotalETFAmount += tempItem.OrderTotalAmount;
                    }
                }
            }

            // Publishes the rows and totals. The multiplier starts at 1, so each OrderTotalAmount
            // equals the theoretical hold amount until the user changes it.
            StrategyName.Text = strategicModel.StrategicName;
            strategyName = strategicModel.StrategicName;
            strategyNo = strategicModel.StrategicNo;
            strategiesFillViewModel.oneKeyETFDataColletcion = tempOneKeyETFDataColletcion;
            strategiesFillViewModel.OneKeyTotalNumInfo.OneKeyTotalNum = 1;
            strategyName = strategicModel.StrategicName;
            strategiesFillViewModel.OneKeyTotalNumInfo.OrderETFTotalAmount = orderTotalETFAmount;
            strategiesFillViewModel.OneKeyTotalNumInfo.OrderStockTotalAmount = orderTotalStockAmount;
        }
        /// <summary>
        /// Queued on the UI dispatcher, so it runs after the constructor returns. It first seeds
        /// compitPriceDic and lastPriceDic, keyed code, '_', DirectionType, with the prices
        /// initData found. Switching order type before any quote arrives therefore still has values
        /// to restore. It then registers a quote filter for every row code and routes pushes to
        /// refreashMarketInfo.
        /// </summary>
        private void updateCodeList()
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                currentCodeList.Clear();
                foreach (OneKeyStrategyModel item in strategiesFillViewModel.OneKeyETFDataColletcion)
                {
                    currentCodeList.Add(item.OptionCode);
                    if (!strategiesFillViewModel.compitPriceDic.ContainsKey(item.OptionCode + "_" + item.DirectionType))
                    {
                        strategiesFillViewModel.compitPriceDic.Add(item.OptionCode + "_" + item.DirectionType, item.CompetitorsOnePrice);
                    }
                    else
                    {
                        strategiesFillViewModel.compitPriceDic[item.OptionCode + "_" + item.DirectionType] = item.CompetitorsOnePrice;
                    }
                    if (!strategiesFillViewModel.lastPriceDic.ContainsKey(item.OptionCode + "_" + item.DirectionType))
                    {
                        strategiesFillViewModel.lastPriceDic.Add(item.OptionCode + "_" + item.DirectionType, item.NowPrice);
                    }
                    else
                    {
                        strategiesFillViewModel.lastPriceDic[item.OptionCode + "_" + item.DirectionType] = item.NowPrice;
                    }
                }
                CommonOptionMarketFilter tempFilter = new CommonOptionMarketFilter
                {
                    Id = currentHandleId,
                    Optionlist = currentCodeList
                };
                // Removing before adding keeps refreashMarketInfo attached only once to this
                // filter's event.
                tempFilter.EventName -= new CommonMarketInfoReceivedHander(refreashMarketInfo);
                tempFilter.EventName += new CommonMarketInfoReceivedHander(refreashMarketInfo);
                TradeUtility.getInstance().GetAllOptionMarketByFilter(tempFilter);

            }));
        }

        /// <summary>
        /// Applies one pushed option quote to every option row with that code; stock rows, whose
        /// OptionCode equals CategoryCode, are skipped. refreashMarketInfoFlag picks what is shown:
        /// 0 shows SalePrice1 for direction 1 or BuyPrice1 otherwise, 1 shows the last price, and 2
        /// leaves the shown price as it is. In every case compitPriceDic gets the side price and
        /// lastPriceDic the last price, so the order-type selector can switch between them later.
        /// </summary>
        public void refreashMarketInfo(CommonMarketInfo value)
        {
            // A push that arrives while the collection is null is dropped.
            if (strategiesFillViewModel.OneKeyETFDataColletcion == null)
            {
                return;
            }
            foreach (OneKeyStrategyModel item in strategiesFillViewModel.OneKeyETFDataColletcion)
            {
                if (!item.OptionCode.Equals(item.CategoryCode) && item.OptionCode.Equals(value.OptionCode))
                {
                    if (item.DirectionType == 1)
                    {
                        if (strategiesFillViewModel.refreashMarketInfoFlag == 0)
                        {
                            item.CompetitorsOnePrice = value.SalePrice1.ToString("0.0000");
                        }
                        else if (strategiesFillViewModel.refreashMarketInfoFlag == 1)
                        {
                            item.CompetitorsOnePrice = value.LastPrice.ToString("0.0000");
                        }
                        if (!strategiesFillViewModel.compitPriceDic.ContainsKey(item.OptionCode + "_" + item.DirectionType))
                        {
                            strategiesFillViewModel.compitPriceDic.Add(item.OptionCode + "_" + item.DirectionType, value.SalePrice1.ToString("0.0000"));
                        }
                        else
                        {
                            strategiesFillViewModel.compitPriceDic[item.OptionCode + "_" + item.DirectionType] = value.SalePrice1.ToString("0.0000");
                        }
                    }
                    else
                    {
                        if (strategiesFillViewModel.refreashMarketInfoFlag == 0)
                        {
                            item.CompetitorsOnePrice = value.BuyPrice1.ToString("0.0000");
                        }
                        else if (strategiesFillViewModel.refreashMarketInfoFlag == 1)
                        {
                            item.CompetitorsOnePrice = value.LastPrice.ToString("0.0000");
                        }
                        if (!strategiesFillViewModel.compitPriceDic.ContainsKey(item.OptionCode + "_" + item.DirectionType))
                        {
                            strategiesFillViewModel.compitPriceDic.Add(item.OptionCode + "_" + item.DirectionType, value.BuyPrice1.ToString("0.0000"));
                        }
                        else
                        {
                            strategiesFillViewModel.compitPriceDic[item.OptionCode + "_" + item.DirectionType] = value.BuyPrice1.ToString("0.0000");
                        }
                    }
                    if (!strategiesFillViewModel.lastPriceDic.ContainsKey(item.OptionCode + "_" + item.DirectionType))
                    {
                        strategiesFillViewModel.lastPriceDic.Add(item.OptionCode + "_" + item.DirectionType, value.LastPrice.ToString("0.0000"));
                    }
                    else
                    {
                        strategiesFillViewModel.lastPriceDic[item.OptionCode + "_" + item.DirectionType] = value.LastPrice.ToString("0.0000");
                    }
                }
            }
        }

        /// <summary>
        /// Handles only messages whose "src_page_id" is this page's id; that key must be present,
        /// or the lookup throws. A "cmdEntrustRel" entry marks one entrust as failed. A return with
        /// ErroNo -1, keyed by its entrust_code, goes to UpdateBackStrategies on a background task,
        /// the same rollback path OneKey_Click uses.
        /// </summary>
        public void MsgHandle(Dictionary<string, object> value, string srcHandleID = null)
        {
            if (value["src_page_id"].ToString() != currentHandleId)
            {
                return;
            }
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {

                if (value.ContainsKey("cmdEntrustRel"))
                {
                    CmdEntrustRel cmdEntrustRel = (CmdEntrustRel)value["cmdEntrustRel"];
                    Task taskNum = Task.Factory.StartNew(() =>
                    {
                        Dictionary<string, CommonEntrustReturn> t2Info = new Dictionary<string, CommonEntrustReturn>();
                        CommonEntrustReturn commonEntrustReturn = new CommonEntrustReturn();
                        commonEntrustReturn.ErroNo = -1;
                        t2Info.Add(cmdEntrustRel.entrust_code, commonEntrustReturn);
                        strategiesFillViewModel.UpdateBackStrategies(t2Info);
                    });


                }
            }));

        }

        /// <summary>
        /// Validates the checked rows, then submits. Each contract code may be checked only once,
        /// so the first repeated code is rejected with a message. With no row checked, the user is
        /// prompted. Without an option trade login, a login dialog opens and nothing is sent, even
        /// if the login succeeds; the button must be pressed again.
        /// </summary>
        private void OneKey_Click(object sender, RoutedEventArgs e)
        {
            bool checkOption = false;
            List<string> tempOptionCodeList = new List<string>();
            foreach (OneKeyStrategyModel item in strategiesFillViewModel.OneKeyETFDataColletcion)
            {
                if (item.IsCheck)
                { //判断是否下单同一品种买卖同时进行
                    if (tempOptionCodeList.Contains(item.OptionCode))
                    {
                        HsMessageBox.Show(CommonFields.currentMainWindow(), item.OptionName + "(" + item.OptionCode + "),同一合约不能买卖同时操作！");
                        return;
                    }
                    else {
                        tempOptionCodeList.Add(item.OptionCode);
                    }
                    checkOption = true;
                }
            }
            if (!checkOption)
            {
                HsMessageBox.Show(CommonFields.currentMainWindow(), "请勾选内容！");
                return;
            }
            if (CommonDataInterfaceCenter.CommonFields.currentTradeLoginOperator() == null)
            {
                LoginOption tempWindow = new LoginOption(2);
                tempWindow.ShowDialog();
            }
            else
            {

                // UpdateStrategies runs before any order is sent; the UpdateBackStrategies call
                // below takes the merged results when a send fails.
                strategiesFillViewModel.UpdateStrategies(strategyNo);
                // Option orders are tagged with currentHandleId, '_', strategy number, for example
                // "StrategiesFill_7". Stock order results are then merged in by key, and Add
                // throws if a stock key repeats an option key.
                Dictionary<string, CommonEntrustReturn> t2Info = strategiesFillViewModel.sendT2Strategy(currentHandleId + "_" + strategyNo);
                
                Dictionary<string, CommonEntrustReturn> t2InfoSec = strategiesFillViewModel.sendT2SecStrategy();
                if (t2InfoSec.Count > 0)
                {
                    foreach (KeyValuePair<string, CommonEntrustReturn> item in t2InfoSec)
                    {
                        t2Info.Add(item.Key, item.Value);
                    }
                }

                // The first entry with a nonzero ErroNo starts a rollback with the whole merged
                // result on a background task, shows that entry's error and stops. Success is
                // shown and the window closes only when every entry is zero. An empty result shows
                // nothing and leaves the window open.
                if (t2Info != null && t2Info.Count > 0)
                {
                    foreach (string key in t2Info.Keys)
                    {
                        if (t2Info[key].ErroNo != 0)
                        {

                            Task taskNum = Task.Factory.StartNew(() =>
                            {
                                strategiesFillViewModel.UpdateBackStrategies(t2Info);
                            });

                            HsMessageBox.Show(CommonFields.currentMainWindow(), "一键下单申请提交失败:"+ t2Info[key].T2ErroInfo);
                            return;
                        }
                        
                    }
                    HsMessage.Show(CommonFields.currentMainWindow(), "一键下单申请已提交！");
                    this.Close();
                }
            }
        }
        /// <summary>
        /// Ticks the header box only when every row is checked. That runs AllCheckBox_Checked,
        /// which checks all rows and recomputes the totals. If any row is unchecked, this only
        /// recomputes the totals over the checked rows.
        /// </summary>
        private void OneDataCheck_Checked(object sender, RoutedEventArgs e)
        {
            bool checkAll = true;
            foreach (OneKeyStrategyModel item in strategiesFillViewModel.OneKeyETFDataColletcion)
            {
                if (!item.IsCheck)
                {
                    updateColletcionTotalAmount(0);
                    return;
                }
            }
            if (checkAll)
            {
                this.AllCheckBox.IsChecked = true;
            }
            else
            {
                this.AllCheckBox.IsChecked = false;
            }
            updateColletcionTotalAmount(0);
        }

        /// <summary>
        /// Setting the header box to false runs AllCheckBox_Unchecked during the assignment.
        /// checkFlag 2 makes that handler return early, so the other rows keep their checks; the
        /// flag goes back to 1 straight after.
        /// </summary>
        private void OneDataCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            checkFlag = 2;
            this.AllCheckBox.IsChecked = false;
            updateColletcionTotalAmount(0);
            checkFlag = 1;
        }
        /// <summary>
        /// The header box can raise this while the XAML loads, before the view model exists, hence
        /// the guard.
        /// </summary>
        private void AllCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (strategiesFillViewModel == null || strategiesFillViewModel.OneKeyETFDataColletcion == null)
            {
                return;
            }
            foreach (OneKeyStrategyModel item in strategiesFillViewModel.OneKeyETFDataColletcion)
            {
                item.IsCheck = true;
            }
            updateColletcionTotalAmount(0);
        }
        /// <summary>
        /// Unticks every row when the user clears the header box, but does nothing when
        /// OneDataCheck_Unchecked is clearing it (checkFlag 2).
        /// </summary>
        private void AllCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (checkFlag == 2)
            {
                return;
            }
            foreach (OneKeyStrategyModel item in strategiesFillViewModel.OneKeyETFDataColletcion)
            {
                item.IsCheck = false;
            }
            updateColletcionTotalAmount(0);
        }

        /// <summary>
        /// Reads the multiplier from the control, taking empty as 0 and dropping any fraction when
        /// casting; for example, 2.7 becomes 2.
        /// </summary>
        private void OneKeyTotal_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            int value = (int)(OneKeyTotal.Value ?? 0);
            updateColletcionTotalAmount(value);
        }
        /// <summary>
        /// Recomputes the ETF and stock totals over checked rows only. A positive value rescales
        /// each checked row; for example, OrderAmount 3 with value 5 gives OrderTotalAmount 15. A
        /// value of 0 keeps each row's current total, which is how the checkbox handlers recompute
        /// without rescaling. Unchecked rows keep their stored total but are left out of the sums.
        /// </summary>
        private void updateColletcionTotalAmount(int value)
        {
            // Covers events raised before the constructor has created the view model and its
            // totals object.
            if (strategiesFillViewModel == null || strategiesFillViewModel.OneKeyTotalNumInfo == null)
            {
                return;
            }
            double totalAmountETF = 0;
            double totalAmountStock = 0;
            foreach (OneKeyStrategyModel item in strategiesFillViewModel.OneKeyETFDataColletcion)
            {
                if (item.IsCheck)
                {
                    if (value > 0)
                    {
                        item.OrderTotalAmount = item.OrderAmount * value;
                    }
                    // A row counts as stock when OptionCode equals CategoryCode, as set for stock
                    // rows in initData; every other row counts toward the ETF option total.
                    if (item.OptionCode == item.CategoryCode)
                    {
                        totalAmountStock += item.OrderTotalAmount;
                    }
                    else
                    {
                        totalAmountETF += item.OrderTotalAmount;
                    }

                }
            }
            strategiesFillViewModel.OneKeyTotalNumInfo.OrderETFTotalAmount = totalAmountETF;
            strategiesFillViewModel.OneKeyTotalNumInfo.OrderStockTotalAmount = totalAmountStock;
        }

        /// <summary>
        /// Undoes the constructor's subscription and calls T2Uint with the same id used for the
        /// quote filter and the option order tag.
        /// </summary>
        private void StrategyOneKeyOrder_Closed(object sender, EventArgs e)
        {
            UcfContext.EventAggregator.Unsubscribe(this);
            TradeUtility.getInstance().T2Uint(currentHandleId);
        }

        /// <summary>
        /// A row's OrderAmount edit is scaled by the shared OneKeyTotal multiplier, not by anything
        /// on the edited row, so the row total becomes new OrderAmount times multiplier. With the
        /// multiplier empty or 0, the row total is not recalculated, though the sums are.
        /// </summary>
        private void OrderAmount_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            int value = (int)(OneKeyTotal.Value ?? 0);
            updateColletcionTotalAmount(value);
        }

        /// <summary>
        /// Maps the order-type index to SelectedOrderTypeModel, the visible price panel and
        /// refreashMarketInfoFlag. Index 0 restores side prices from compitPriceDic, and index 1
        /// shows last prices from lastPriceDic. Index 2 shows panel two and leaves the prices as
        /// they are, since refreashMarketInfo stops writing them under flag 2. It returns early if
        /// fired before the view model exists.
        /// </summary>
        private void OneKeyOrderType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (strategiesFillViewModel == null)
            {
                return;
            }
            if (OneKeyOrderType.SelectedIndex == 0)
            {
                strategiesFillViewModel.SelectedOrderTypeModel = strategiesFillViewModel.OrderTypeModels[0];
                strategiesFillViewModel.RefreashMarketInfo.RefreashMarketInfoOneFlag = Visibility.Visible;
                strategiesFillViewModel.RefreashMarketInfo.RefreashMarketInfoTwoFlag = Visibility.Collapsed;
                strategiesFillViewModel.RefreashMarketInfo.RefreashMarketInfoThreeFlag = Visibility.Collapsed;
                strategiesFillViewModel.refreashMarketInfoFlag = 0;
                if (strategiesFillViewModel!=null)
                {
                    foreach (OneKeyStrategyModel item in strategiesFillViewModel.OneKeyETFDataColletcion)
                    {
                        if(  strategiesFillViewModel.compitPriceDic.ContainsKey(item.OptionCode + "_" + item.DirectionType))
                        {
                            item.CompetitorsOnePrice= strategiesFillViewModel.compitPriceDic[item.OptionCode + "_" + item.DirectionType];
                        }
                    }
                }
            }
            else if (OneKeyOrderType.SelectedIndex == 1)
            {
                strategiesFillViewModel.SelectedOrderTypeModel = strategiesFillViewModel.OrderTypeModels[1];
                strategiesFillViewModel.RefreashMarketInfo.RefreashMarketInfoOneFlag = Visibility.Collapsed;
                strategiesFillViewModel.RefreashMarketInfo.RefreashMarketInfoTwoFlag = Visibility.Collapsed;
                strategiesFillViewModel.RefreashMarketInfo.RefreashMarketInfoThreeFlag = Visibility.Visible;
                strategiesFillViewModel.refreashMarketInfoFlag = 1;
                if (strategiesFillViewModel != null)
                {
                    foreach (OneKeyStrategyModel item in strategiesFillViewModel.OneKeyETFDataColletcion)
                    {
                        if (strategiesFillViewModel.lastPriceDic.ContainsKey(item.OptionCode + "_" + item.DirectionType))
                        {
                            item.CompetitorsOnePrice = strategiesFillViewModel.lastPriceDic[item.OptionCode + "_" + item.DirectionType];
                        }
                    }
                }
            }
            else if (OneKeyOrderType.SelectedIndex == 2)
            {
                strategiesFillViewModel.SelectedOrderTypeModel = strategiesFillViewModel.OrderTypeModels[2];
                strategiesFillViewModel.RefreashMarketInfo.RefreashMarketInfoOneFlag = Visibility.Collapsed;
                strategiesFillViewModel.RefreashMarketInfo.RefreashMarketInfoTwoFlag = Visibility.Visible;
                strategiesFillViewModel.RefreashMarketInfo.RefreashMarketInfoThreeFlag = Visibility.Collapsed;
                strategiesFillViewModel.refreashMarketInfoFlag = 2;
            }
        }

       
    }
}
