/*
 * Builds the option holdings grid: a list of contract rows, then one summary row at the end, all
 * held as display strings, and keeps it current from two feeds. InitPage or RefreshClick fetch the
 * hold list and register UpdateHoldTablesTickData for hold changes. InitDataGridT then rebuilds
 * both collections from HoldTables and subscribes to quotes for the contracts it shows. Each quote
 * reaches UpdateTickData, which recomputes the matching rows from price, size and Greeks and adds
 * the changes onto the summary row instead of summing all rows again. The static Lock keeps a
 * rebuild and a quote update from interleaving on the shared collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CommonDataInterfaceCenter;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Windows.Threading;

namespace OptionsTradingInfo
{
    public class CurrentUserHoldInfoViewModel : ViewModelBase
    {

        /// <summary>
        /// Rows bound to the main grid; after each rebuild all contract rows come first and the
        /// single summary row is the last item.
        /// </summary>
        public ObservableCollection<HoldTotalModel> dataGridHoldTotalColletcion
        {
            get { return GetValue(() => this.dataGridHoldTotalColletcion); }
            set { SetValue(() => this.dataGridHoldTotalColletcion, value); }

        }
        /// <summary>
        /// Created or cleared together with the other collection on every rebuild, but nothing here
        /// adds rows to it.
        /// </summary>
        public ObservableCollection<HoldSingleModel> dataGridHoldsingleColletcion
        {
            get { return GetValue(() => this.dataGridHoldsingleColletcion); }
            set { SetValue(() => this.dataGridHoldsingleColletcion, value); }

        }

       
        //定义变量
        public List<CommonHoldTable> HoldTables = new List<CommonHoldTable>();
        /// <summary>
        /// Passed as the caller id when fetching the hold list, and used as the Id of the quote
        /// subscription filter.
        /// </summary>
        private string currentHandleId = "CurrentUserHoldInfoViewModel"; 
        /// <summary>
        /// Set after the first InitPage so the event aggregator subscription happens once per
        /// instance, while the data reload runs on every call.
        /// </summary>
        private bool InitPageFlag;

        //权利以买方的身份表示，义务则以卖方表示 备兑仓也表示为义务方


        
        //通用初始化命令
        public ICommand LoadedCommand
        {
            get { return new RelayCommand(() => InitPage()); }
        }
        //初始化函数
        public void InitPage()
        {
            if (!InitPageFlag)
            {
                //消息模块注册
                UcfContext.EventAggregator.Subscribe(this, null); 


                InitPageFlag = true;

            }

            //先获取持仓页面的筛选条件信息 ，然后把所有持仓数据获取到
            CommonOptionHoldTableFilter filter = TradeUtility.getInstance().GetOptionTradeHoldList(currentHandleId);
            ////在持仓信息发生变化时会主动调用UpdateHoldTablesTickData函数
            filter.EventName -= new CommonHoldTableReceivedHander(UpdateHoldTablesTickData);
            // Removing before adding keeps a single UpdateHoldTablesTickData on this event if
            // InitPage runs again and gets the same filter object back.
            filter.EventName += new CommonHoldTableReceivedHander(UpdateHoldTablesTickData);

            // HoldTables now refers to the filter's list, so the replacements and removals made in
            // UpdateHoldTablesTickData act on that same list.
            this.HoldTables = filter.HoldTables;

            InitDataGridT();

        }

        //序列锁
        private static readonly object Lock = new object();

        /// <summary>
        /// Codes of the contracts shown in the grid, rebuilt by each InitDataGridT and sent as the
        /// quote subscription list.
        /// </summary>
        private List<string> currentOptionCodeList = new List<string>();
        /// <summary>
        /// Rebuilds the grid from HoldTables under Lock. With no holdings both collections end up
        /// empty and no quote subscription is made. Rows where hold and available amounts are both
        /// zero are skipped, and their codes stay out of the subscription.
        /// </summary>
        private void InitDataGridT()
        {
            //做这个锁主要是手动点击毫秒级刷新会影响dataGridT的内容
            lock (Lock)
            {

                // The first call creates the collections; later calls clear and reuse the same
                // instances.
                if (dataGridHoldTotalColletcion == null)
                {
                    dataGridHoldTotalColletcion = new ObservableCollection<HoldTotalModel>();
                }
                else
                {
                    dataGridHoldTotalColletcion.Clear();
                }

                if (dataGridHoldsingleColletcion == null)
                {
                    dataGridHoldsingleColletcion = new ObservableCollection<HoldSingleModel>();
                }
                else
                {
                    dataGridHoldsingleColletcion.Clear();
                }


                currentOptionCodeList.Clear();

                if (HoldTables.Count > 0)
                {

                    //持仓总计
                    HoldTotalModel holdTotal = new HoldTotalModel();
                    // Running totals for the summary row; each sums the raw numeric value of every
                    // shown contract, not its rounded text.
                    double holdAmountTotal = 0.0;
                    double availableTotal = 0.0;
                    double mVTotal = 0.0;
                    double eFPLTotal = 0.0;
                    double margine = 0.0;

                    double delta = 0.0;
                    double gamma = 0.0;
                    double rho = 0.0;
                    double theta = 0.0;
                    double vega = 0.0;
                    double timeValue = 0.0;

                    foreach (var item in this.HoldTables)
                    {
                        //持仓数量均为0的合约可以不现实
                        if (item.HoldAmount==0&&item.EnableAmount==0)
                        {
                            continue;
                        }


                        currentOptionCodeList.Add(item.OptionCode);


                        HoldTotalModel holdTotalModel = new HoldTotalModel();
                        holdTotalModel.ExchangeType = item.ExchangeType;
                        // Exchange codes "1" and "10" show as the Shanghai market and "2" and "20"
                        // as Shenzhen; any other code leaves MarketName unassigned.
                        if (item.ExchangeType.Equals("1") || item.ExchangeType.Equals("10"))
                        {

                            holdTotalModel.MarketName = "上海股票期权";
                        }
                        else if (item.ExchangeType.Equals("2") || item.ExchangeType.Equals("20"))
                        {
                            holdTotalModel.MarketName = "深圳股票期权";
                        }



                        holdTotalModel.OptionCode = item.OptionCode;
                        holdTotalModel.OptionName = item.OptionName;
                       

                        // Any option type other than "C" is shown as a put.
                        if (item.OptionType.ToString().Equals("C"))
                        {
                            holdTotalModel.OptionType = "认购";
                        }
                        else
                        {
                            holdTotalModel.OptionType = "认沽";
                        }

                        // OptholdType "2" is a covered position, "0" a long position shown as buy,
                        // and every other value a short position shown as sell; this buy or sell
                        // text later sets the sign used in UpdateTickData.
                        if (item.OptholdType.ToString().Equals(@"2"))
                        {
                            holdTotalModel.CoveredProperty = "备兑";
                            holdTotalModel.HoldType = "备兑仓";
                            holdTotalModel.BuyOrSale = "卖";

                        }
                        else {

                            if (item.OptholdType.ToString().Equals(@"0"))
                            {
                                holdTotalModel.HoldType = "权利仓";
                                holdTotalModel.BuyOrSale = "买";
                            }
                            else
                            {
                                holdTotalModel.HoldType = "义务仓";
                                holdTotalModel.BuyOrSale = "卖";
                            }
                            holdTotalModel.CoveredProperty = "非备兑";
                        }
                        
                        
                        // UpdateTickData reads this text back with int.Parse to get the position
                        // size.
                        holdTotalModel.HoldAmount = item.HoldAmount.ToString();
                        holdAmountTotal += item.HoldAmount;
                        
                        
                        holdTotalModel.AvailableAmount = item.EnableAmount.ToString();
                        availableTotal += item.EnableAmount;
                        // Prices and Greeks keep four decimals and money fields two; later updates
                        // parse these strings back, so each tick starts from the rounded value.
                        holdTotalModel.OpenAveragePrice = item.OptCostPrice.ToString("0.0000");
                       


                        holdTotalModel.LastPrice = item.OptLastPrice.ToString("0.0000");
                        holdTotalModel.MarketValue = item.MarketValue.ToString("0.00");
                        mVTotal += item.MarketValue;
                        holdTotalModel.EstimateFloatingProfitAndLoss = item.IncomeBalance.ToString("0.00");
                        eFPLTotal += item.IncomeBalance;
                        holdTotalModel.Margin = item.DutyUsedBail.ToString("0.00");
                        margine += item.DutyUsedBail;


                        holdTotalModel.Delta = item.Delta.ToString("0.0000");
                        delta += item.Delta;
                        holdTotalModel.Gamma = item.Gamma.ToString("0.0000");
                        gamma += item.Gamma;
                        holdTotalModel.Rho = item.Rho.ToString("0.0000");
                        rho += item.Rho;
                        holdTotalModel.Theta = item.Theta.ToString("0.0000");
                        theta += item.Theta;
                        holdTotalModel.Vega = item.Vega.ToString("0.0000");
                        vega += item.Vega;
                        holdTotalModel.TimeValue = item.TimeValue.ToString("0.0000");
                        timeValue += item.TimeValue;

                        dataGridHoldTotalColletcion.Add(holdTotalModel);
                    }



                    // The summary row is added after all contract rows and is recognised elsewhere
                    // only by this MarketName text; its OptionCode is never set.
                    holdTotal.MarketName = "汇总";
                    // holdAmountTotal is a double, so ToString gives plain text such as "7" for
                    // holdings of 3 and 4.
                    holdTotal.HoldAmount = holdAmountTotal.ToString(); 
                    holdTotal.AvailableAmount = availableTotal.ToString();
                    holdTotal.MarketValue = mVTotal.ToString("0.00");
                    holdTotal.EstimateFloatingProfitAndLoss = eFPLTotal.ToString("0.00");
                    holdTotal.Margin = margine.ToString("0.00");

                    holdTotal.Delta = delta.ToString("0.0000");
                    holdTotal.Gamma = gamma.ToString("0.0000");
                    holdTotal.Rho = rho.ToString("0.0000");
                    holdTotal.Theta = theta.ToString("0.0000");
                    holdTotal.Vega = vega.ToString("0.0000");
                    holdTotal.TimeValue = timeValue.ToString("0.0000");

                    dataGridHoldTotalColletcion.Add(holdTotal);




                    //下面进行行情相关数据的获取


                    //订阅行情


                    var filter =new  CommonOptionMarketFilter { Id = this.currentHandleId ,Optionlist= this.currentOptionCodeList };
                    // Same remove-then-add pattern, so UpdateTickData is attached once to this
                    // filter's event before the request is sent.
                    filter.EventName -= new CommonMarketInfoReceivedHander(UpdateTickData);
                    filter.EventName += new CommonMarketInfoReceivedHander(UpdateTickData);

                    TradeUtility.getInstance().GetAllOptionMarketByFilter(filter);


                }






            }
        }

        //毫秒级刷新持仓页面的数据
        private void UpdateTickData(CommonMarketInfo marketInfo)
        {

            // Applies one quote to every row with that option code, then shifts the summary row by
            // the summed changes. Example for a short row: factor -1, price 0.25, hold 3 and 10000
            // per hand give market value -7500; if the row held -6000, the difference of -1500
            // lowers the market value and floating profit and loss of both the row and the summary
            // by 1500.
            lock (Lock)
            {
                //初始化合计的汇总数据
                double mVTotal = 0.0;
                double eFPLTotal = 0.0;
                double deltaTotal = 0.0;
                double gammaTotal = 0.0;
                double rhoTotal = 0.0;
                double thetaTotal = 0.0;
                double vegaTotal = 0.0;
                double timeValueTotal = 0.0;




                //不要找索引，因为改变集合元素会改变索引，有时会报错
                foreach (var sinleTotalItem in dataGridHoldTotalColletcion)
                {

                    // Matches contract rows and skips the summary row. A contract may have more
                    // than one row (long, short or covered), so each matching row's change is
                    // added to the totals below with +=.
                    if (!sinleTotalItem.MarketName.Equals("汇总")&&sinleTotalItem.OptionCode.Equals(marketInfo.OptionCode))
                    {     

                        sinleTotalItem.LastPrice = marketInfo.LastPrice.ToString("0.0000");

                        int holdAmount = int.Parse(sinleTotalItem.HoldAmount);//由行情对应合约的总量，控制总量
                        double oldMarketValue = HSWinnerUtils.StringToDouble(sinleTotalItem.MarketValue);
                        // Rows shown as buy count as positive, and all others, short and covered
                        // alike, count as negative for market value, Greeks and time value.
                        double marketValueFactor = sinleTotalItem.BuyOrSale.Equals("买")?1:-1;


                        //下面的计算涉及到权力仓和义务仓的区别 权力仓则为1，市值为正，义务仓则相反

                        double marketValueNow = marketValueFactor * marketInfo.LastPrice * holdAmount * marketInfo.AmountPerHand;
                        // Floating profit and loss is shifted by this market value change rather
                        // than recomputed from cost.
                        double marketValueDiff = marketValueNow - oldMarketValue;

                        sinleTotalItem.MarketValue = marketValueNow.ToString("0.00");
                       // 持仓盈亏的对市值的影响
                        double newEFPL = marketValueDiff+ HSWinnerUtils.StringToDouble(sinleTotalItem.EstimateFloatingProfitAndLoss);
                        sinleTotalItem.EstimateFloatingProfitAndLoss = newEFPL.ToString("0.00");


                        // These sum the changes of all matching rows. The summary loop
                        // below adds them once to the existing totals.
                        mVTotal += marketValueDiff;
                        eFPLTotal += marketValueDiff;
                        
                        //获取delta 
                        double oldDelta = HSWinnerUtils.StringToDouble(sinleTotalItem.Delta); 
                        // Position Greeks are the quote's per-unit value times hold amount and
                        // sign, without the per-hand multiplier used for market value; for
                        // example, delta 0.6 on a short hold of 3 gives -1.8.
                        double newDelta = marketValueFactor* HSWinnerUtils.StringToDouble(marketInfo.delta) * holdAmount;
                        deltaTotal += newDelta - oldDelta;
                        sinleTotalItem.Delta = newDelta.ToString("0.0000");

                        double oldGamma = HSWinnerUtils.StringToDouble(sinleTotalItem.Gamma);
                        double newGamma = marketValueFactor * HSWinnerUtils.StringToDouble(marketInfo.gamma) * holdAmount;
                        gammaTotal += newGamma - oldGamma;
                        sinleTotalItem.Gamma = newGamma.ToString("0.0000");

                        double oldRho = HSWinnerUtils.StringToDouble(sinleTotalItem.Rho);
                        double newRho = marketValueFactor * HSWinnerUtils.StringToDouble(marketInfo.rho) * holdAmount;
                        rhoTotal += newRho - oldRho;
                        sinleTotalItem.Rho = newRho.ToString("0.0000");

                        double oldTheta = HSWinnerUtils.StringToDouble(sinleTotalItem.Theta);
                        double newTheta = marketValueFactor * HSWinnerUtils.StringToDouble(marketInfo.theta) * holdAmount;
                        thetaTotal += newTheta - oldTheta;
                        sinleTotalItem.Theta = newTheta.ToString("0.0000");

                        double oldVega = HSWinnerUtils.StringToDouble(sinleTotalItem.Vega);
                        double newVega = marketValueFactor * HSWinnerUtils.StringToDouble(marketInfo.vega) * holdAmount;
                        vegaTotal += newVega - oldVega;
                        sinleTotalItem.Vega = newVega.ToString("0.0000");
                      


                        double oldTimeValue = HSWinnerUtils.StringToDouble(sinleTotalItem.TimeValue);
                        // Time value is the option price minus its intrinsic value, which comes
                        // from the underlying's last price. Call example: underlying 3.0 and
                        // strike 2.8 give an intrinsic value of 0.2; an option price of 0.25
                        // leaves 0.05 per unit, and a long hold of 3 gives 0.15.
                        var secInfo = CommonDataInterfaceCenter.TradeUtility.getInstance().GetSingleSecMarketInfo(marketInfo.StockCode);
                        if ('C' == marketInfo.OptionType)
                        {
                            double basePrice = Math.Max(0,Convert.ToDouble(secInfo.last_price) - marketInfo.ExercisePrice);
                            double newTimevalue = marketValueFactor * (marketInfo.LastPrice - basePrice) * holdAmount;
                            timeValueTotal += newTimevalue- oldTimeValue;
                            sinleTotalItem.TimeValue = newTimevalue.ToString("0.0000");;
                        }
                        else if ('P' == marketInfo.OptionType)
                        {
                            // For a put, intrinsic value is strike minus underlying, floored at
                            // zero. An option type other than C or P leaves the row's TimeValue
                            // and its total unchanged.
                            double basePrice = Math.Max(0,marketInfo.ExercisePrice - Convert.ToDouble(secInfo.last_price));
                            double newTimevalue = marketValueFactor* (marketInfo.LastPrice - basePrice) * holdAmount;
                            timeValueTotal += newTimevalue - oldTimeValue;
                            sinleTotalItem.TimeValue = newTimevalue.ToString("0.0000"); ;
                        }
                        
                    }
                }

                // Applies the matched rows' deltas to the summary row. The loop returns at once
                // because there is exactly one summary row, which InitDataGridT always adds last.
                foreach (var totalItem in dataGridHoldTotalColletcion)
                {
                    if (totalItem.MarketName.Equals("汇总"))
                    {
                        totalItem.MarketValue = (HSWinnerUtils.StringToDouble(totalItem.MarketValue) + mVTotal).ToString("0.00");
                        totalItem.EstimateFloatingProfitAndLoss = (HSWinnerUtils.StringToDouble(totalItem.EstimateFloatingProfitAndLoss) + eFPLTotal).ToString("0.00");
                        totalItem.Delta = (HSWinnerUtils.StringToDouble(totalItem.Delta) + deltaTotal).ToString("0.0000");
                        totalItem.Gamma = (HSWinnerUtils.StringToDouble(totalItem.Gamma) + gammaTotal).ToString("0.0000");
                        totalItem.Rho = (HSWinnerUtils.StringToDouble(totalItem.Rho) + rhoTotal).ToString("0.0000");
                        totalItem.Theta = (HSWinnerUtils.StringToDouble(totalItem.Theta) + thetaTotal).ToString("0.0000");
                        totalItem.Vega = (HSWinnerUtils.StringToDouble(totalItem.Vega) + vegaTotal).ToString("0.0000");
                        totalItem.TimeValue = (HSWinnerUtils.StringToDouble(totalItem.TimeValue) + timeValueTotal).ToString("0.0000");
                        return;
                    }
                }
            }

        }



        /// <summary>
        /// 刷新函数
        /// </summary>


        public void RefreshClick()
        {
            //先把页面的筛选条件信息获取到
            CommonOptionHoldTableFilter filter = TradeUtility.getInstance().GetOptionTradeHoldList(currentHandleId);
            // Same reload as InitPage, without the one-time event aggregator subscription.
            this.HoldTables = filter.HoldTables;

            ////在持仓信息发生变化时会主动调用UpdateHoldTablesTickData函数
            filter.EventName -= new CommonHoldTableReceivedHander(UpdateHoldTablesTickData);
            filter.EventName += new CommonHoldTableReceivedHander(UpdateHoldTablesTickData);

            InitDataGridT();

        }

        //持仓信息发生改变时，触发该事件，去改变页面的情况
        //需要注意如果持仓量完全平仓了，需要把该行数据移除
        public void UpdateHoldTablesTickData(CommonHoldTable holdTable)
        {

            // Hold updates are marshalled onto the UI dispatcher, so changes to HoldTables and the
            // rebuild run on the UI thread.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                for (int i = 0; i < HoldTables.Count; i++)
                {
                    var thisHold = HoldTables[i];
                    //匹配优码和备兑属性，两个条件
                    if (thisHold.OptionCode.Equals(holdTable.OptionCode) && thisHold.OptholdType.ToString().Equals(holdTable.OptholdType.ToString()))
                    {
                        HoldTables[i] = holdTable;
                        // After the replacement, a fully closed position (both amounts zero) is
                        // removed from the list.
                        if (holdTable.HoldAmount == 0 && holdTable.EnableAmount == 0)
                        {
                            HoldTables.Remove(HoldTables[i]);
                        }

                        //list 刷新还需要来一次 方法层的调用InitDataGridT
                        InitDataGridT();
                        return;
                    }
                }
                // No match means a new position: it is appended, and if both of its amounts are
                // zero, InitDataGridT still leaves it off the grid.
                HoldTables.Add(holdTable);
                InitDataGridT();
            }));
        }
    }
}
