/*
 * A view model for a delta-hedge window. It checks whether the selected hedge contract's delta is
 * usable and sizes an order that moves the strategy's total delta toward its hedge goal. It then
 * adds the planned quantity to the strategy's record or hedge-record tables and sends stock or
 * option entrusts. SaleOrBuyToRepairCurrentDelta is the entry point: it calls JudgeLimitResult,
 * then startDealStock or startDealOption, which hand off to closeStockOrder, closeOrder or
 * closePartOpenPartOrder. Order steps report through addLog, which keeps a local list, fills a
 * per-operator shared dictionary and publishes each entry. LoadedCommand must run first, because
 * the pricing code reads the order-type selection that Init creates.
 */
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;


namespace StrategicPortfolioManagement
{
    /// <summary>
    /// Bindable properties go through ViewModelBase GetValue and SetValue. The public fields
    /// csWindow, deltaHedgeMiniId and deltaHedgeCsId are never assigned in this class, so the
    /// owning code must set them before a hedge runs: csWindow.Stop is called on a failed delta
    /// check, and the two ids route published events.
    /// </summary>
    public class DeltaHedgeViewModel : ViewModelBase
    {
        /// <summary>
        /// 对冲窗口
        /// </summary>
        public DeltaHedge csWindow;

        /// <summary>
        /// Starts at -1 and changes only through the CurrentStatu setter.
        /// </summary>
        private int currentStatu = -1;
        /// <summary>
        /// 当前状态
        /// </summary>
        public int CurrentStatu {
            get
            {
                return currentStatu;
            }
            set
            {
                // The value is stored before it is published, so a subscriber that reads
                // CurrentStatu back sees the new value.
                currentStatu = value;
                // Every assignment is broadcast to the deltaHedgeMiniId channel, including one
                // that repeats the current value, because no equality check comes first.
                UcfContext.EventAggregator.Publish(currentStatu, true, null, deltaHedgeMiniId);
            }
        }
        /// <summary>
        /// DMini Id
        /// </summary>
        public string deltaHedgeMiniId = "";
        /// <summary>
        /// addLog publishes every log entry on this channel, and sendEntrust passes it on every
        /// option order, so it must match what the window listens on.
        /// </summary>
        public string deltaHedgeCsId = "";

        /// <summary>
        /// startDealStock and startDealOption overwrite these four counters with the quantities of
        /// the orders they just sent. The counters do not accumulate, and only the branches that
        /// send an order touch them.
        /// </summary>
        public int waitBuyCallNum = 0;
        public int waitBuyPutNum = 0;
        public int waitSaleCallNum = 0;
        public int waitSalePutNum = 0;




        /// <summary>
        /// SetTimer sets only the handler and the five-second interval. The timer fires only after
        /// something calls Start, and UpdateAllowHedge stops it after one tick.
        /// </summary>
        System.Windows.Threading.DispatcherTimer dispatcherTimer = new System.Windows.Threading.DispatcherTimer();

        /// <summary>
        /// Holds only this instance's entries. The same LogModel objects are also added to the
        /// per-operator list in CommonFields.deltaHedgeLogListDic.
        /// </summary>
        private List<LogModel> logModels = new List<LogModel>();

        /// <summary>
        /// Both values are read from configuration and parsed once, when the view model is
        /// constructed. Changing the configuration later has no effect on an existing instance.
        /// </summary>
        public double _FloatTop = HSWinnerUtils.StringToDouble(CommonFields.ReadConfig("dFloatTop"));
        public double _FloatFloor = HSWinnerUtils.StringToDouble(CommonFields.ReadConfig("dFloatFloor"));

        /// <summary>
        /// 是否允许点击对冲按钮
        /// </summary>
        public bool allowHedge = true;

        /// <summary>
        /// InitOrderTypeModels fills this list. The pricing branches compare the selected item's
        /// OrderTypeName with the counterparty-price label.
        /// </summary>
        public ObservableCollection<OrderTypeModel> OrderTypeModels {
            get { return GetValue(() => OrderTypeModels); }
            set { SetValue(() => OrderTypeModels, value); }
        }
        /// <summary>
        /// 下单加减价格跳
        /// </summary>
        public int StockPriceTick
        {
            // The number of 0.0001 steps that closeStockOrder adds to a stock buy price or
            // subtracts from a sell price. Init sets it to 2. For example, an ask of 10.000 gives
            // 10.0002, but the entrust price is then rounded to three decimals, which gives
            // 10.000.
            get { return GetValue(() => StockPriceTick); }
            set { SetValue(() => StockPriceTick, value); }
        }
        /// <summary>
        /// Must be non-null before any order code runs, because every pricing branch reads its
        /// OrderTypeName. Only the label "对手价" (counterparty price) selects best bid or ask; any
        /// other name prices from the last trade.
        /// </summary>
        public OrderTypeModel SelectedOrderTypeModel
        {
            get { return GetValue(() => SelectedOrderTypeModel); }
            set { SetValue(() => SelectedOrderTypeModel, value); }
        }


        /// <summary>
        /// The getter builds a new RelayCommand on each access. Each time the command runs it calls
        /// Init again.
        /// </summary>
        public System.Windows.Input.ICommand LoadedCommand
        {
            get
            {
                return new RelayCommand(
                    () =>
                    {
                        // Init runs on every execution, so a second load rebuilds the order types,
                        // resets the tick to 2 and attaches one more Tick handler.
                        Init();
                    });
            }
        }
        /// <summary>
        /// 当前策略模型
        /// </summary>
        public StrategicModel CurrentStrategicModel
        {
            // StrategicNo is the key for every strategy and record lookup in the order methods.
            // OpenInterests is scanned for the strategy's held quantity of the hedge contract.
            get { return GetValue(() => CurrentStrategicModel); }
            set { SetValue(() => CurrentStrategicModel, value); }
        }

        /// <summary>
        /// GreekDataModel
        /// </summary>
        public GreekDataModel CurrentGreekDataModel
        {
            // DeltaTotal is the strategy's total delta, held as a string. CurrentPageModel
            // supplies the hedge contract's code, delta, tolerance boundaries, HedgeGoal and
            // Tolerability, and IsEnableTrace is passed to option entrusts.
            get { return GetValue(() => CurrentGreekDataModel); }
            set { SetValue(() => CurrentGreekDataModel, value); }
        }

        /// <summary>
        /// 初始化委托类型
        /// </summary>
        private void InitOrderTypeModels()
        {
            // The collection is replaced rather than cleared, so calling this again cannot leave
            // duplicate entries.
            OrderTypeModels = new ObservableCollection<OrderTypeModel>();
            OrderTypeModels.Add(new OrderTypeModel() { OrderTypeName = "对手价" });
            OrderTypeModels.Add(new OrderTypeModel() { OrderTypeName = "最新价" });
            // The counterparty-price entry is selected by default, so orders price off best bid or
            // ask until the user changes it.
            SelectedOrderTypeModel = OrderTypeModels[0];
        }


        /// <summary>
        /// 页面初始化
        /// </summary>
        private void Init()
        {
            // Sets the default tick before the order types and timer are set up.
            StockPriceTick = 2;
            InitOrderTypeModels();
            SetTimer();
        }

        /// <summary>
        /// 按钮禁用5秒时间
        /// </summary>
        private void SetTimer()
        {
            // Uses +=, so each extra Init adds another handler. Each tick then runs
            // UpdateAllowHedge more than once, which only repeats the same assignment and Stop.
            dispatcherTimer.Tick += new EventHandler(UpdateAllowHedge);
            // The timer fires once five seconds after Start.
            dispatcherTimer.Interval = new TimeSpan(0, 0, 5);
        }

        /// <summary>
        /// 更新按钮禁用状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateAllowHedge(object sender, EventArgs e)
        {
            // Sets the allowHedge flag back to true so the hedge button can be clicked again.
            allowHedge = true;
            // Stopping here makes the timer a one-shot: each Start gives exactly one re-enable.
            dispatcherTimer.Stop();
        }

        /// <summary>
        /// A nested bindable name and value pair. Both string properties notify through
        /// ViewModelBase.
        /// </summary>
        public class HourMinituModel : ViewModelBase
        {
            /// <summary>
            /// 名称
            /// </summary>
            public string Name
            {
                get { return GetValue(() => Name); }
                set { SetValue(() => Name, value); }
            }

            /// <summary>
            /// 值
            /// </summary>
            public string Value
            {
                get { return GetValue(() => Value); }
                set { SetValue(() => Value, value); }
            }

            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="name"></param>
            /// <param name="value"></param>
            public HourMinituModel(string name, string value)
            {
                // The properties are assigned through their setters, so change notification fires
                // during construction.
                this.Name = name;
                this.Value = value;
            }
        }

        /// <summary>
        /// 添加日志
        /// </summary>
        /// <param name="logContent"></param>
        ///  <param name="neddStop">是否需要停止对冲</param>
        public void addLog(string logContent, bool neddStop = false)
        {
            // The timestamp has only hours, minutes and seconds, so entries from different days
            // cannot be told apart by time.
            string timeStr = DateTime.Now.ToString("HH:mm:ss");
            LogModel model = new LogModel();
            model.LogTime = timeStr;
            model.LogContent = logContent;
            // NeedStop travels with the entry to subscribers. addLog itself never stops anything.
            model.NeedStop = neddStop;
            // The local list is appended before the shared dictionary, so both hold the same
            // LogModel instance.
            logModels.Add(model);

            // If no trade login exists, entries are filed under the empty-string key, so logs
            // without an operator are grouped together.
            string currentOperatorNo = CommonFields.currentTradeLoginOperator() == null ? "" : CommonFields.currentTradeLoginOperator().OperatorNo;
            // The first entry for an operator creates that operator's list; later entries append
            // to it.
            if (CommonFields.deltaHedgeLogListDic.ContainsKey(currentOperatorNo))
            {
                CommonFields.deltaHedgeLogListDic[currentOperatorNo].Add(model);
            }
            else
            {
                List<LogModel> logModelList = new List<LogModel>();
                logModelList.Add(model);
                CommonFields.deltaHedgeLogListDic.Add(currentOperatorNo, logModelList);
            }
            // The entry is published after it has been stored, so a subscriber that reads the
            // dictionary finds it there.
            UcfContext.EventAggregator.Publish(model, true, null, deltaHedgeCsId);
        }

        /// <summary>
        /// 买入，卖出对冲
        /// </summary>
        public void SaleOrBuyToRepairCurrentDelta(int overType)
        {
            // If the delta check fails, the method logs the reason, stops the hedge window and
            // returns before any order or record change.
            if (!JudgeLimitResult())
            {
                addLog("==============================所选对冲合约Delta值不符合要求，对冲即将停止=====================================");
                csWindow.Stop();
                return;
            }
            // If the contract code equals its category code, the hedge instrument is the
            // underlying stock itself. Otherwise it is treated as an option.
            if (CurrentGreekDataModel.CurrentPageModel.OptionCode == CurrentGreekDataModel.CurrentPageModel.CategoryCode)
            {
                //        	调仓对象是股票
                startDealStock(overType);
            }
            else
            {
                //        	调仓对象是期权
                startDealOption(overType);
            }
        }

        /// <summary>
        /// 对冲条件判断
        /// </summary>
        public bool JudgeLimitResult()
        {
            // Uses the absolute delta, so a put with -0.45 is tested as 0.45.
            double deltaValue = Math.Abs(HSWinnerUtils.StringToDouble(CurrentGreekDataModel.CurrentPageModel.Delta)); //当前合约Delta值

            // A delta below 0.01 is rejected; for example, 0.005 returns false.
            if (deltaValue < 0.01)
            {
                return false;
            }


            // Both boundaries are taken as absolute values, so their sign stored on the page model
            // does not matter.
            double forwardTolerateBoundary = Math.Abs(CurrentGreekDataModel.CurrentPageModel.ForwardTolerateBoundary); // 正向容忍边界
            double reverseTolerateBoundary = Math.Abs(CurrentGreekDataModel.CurrentPageModel.ReverseTolerateBoundary); // 反向容忍边界

            // If either boundary is zero, the check fails even when the delta is large.
            if (forwardTolerateBoundary == 0 || reverseTolerateBoundary == 0)
            {
                return false;
            }

            // The delta must not exceed either boundary. For example, delta 0.45 with forward 0.5
            // and reverse 0.4 fails because 0.45 > 0.4, while 0.35 passes both.
            if (deltaValue > forwardTolerateBoundary || deltaValue > reverseTolerateBoundary)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 股票修仓
        /// </summary>
        /// <param name="overType"></param>
        private void startDealStock(int overType)
        {
            // If several holdings match the code with a positive amount, the last one in
            // OpenInterests wins; amounts are not summed.
            int strategyBuyOpenNum = 0;

            foreach (OpenInterestModel openInterestModel in CurrentStrategicModel.OpenInterests)
            {
                if (!string.IsNullOrEmpty(openInterestModel.FuturesContractCode) && openInterestModel.FuturesContractCode.Equals(CurrentGreekDataModel.CurrentPageModel.OptionCode))
                {
                    if (openInterestModel.ChooseHoldAmount > 0)
                    {
                        strategyBuyOpenNum = openInterestModel.ChooseHoldAmount;
                    }

                }
            }

            // Gives the stock code, name, best prices and last price that closeStockOrder uses.
            CommonSecMarketInfo commonSecMarketInfo = TradeUtility.getInstance().GetSingleSecMarketInfo(CurrentGreekDataModel.CurrentPageModel.OptionCode);

            Dictionary<string, CommonEntrustReturn> returnInfo = null;

            int totalOrderNum = 0;
            // Converts the gap between total delta and hedge goal into shares at 10000 shares per
            // unit of delta, rounded up. For example, DeltaTotal 0.0357 with HedgeGoal 0 gives
            // 357.
            int resultDoubleValue = (int)Math.Ceiling(Math.Abs(HSWinnerUtils.StringToDouble(CurrentGreekDataModel.DeltaTotal) - CurrentGreekDataModel.CurrentPageModel.HedgeGoal) * 10000);
            // Any gap of 100 shares or less becomes a single 100-share order, so even a tiny gap
            // trades one lot.
            if (resultDoubleValue <= 100)
            {
                totalOrderNum = 100;
            }
            else
            {
                // Brackets the share count between whole hundreds. For 357, hundredBelow is 300
                // and hundredAbove is 400.
                int hundredBelow = (resultDoubleValue / 100) * 100;
                int hundredAbove = (resultDoubleValue / 100 + 1) * 100;
                double diff1 = Math.Abs(Math.Abs(HSWinnerUtils.StringToDouble(CurrentGreekDataModel.DeltaTotal) - CurrentGreekDataModel.CurrentPageModel.HedgeGoal) - 0.0001 * hundredBelow);
                double diff2 = Math.Abs(Math.Abs(HSWinnerUtils.StringToDouble(CurrentGreekDataModel.DeltaTotal) - CurrentGreekDataModel.CurrentPageModel.HedgeGoal) - 0.0001 * hundredAbove);
                // Picks the nearer hundred. For 0.0357, diff1 = |0.0357 - 0.03| = 0.0057 and diff2
                // = |0.0357 - 0.04| = 0.0043, so 400 is chosen. If the two distances compare
                // equal, neither branch assigns and totalOrderNum stays 0.
                if (diff1 < diff2)
                {
                    totalOrderNum = hundredBelow;
                }
                if (diff2 < diff1)
                {
                    totalOrderNum = hundredAbove;
                }
            }

            // overType 1 sells the stock (saleType 2). Any other value buys it (saleType 1).
            if (overType == 1)
            {
                // Compares the account's sellable amount with the order size. If it is too small,
                // the method logs and returns without touching records or sending anything.
                int totalStockCount = TradeUtility.getStockInstance().GetStockTradeHoldSingle(commonSecMarketInfo.stock_code).EnableAmount;
                if (totalStockCount < totalOrderNum)
                {
                    // The account-shortfall message ends the hedge step with a log entry only; it
                    // is not flagged with NeedStop.
                    addLog("账户中" + commonSecMarketInfo.stock_name + commonSecMarketInfo.stock_code + "可卖数量为" + totalStockCount + "，预计需卖出" + totalOrderNum + "，不足以卖出对冲，请选择其他合约！");
                    return;
                }


                //调仓对象是股票需要卖平
                if (strategyBuyOpenNum >= totalOrderNum)
                {
                    // If the strategy holds at least the needed shares, exactly totalOrderNum is
                    // sold and recorded in waitSalePutNum.
                    returnInfo = closeStockOrder(2, commonSecMarketInfo, totalOrderNum);
                    this.waitSalePutNum = totalOrderNum;
                }
                else
                {
                    // If the strategy holds none of the stock, the method logs and returns before
                    // any order is sent.
                    if (strategyBuyOpenNum == 0)
                    {
                        addLog("此策略包含" + commonSecMarketInfo.stock_name + commonSecMarketInfo.stock_code + "数量为0，无法卖出对冲，请选择其他合约！");
                        return;
                    }
                    addLog("此策略包含" + commonSecMarketInfo.stock_name + commonSecMarketInfo.stock_code + "数量为" + strategyBuyOpenNum + "，将全部卖出！");
                    // If the strategy holds fewer shares than needed, all of them are sold, so the
                    // hedge is only partly done in this pass.
                    returnInfo = closeStockOrder(2, commonSecMarketInfo, strategyBuyOpenNum);
                    this.waitSalePutNum = strategyBuyOpenNum;
                }
            }
            else
            {
                // The buy path has no holdings or cash check here; the full rounded quantity is
                // sent.
                returnInfo = closeStockOrder(1, commonSecMarketInfo, totalOrderNum);
                this.waitBuyCallNum = totalOrderNum;
            }


            // Stops at the first entry with a non-zero ErroNo and logs it; the remaining entries
            // are not inspected.
            if (returnInfo != null && returnInfo.Count > 0)
            {
                foreach (string str in returnInfo.Keys)
                {
                    if (returnInfo[str].ErroNo != 0)
                    {
                        Task.Factory.StartNew(() =>
                        {
                        });
                        // The not-allowed-at-this-time text is checked in both error fields, so a
                        // broker that reports it in either one gets the non-trading-time message.
                        if (returnInfo[str].T2ErroInfo.Contains("当前时间不允许委托") || returnInfo[str].ErroInfo.Contains("当前时间不允许委托"))
                        {
                            addLog("当前非交易时间，下单申请提交失败！");
                            return;
                        }
                        addLog("一键下单申请提交失败:" + returnInfo[str].ErroInfo);
                        return;
                    }
                }
            }


        }

        /// <summary>
        /// 股票平仓或开仓
        /// </summary>
        /// <param name="saleType">1买入,2卖出</param>
        /// <param name="commonSecMarketInfo"></param>
        /// <param name="totalOrderNum"></param>
        /// <returns></returns>
        private Dictionary<string, CommonEntrustReturn> closeStockOrder(int saleType, CommonSecMarketInfo commonSecMarketInfo, int totalOrderNum)
        {
            // Entrust tokens are the strategy id, the current time to the second and orderMark.
            // Two orders for the same strategy within one second can therefore get the same token.
            string maxCodeTime = DateTime.Now.ToString("yyMMddHHmmss");
            // Existing records reuse the token ending in 1000. A new buy record increments it
            // first, so its token ends in 1001.
            int orderMark = 1000;
            string entrustToken = "";


            // The strategy row supplies the id, name, price type and quantity copied into new
            // records. Its strategy_id also forms the lookup keys.
            Strategy strategy = ClientStrategyCRUD.SelectStrategyByStrategyId(CurrentStrategicModel.StrategicNo);

            // Buys go to the StrategyRecord table and sells go to the StrategyRecordHedge table.
            if (saleType == 1)
            {
                //买入
                List<StrategyRecord> strategyRecordsList = ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(CurrentStrategicModel.StrategicNo);

                // Records are indexed by id-code-direction. Dictionary.Add throws if two records
                // share the same key.
                Dictionary<string, StrategyRecord> strategyRecordsDic = new Dictionary<string, StrategyRecord>();
                foreach (StrategyRecord strategyRecord in strategyRecordsList)
                {
                    strategyRecordsDic.Add(strategyRecord.strategy_id + "-" + strategyRecord.option_code + "-" + strategyRecord.entrust_bs, strategyRecord);
                }
                // The lookup key uses the stock code and saleType 1, so only an existing buy
                // record for this stock is updated.
                if (strategyRecordsDic.ContainsKey(strategy.strategy_id + "-" + commonSecMarketInfo.stock_code + "-" + saleType))
                {
                    StrategyRecord strategyRecord = strategyRecordsDic[strategy.strategy_id + "-" + commonSecMarketInfo.stock_code + "-" + saleType];
                    // The planned quantity is added before the order is sent. The stored amount
                    // grows even if the entrust is later rejected or unfilled.
                    strategyRecord.theory_hold_amount += totalOrderNum;
                    strategyRecord.entrust_token = strategy.strategy_id + maxCodeTime + orderMark;
                    // The updated record, with its new token, is saved before the entrust goes
                    // out, so the token on the order always matches the stored record.
                    ClientStrategyCRUD.updateStrategyRecordByRecordId(strategyRecord);
                    entrustToken = strategyRecord.entrust_token;
                }
                else
                {
                    // Incremented only for a newly created buy record, giving a token suffix of
                    // 1001.
                    orderMark++;
                    StrategyRecord strategyRecord = new StrategyRecord()
                    {
                        strategy_id = strategy.strategy_id,
                        strategy_name = strategy.strategy_name,
                        entrust_price_type = strategy.entrust_price_type,
                        entrust_bs = saleType,
                        option_code = commonSecMarketInfo.stock_code,
                        option_month = "",
                        option_name = commonSecMarketInfo.stock_name,
                        order_quantity = strategy.order_quantity,
                        theory_hold_amount = totalOrderNum,
                        choose_hold_amount = 0,
                        opt_cost_price = 0,
                        category_code = commonSecMarketInfo.stock_code,
                        category_name = commonSecMarketInfo.stock_name,
                        entrust_token = strategy.strategy_id + maxCodeTime + orderMark
                    };
                    entrustToken = strategyRecord.entrust_token;
                    // is_deleted is set after the initializer, just before the save, so the new
                    // record is stored as not deleted.
                    strategyRecord.is_deleted = 0;
                    ClientStrategyCRUD.saveStrategyRecord(strategyRecord);
                    // The first stock buy on a strategy binds it to the current securities login.
                    // If that login is absent, the strategy is left unbound.
                    if (string.IsNullOrEmpty(strategy.stock_client_id) && CommonFields.currentSecTradeLoginOperator() != null)
                    {
                        // The stock login's OperatorNo becomes the strategy's stock client id, and
                        // the change is saved immediately.
                        strategy.stock_client_id = CommonFields.currentSecTradeLoginOperator().OperatorNo;
                        ClientStrategyCRUD.updateStrategyStockClientIdByStrategyId(strategy);
                    }
                }
            }
            else
            {
                //卖出
                List<StrategyRecordHedge> strategyRecordsHedgeList = ClientStrategyCRUD.SelectStrategyRecordsHedgeByStrategyId(CurrentStrategicModel.StrategicNo);
                // The sell side keeps its own table, keyed the same way, so buy and sell
                // quantities for one stock are tracked separately.
                Dictionary<string, StrategyRecordHedge> strategyRecordsHedgeDic = new Dictionary<string, StrategyRecordHedge>();
                foreach (StrategyRecordHedge strategyRecord in strategyRecordsHedgeList)
                {
                    strategyRecordsHedgeDic.Add(strategyRecord.strategy_id + "-" + strategyRecord.option_code + "-" + strategyRecord.entrust_bs, strategyRecord);
                }
                if (strategyRecordsHedgeDic.ContainsKey(strategy.strategy_id + "-" + commonSecMarketInfo.stock_code + "-" + saleType))
                {
                    StrategyRecordHedge strategyRecord = strategyRecordsHedgeDic[strategy.strategy_id + "-" + commonSecMarketInfo.stock_code + "-" + saleType];
                    // As with buys, the quantity is added before sending, whatever the outcome.
                    strategyRecord.theory_hold_amount += totalOrderNum;
                    strategyRecord.entrust_token = strategy.strategy_id + maxCodeTime + orderMark;
                    ClientStrategyCRUD.updateStrategyRecordHedgeByRecordId(strategyRecord);
                    entrustToken = strategyRecord.entrust_token;
                }
                else
                {
                    // entrust_bs is fixed at 2 here, which equals saleType because only sells
                    // reach this branch. orderMark is not incremented, so the token ends in 1000.
                    StrategyRecordHedge strategyRecordHedge = new StrategyRecordHedge()
                    {
                        strategy_id = strategy.strategy_id,
                        strategy_name = strategy.strategy_name,
                        entrust_price_type = strategy.entrust_price_type,
                        entrust_bs = 2,
                        option_code = commonSecMarketInfo.stock_code,
                        option_month = "",
                        option_name = commonSecMarketInfo.stock_name,
                        order_quantity = strategy.order_quantity,
                        theory_hold_amount = totalOrderNum,
                        choose_hold_amount = 0,
                        opt_cost_price = 0,
                        category_code = commonSecMarketInfo.stock_code,
                        category_name = commonSecMarketInfo.stock_name,
                        entrust_token = strategy.strategy_id + maxCodeTime + orderMark,
                        is_deleted = 0
                    };
                    ClientStrategyCRUD.saveStrategyRecordHedge(strategyRecordHedge);
                    entrustToken = strategyRecordHedge.entrust_token;

                }
            }

            // The price starts at zero and every branch below sets it, because the label check and
            // saleType together cover all cases.
            double dealPrice = 0;
            if (this.SelectedOrderTypeModel.OrderTypeName == "对手价")
            {
                if (saleType == 1)
                {
                    // A counterparty-price buy pays the best ask plus the tick offset. A sell
                    // takes the best bid minus the offset.
                    dealPrice = HSWinnerUtils.StringToDouble(commonSecMarketInfo.sale_price1) + 0.0001 * this.StockPriceTick;
                }
                else
                {
                    dealPrice = HSWinnerUtils.StringToDouble(commonSecMarketInfo.buy_price1) - 0.0001 * this.StockPriceTick;
                }
            }
            else
            {
                if (saleType == 1)
                {
                    // A latest-price order uses the last trade, shifted the same way, with a
                    // higher price for buys and a lower price for sells.
                    dealPrice = HSWinnerUtils.StringToDouble(commonSecMarketInfo.last_price) + 0.0001 * this.StockPriceTick;
                }
                else
                {
                    dealPrice = HSWinnerUtils.StringToDouble(commonSecMarketInfo.last_price) - 0.0001 * this.StockPriceTick;
                }
            }
            // Stock entrusts use the securities login, not the trade login that options use. An
            // empty AccountID is sent if no securities login exists.
            CommonEntrustInfo commonEntrustInfo = new CommonEntrustInfo()
            {
                AccountID = CommonFields.currentSecTradeLoginOperator() == null ? "" : CommonFields.currentSecTradeLoginOperator().OperatorNo,
                OptionCode = commonSecMarketInfo.stock_code,
                EntrustAmount = totalOrderNum,
                EntrustPrice = HSWinnerUtils.StringToDouble(dealPrice.ToString("0.000")),
                EntrustBs = saleType == 1 ? '1' : '2',
                ExchangeType = "1",
                EntrustReference = entrustToken
            };
            // The log says an order was sent before SendEntrust is actually called, so a failed
            // send still leaves this entry.
            if (saleType == 1)
            {
                addLog("买入开仓," + commonSecMarketInfo.stock_code + "  " + commonSecMarketInfo.stock_name + "  " + totalOrderNum + "手，已发委托...");
            }
            else
            {
                addLog("卖出平仓," + commonSecMarketInfo.stock_code + "  " + commonSecMarketInfo.stock_name + "  " + totalOrderNum + "手，已发委托...");
            }
            // Returns the broker's result map unchanged; startDealStock inspects it for errors.
            return TradeUtility.getStockInstance().SendEntrust(commonEntrustInfo);
        }

        /// <summary>
        /// 期权修仓
        /// </summary>
        /// <param name="overType"></param>
        private void startDealOption(int overType)
        {
            // Two separate counts: DirectionType "1" holdings go to strategyBuyOpenNum and "2"
            // holdings to strategySaleOpenNum. For each, the last matching positive amount wins.
            int strategyBuyOpenNum = 0;
            int strategySaleOpenNum = 0;
            foreach (OpenInterestModel openInterestModel in CurrentStrategicModel.OpenInterests)
            {
                if (!string.IsNullOrEmpty(openInterestModel.FuturesContractCode) && openInterestModel.FuturesContractCode.Equals(CurrentGreekDataModel.CurrentPageModel.OptionCode))
                {
                    if (openInterestModel.ChooseHoldAmount > 0 && openInterestModel.DirectionType.Equals("1"))
                    {
                        strategyBuyOpenNum = openInterestModel.ChooseHoldAmount;
                    }
                    if (openInterestModel.ChooseHoldAmount > 0 && openInterestModel.DirectionType.Equals("2"))
                    {
                        strategySaleOpenNum = openInterestModel.ChooseHoldAmount;
                    }
                }
            }

            // Option static data gives the type, code, names, expiry and exchange. Market data
            // gives the delta and prices.
            CommonOptionInfo commonOptionInfo = TradeUtility.getInstance().GetSingleOptionInfo(CurrentGreekDataModel.CurrentPageModel.OptionCode);
            CommonMarketInfo commonMarketInfo = TradeUtility.getInstance().GetSingleMarketInfo(CurrentGreekDataModel.CurrentPageModel.OptionCode);

            Dictionary<string, CommonEntrustReturn> returnInfo = null;

            // Option type "C" takes the call branch; any other type is handled as a put.
            if ("C".Equals(commonOptionInfo.option_type))
            {
                int totalOrderNum = 0;
                // Number of contracts is the delta gap divided by the contract delta, rounded up.
                // For example, gap 0.95 with delta 0.3 gives 3.17, rounded to 4. No contract
                // multiplier is applied.
                int deltaTotalValue = (int)Math.Ceiling(Math.Abs(HSWinnerUtils.StringToDouble(CurrentGreekDataModel.DeltaTotal) - CurrentGreekDataModel.CurrentPageModel.HedgeGoal) / HSWinnerUtils.StringToDouble(commonMarketInfo.delta));
                // A gap of one contract or less always trades exactly one contract.
                if (deltaTotalValue <= 1)
                {
                    totalOrderNum = 1;
                }
                else
                {
                    int deltaTotalValueMinusOne = deltaTotalValue - 1;
                    int deltaTotalValuePlusOne = deltaTotalValue + 1;
                    double diff1 = Math.Abs(Math.Abs(HSWinnerUtils.StringToDouble(CurrentGreekDataModel.DeltaTotal) - CurrentGreekDataModel.CurrentPageModel.HedgeGoal) - HSWinnerUtils.StringToDouble(commonMarketInfo.delta) * deltaTotalValue);
                    double diff2 = Math.Abs(Math.Abs(HSWinnerUtils.StringToDouble(CurrentGreekDataModel.DeltaTotal) - CurrentGreekDataModel.CurrentPageModel.HedgeGoal) - HSWinnerUtils.StringToDouble(commonMarketInfo.delta) * deltaTotalValueMinusOne);
                    double diff3 = Math.Abs(Math.Abs(HSWinnerUtils.StringToDouble(CurrentGreekDataModel.DeltaTotal) - CurrentGreekDataModel.CurrentPageModel.HedgeGoal) - HSWinnerUtils.StringToDouble(commonMarketInfo.delta) * deltaTotalValuePlusOne);
                    // Chooses the nearest of n-1, n and n+1. For n = 4 with delta 0.3 and gap
                    // 0.95, the differences are 0.25, 0.05 and 0.55, so 3 contracts. If the
                    // smallest difference is tied, no branch assigns and totalOrderNum stays 0.
                    if (diff1 < diff2 && diff1 < diff3)
                    {
                        totalOrderNum = deltaTotalValue;
                    }
                    if (diff2 < diff1 && diff2 < diff3)
                    {
                        totalOrderNum = deltaTotalValueMinusOne;
                    }
                    if (diff3 < diff1 && diff3 < diff2)
                    {
                        totalOrderNum = deltaTotalValuePlusOne;
                    }
                }
                // For a call, overType 1 sells (type 2). Buy-open holdings are closed first, and
                // only any excess is opened as new short contracts.
                if (overType == 1)
                {
                    if (strategyBuyOpenNum >= totalOrderNum)
                    {
                        // Only this single-call path sets returnInfo, so the error check at the
                        // end of the method covers it alone.
                        returnInfo = closeOrder(2, commonOptionInfo, commonMarketInfo, totalOrderNum);
                        this.waitSalePutNum = totalOrderNum;
                    }
                    else
                    {
                        // For example, if 5 contracts are needed and 2 are held, 2 are closed and
                        // 3 are opened. If nothing is held, the close part is skipped and all 5
                        // are opened.
                        int remainNum = totalOrderNum - strategyBuyOpenNum;
                        closePartOpenPartOrder(2, commonOptionInfo, commonMarketInfo, strategyBuyOpenNum, remainNum);
                        this.waitSalePutNum = strategyBuyOpenNum;
                        this.waitSaleCallNum = remainNum;
                    }
                }
                else
                {
                    // Any other overType buys (type 1) for a call, closing sell-open holdings
                    // first.
                    if (strategySaleOpenNum >= totalOrderNum)
                    {
                        returnInfo = closeOrder(1, commonOptionInfo, commonMarketInfo, totalOrderNum);
                        this.waitBuyPutNum = totalOrderNum;
                    }
                    else
                    {
                        int remainNum = totalOrderNum - strategySaleOpenNum;
                        closePartOpenPartOrder(1, commonOptionInfo, commonMarketInfo, strategySaleOpenNum, remainNum);
                        // The close quantity goes to waitBuyPutNum and the opened remainder to
                        // waitBuyCallNum.
                        this.waitBuyPutNum = strategySaleOpenNum;
                        this.waitBuyCallNum = remainNum;
                    }
                }
            }
            else
            {
                int totalOrderNum = 0;
                // A put's delta is negative, so the divisor is negated to keep it positive. For
                // example, delta -0.4 with gap 1.0 gives 2.5, rounded up to 3.
                int deltaTotalValue = (int)Math.Ceiling(Math.Abs(HSWinnerUtils.StringToDouble(CurrentGreekDataModel.DeltaTotal) - CurrentGreekDataModel.CurrentPageModel.HedgeGoal) / (-HSWinnerUtils.StringToDouble(commonMarketInfo.delta)));
                if (deltaTotalValue <= 1)
                {
                    totalOrderNum = 1;
                }
                else
                {
                    int deltaTotalValueMinusOne = deltaTotalValue - 1;
                    int deltaTotalValuePlusOne = deltaTotalValue + 1;
                    // Adding the negative delta times n equals subtracting |delta| times n. With
                    // delta -0.4 and gap 1.0, n = 2, 3 and 4 give differences of 0.2, 0.2 and 0.6.
                    // The tie between 2 and 3 leaves totalOrderNum at 0.
                    double diff1 = Math.Abs(Math.Abs(HSWinnerUtils.StringToDouble(CurrentGreekDataModel.DeltaTotal) - CurrentGreekDataModel.CurrentPageModel.HedgeGoal) + HSWinnerUtils.StringToDouble(commonMarketInfo.delta) * deltaTotalValue);
                    double diff2 = Math.Abs(Math.Abs(HSWinnerUtils.StringToDouble(CurrentGreekDataModel.DeltaTotal) - CurrentGreekDataModel.CurrentPageModel.HedgeGoal) + HSWinnerUtils.StringToDouble(commonMarketInfo.delta) * deltaTotalValueMinusOne);
                    double diff3 = Math.Abs(Math.Abs(HSWinnerUtils.StringToDouble(CurrentGreekDataModel.DeltaTotal) - CurrentGreekDataModel.CurrentPageModel.HedgeGoal) + HSWinnerUtils.StringToDouble(commonMarketInfo.delta) * deltaTotalValuePlusOne);
                    if (diff1 < diff2 && diff1 < diff3)
                    {
                        totalOrderNum = deltaTotalValue;
                    }
                    if (diff2 < diff1 && diff2 < diff3)
                    {
                        totalOrderNum = deltaTotalValueMinusOne;
                    }
                    if (diff3 < diff1 && diff3 < diff2)
                    {
                        totalOrderNum = deltaTotalValuePlusOne;
                    }
                }
                // For a put the directions are swapped: overType 1 buys (type 1), closing
                // sell-open holdings first.
                if (overType == 1)
                {
                    if (strategySaleOpenNum >= totalOrderNum)
                    {
                        returnInfo = closeOrder(1, commonOptionInfo, commonMarketInfo, totalOrderNum);
                        this.waitBuyPutNum = totalOrderNum;
                    }
                    else
                    {
                        int remainNum = totalOrderNum - strategySaleOpenNum;
                        closePartOpenPartOrder(1, commonOptionInfo, commonMarketInfo, strategySaleOpenNum, remainNum);
                        this.waitBuyPutNum = strategySaleOpenNum;
                        this.waitBuyCallNum = remainNum;
                    }
                }
                else
                {
                    // Any other overType sells (type 2) for a put, closing buy-open holdings
                    // first.
                    if (strategyBuyOpenNum >= totalOrderNum)
                    {
                        returnInfo = closeOrder(2, commonOptionInfo, commonMarketInfo, totalOrderNum);
                        this.waitSalePutNum = totalOrderNum;
                    }
                    else
                    {
                        int remainNum = totalOrderNum - strategyBuyOpenNum;
                        closePartOpenPartOrder(2, commonOptionInfo, commonMarketInfo, strategyBuyOpenNum, remainNum);
                        this.waitSalePutNum = strategyBuyOpenNum;
                        this.waitSaleCallNum = remainNum;
                    }
                }
            }

            // returnInfo is still null after closePartOpenPartOrder, which checks its own results,
            // so only closeOrder results are examined here.
            if (returnInfo != null && returnInfo.Count > 0)
            {
                foreach (string str in returnInfo.Keys)
                {
                    if (returnInfo[str].ErroNo != 0)
                    {
                        addLog("一键下单申请提交失败:" + returnInfo[str].ErroInfo);
                        return;
                    }
                }
            }
        }


        /// <summary>
        /// 期权平仓
        /// </summary>
        /// <param name="type">1买入,2卖出</param>
        /// <param name="commonOptionInfo"></param>
        /// <param name="commonMarketInfo"></param>
        /// <param name="totalOrderNum"></param>
        /// <returns></returns>
        private Dictionary<string, CommonEntrustReturn> closeOrder(int type, CommonOptionInfo commonOptionInfo, CommonMarketInfo commonMarketInfo, int totalOrderNum)
        {
            // Tokens are built as in closeStockOrder. Here orderMark is never incremented, so
            // every token ends in 1000.
            DateTime currentTime = DateTime.Now;
            string maxCodeTime = currentTime.ToString("yyMMddHHmmss");
            int orderMark = 1000;
            string entrustToken = "";

            Strategy strategy = ClientStrategyCRUD.SelectStrategyByStrategyId(CurrentStrategicModel.StrategicNo);
            // Both closing buys and closing sells are recorded in the hedge-record table, keyed by
            // id-code-direction.
            List<StrategyRecordHedge> strategyRecordsHedgeList = ClientStrategyCRUD.SelectStrategyRecordsHedgeByStrategyId(CurrentStrategicModel.StrategicNo);
            Dictionary<string, StrategyRecordHedge> strategyRecordsHedgeDic = new Dictionary<string, StrategyRecordHedge>();
            foreach (StrategyRecordHedge strategyRecord in strategyRecordsHedgeList)
            {
                strategyRecordsHedgeDic.Add(strategyRecord.strategy_id + "-" + strategyRecord.option_code + "-" + strategyRecord.entrust_bs, strategyRecord);
            }
            // The key uses the option code and the order direction, so closing buys and closing
            // sells of one contract are kept in separate records.
            if (strategyRecordsHedgeDic.ContainsKey(strategy.strategy_id + "-" + commonOptionInfo.option_code + "-" + type))
            {
                StrategyRecordHedge strategyRecord = strategyRecordsHedgeDic[strategy.strategy_id + "-" + commonOptionInfo.option_code + "-" + type];
                // The planned quantity is added before sending, as in the stock path.
                strategyRecord.theory_hold_amount += totalOrderNum;
                strategyRecord.entrust_token = strategy.strategy_id + maxCodeTime + orderMark;
                ClientStrategyCRUD.updateStrategyRecordHedgeByRecordId(strategyRecord);
                entrustToken = strategyRecord.entrust_token;
            }
            else
            {
                // A new hedge record stores the option's end date as option_month and its
                // underlying stock as the category.
                StrategyRecordHedge strategyRecordHedge = new StrategyRecordHedge()
                {
                    strategy_id = strategy.strategy_id,
                    strategy_name = strategy.strategy_name,
                    entrust_price_type = strategy.entrust_price_type,
                    entrust_bs = type,
                    option_code = commonOptionInfo.option_code,
                    option_month = commonOptionInfo.end_date,
                    option_name = commonOptionInfo.option_name,
                    order_quantity = strategy.order_quantity,
                    theory_hold_amount = totalOrderNum,
                    choose_hold_amount = 0,
                    opt_cost_price = 0,
                    category_code = commonOptionInfo.stock_code,
                    category_name = commonOptionInfo.stock_name,
                    entrust_token = strategy.strategy_id + maxCodeTime + orderMark,
                    is_deleted = 0
                };
                ClientStrategyCRUD.saveStrategyRecordHedge(strategyRecordHedge);
                entrustToken = strategyRecordHedge.entrust_token;
            }
            // Option orders use the exchange type from the option's own data, unlike stock orders,
            // which are fixed at "1".
            string exchangeType = commonOptionInfo.exchange_type;
            double dealPrice = 0;

            if (this.SelectedOrderTypeModel.OrderTypeName == "对手价")
            {
                if (type == 1)
                {
                    // Tolerability is parsed with int.Parse, so a non-integer value throws
                    // FormatException before any order is sent. Each unit moves the price by
                    // 0.0001; for example, an ask of 0.2510 with Tolerability 3 gives 0.2513. The
                    // price is not rounded.
                    dealPrice = commonMarketInfo.SalePrice1 + 0.0001 * int.Parse(CurrentGreekDataModel.CurrentPageModel.Tolerability);
                }
                else
                {
                    dealPrice = commonMarketInfo.BuyPrice1 - 0.0001 * int.Parse(CurrentGreekDataModel.CurrentPageModel.Tolerability);
                }
            }
            else
            {
                if (type == 1)
                {
                    dealPrice = commonMarketInfo.LastPrice + 0.0001 * int.Parse(CurrentGreekDataModel.CurrentPageModel.Tolerability);
                }
                else
                {
                    dealPrice = commonMarketInfo.LastPrice - 0.0001 * int.Parse(CurrentGreekDataModel.CurrentPageModel.Tolerability);
                }
            }
            // The label is used only in the log text.
            string closeDirection = type == 1 ? "买入平仓" : "卖出平仓";
            // Orders over 50 contracts are split. For example, 130 gives ceil(2.6) = 3 chunks of
            // 50, 50 and 30; exactly 50 is sent as one order.
            if (totalOrderNum > 50)
            {

                Dictionary<string, CommonEntrustReturn> returnInfo = new Dictionary<string, CommonEntrustReturn>();
                int subOrderCount = (int)Math.Ceiling(totalOrderNum / 50.0);
                for (int i = 1; i <= subOrderCount; i++)
                {
                    int subOrderNum = 50;
                    if (i == subOrderCount)
                    {
                        subOrderNum = totalOrderNum - 50 * (subOrderCount - 1);
                    }
                    List<CommonEntrustInfo> commonEntrustInfoList = new List<CommonEntrustInfo>();
                    // Option entrusts use the trade login's OperatorNo. 'C' marks a closing order,
                    // and each chunk's token gets "_apart" plus its index so the chunks stay
                    // distinct.
                    commonEntrustInfoList.Add(new CommonEntrustInfo(CommonFields.currentTradeLoginOperator() == null ? "" : CommonFields.currentTradeLoginOperator().OperatorNo,
                        commonOptionInfo.option_code, subOrderNum, dealPrice, Convert.ToChar(type.ToString()),
                        Convert.ToChar('C'),
                        exchangeType, entrustToken + "_apart" + i, false, ' ', "0"));
                    addLog(closeDirection + ",拆单" + i + "委托," + commonOptionInfo.option_code + "  " + commonOptionInfo.option_name + "  " + subOrderNum + "手，已发委托...");
                    // Each chunk is sent right after its log entry. All chunks are sent before any
                    // result is checked, so an early rejection does not stop later chunks.
                    Dictionary<string, CommonEntrustReturn> subReturnInfo = sendEntrust(commonEntrustInfoList);
                    foreach (KeyValuePair<string, CommonEntrustReturn> kv in subReturnInfo)
                    {
                        // If two chunks return the same key, only the first result is kept.
                        if (!returnInfo.ContainsKey(kv.Key))
                        {
                            returnInfo.Add(kv.Key, kv.Value);
                        }
                    }
                }
                // Returns the merged results of all chunks; startDealOption then reports the first
                // error it finds.
                return returnInfo;
            }
            else
            {
                List<CommonEntrustInfo> commonEntrustInfoList = new List<CommonEntrustInfo>();
                commonEntrustInfoList.Add(new CommonEntrustInfo(CommonFields.currentTradeLoginOperator() == null ? "" : CommonFields.currentTradeLoginOperator().OperatorNo,
                    commonOptionInfo.option_code, totalOrderNum, dealPrice, Convert.ToChar(type.ToString()),
                    Convert.ToChar('C'),
                    exchangeType, entrustToken, false, ' ', "0"));
                addLog(closeDirection + "," + commonOptionInfo.option_code + "  " + commonOptionInfo.option_name + "  " + totalOrderNum + "手，已发委托...");
                // The single-order path returns the broker's map directly.
                return sendEntrust(commonEntrustInfoList);
            }

        }

        /// <summary>
        /// Option orders pass the trace flag and deltaHedgeCsId along with the list of entrusts.
        /// The second argument is always null.
        /// </summary>
        private Dictionary<string, CommonEntrustReturn> sendEntrust(List<CommonEntrustInfo> entrustInfos)
        {
            return TradeUtility.getInstance().sendEntrust(entrustInfos, null, CurrentGreekDataModel.IsEnableTrace, deltaHedgeCsId);
        }

        /// <summary>
        /// 期权平仓与开仓
        /// 平仓数量小于策略对应的套保量，平仓平完，开仓满足预期
        /// </summary>
        /// <param name="type">1买入,2卖出</param>
        /// <param name="commonOptionInfo"></param>
        /// <param name="commonMarketInfo"></param>
        /// <param name="strategyBuyOpenNum">平仓数量</param>
        /// <param name="openRemainNum">开仓数量</param>
        private void closePartOpenPartOrder(int type, CommonOptionInfo commonOptionInfo, CommonMarketInfo commonMarketInfo, int strategyBuyOpenNum, int openRemainNum)
        {
            // Close and open tokens share one timestamp. The close token always ends in 1000, and
            // the open token ends in 1001 only when a new open record is created.
            DateTime currentTime = DateTime.Now;
            string maxCodeTime = currentTime.ToString("yyMMddHHmmss");
            int orderMark = 1000;
            string closeEntrustToken = "";
            string openEntrustToken = "";

            // The strategy is loaded once and used for both the close and open records.
            Strategy strategy = ClientStrategyCRUD.SelectStrategyByStrategyId(CurrentStrategicModel.StrategicNo);

            string exchangeType = commonOptionInfo.exchange_type;

            // The close part runs only when something is held. A zero count skips straight to the
            // open part.
            if (strategyBuyOpenNum > 0)
            {
                List<StrategyRecordHedge> strategyRecordsHedgeList = ClientStrategyCRUD.SelectStrategyRecordsHedgeByStrategyId(CurrentStrategicModel.StrategicNo);
                Dictionary<string, StrategyRecordHedge> strategyRecordsHedgeDic = new Dictionary<string, StrategyRecordHedge>();
                foreach (StrategyRecordHedge strategyRecord in strategyRecordsHedgeList)
                {
                    strategyRecordsHedgeDic.Add(strategyRecord.strategy_id + "-" + strategyRecord.option_code + "-" + strategyRecord.entrust_bs, strategyRecord);
                }
                // Closing quantities go into the hedge-record table under the order direction, the
                // same way closeOrder records them.
                if (strategyRecordsHedgeDic.ContainsKey(strategy.strategy_id + "-" + commonOptionInfo.option_code + "-" + type))
                {
                    StrategyRecordHedge strategyRecord = strategyRecordsHedgeDic[strategy.strategy_id + "-" + commonOptionInfo.option_code + "-" + type];
                    strategyRecord.theory_hold_amount += strategyBuyOpenNum;
                    strategyRecord.entrust_token = strategy.strategy_id + maxCodeTime + orderMark;
                    ClientStrategyCRUD.updateStrategyRecordHedgeByRecordId(strategyRecord);
                    closeEntrustToken = strategyRecord.entrust_token;
                }
                else
                {
                    StrategyRecordHedge strategyRecordHedge = new StrategyRecordHedge()
                    {
                        strategy_id = strategy.strategy_id,
                        strategy_name = strategy.strategy_name,
                        entrust_price_type = strategy.entrust_price_type,
                        entrust_bs = type,
                        option_code = commonOptionInfo.option_code,
                        option_month = commonOptionInfo.end_date,
                        option_name = commonOptionInfo.option_name,
                        order_quantity = strategy.order_quantity,
                        theory_hold_amount = strategyBuyOpenNum,
                        choose_hold_amount = 0,
                        opt_cost_price = 0,
                        category_code = commonOptionInfo.stock_code,
                        category_name = commonOptionInfo.stock_name,
                        entrust_token = strategy.strategy_id + maxCodeTime + orderMark,
                        is_deleted = 0
                    };
                    ClientStrategyCRUD.saveStrategyRecordHedge(strategyRecordHedge);
                    closeEntrustToken = strategyRecordHedge.entrust_token;
                }

                // The close price uses the same rules as closeOrder, so Tolerability must parse as
                // an integer.
                double dealPrice = 0;

                if (this.SelectedOrderTypeModel.OrderTypeName == "对手价")
                {
                    if (type == 1)
                    {
                        dealPrice = commonMarketInfo.SalePrice1 + 0.0001 * int.Parse(CurrentGreekDataModel.CurrentPageModel.Tolerability);
                    }
                    else
                    {
                        dealPrice = commonMarketInfo.BuyPrice1 - 0.0001 * int.Parse(CurrentGreekDataModel.CurrentPageModel.Tolerability);
                    }
                }
                else
                {
                    if (type == 1)
                    {
                        dealPrice = commonMarketInfo.LastPrice + 0.0001 * int.Parse(CurrentGreekDataModel.CurrentPageModel.Tolerability);
                    }
                    else
                    {
                        dealPrice = commonMarketInfo.LastPrice - 0.0001 * int.Parse(CurrentGreekDataModel.CurrentPageModel.Tolerability);
                    }
                }
                Dictionary<string, CommonEntrustReturn> returnInfo = new Dictionary<string, CommonEntrustReturn>();
                // Chunks of 50 are handled as in closeOrder. For example, 75 contracts are closed
                // as 50 and 25, with tokens ending "_apart1" and "_apart2".
                if (strategyBuyOpenNum > 50)
                {

                    int subOrderCount = (int)Math.Ceiling(strategyBuyOpenNum / 50.0);
                    for (int i = 1; i <= subOrderCount; i++)
                    {
                        int subOrderNum = 50;
                        if (i == subOrderCount)
                        {
                            subOrderNum = strategyBuyOpenNum - 50 * (subOrderCount - 1);
                        }
                        List<CommonEntrustInfo> commonEntrustInfoList = new List<CommonEntrustInfo>();
                        commonEntrustInfoList.Add(new CommonEntrustInfo(CommonFields.currentTradeLoginOperator() == null ? "" : CommonFields.currentTradeLoginOperator().OperatorNo,
                            commonOptionInfo.option_code, subOrderNum, dealPrice, Convert.ToChar(type.ToString()),
                            Convert.ToChar('C'),
                            exchangeType, closeEntrustToken + "_apart" + i, false, ' ', "0"));
                        // Each chunk's log entry is written before that chunk is sent.
                        if (type == 1)
                        {
                            addLog("买入平仓,拆单" + i + "委托," + commonOptionInfo.option_code + "  " + commonOptionInfo.option_name + "  " + subOrderNum + "手，已发委托...");
                        }
                        else
                        {
                            addLog("卖出平仓,拆单" + i + "委托," + commonOptionInfo.option_code + "  " + commonOptionInfo.option_name + "  " + subOrderNum + "手，已发委托...");
                        }
                        Dictionary<string, CommonEntrustReturn> subReturnInfo = sendEntrust(commonEntrustInfoList);
                        foreach (KeyValuePair<string, CommonEntrustReturn> kv in subReturnInfo)
                        {
                            if (!returnInfo.ContainsKey(kv.Key))
                            {
                                returnInfo.Add(kv.Key, kv.Value);
                            }
                        }
                    }
                }
                else
                {
                    List<CommonEntrustInfo> commonEntrustInfoList = new List<CommonEntrustInfo>();
                    commonEntrustInfoList.Add(new CommonEntrustInfo(CommonFields.currentTradeLoginOperator() == null ? "" : CommonFields.currentTradeLoginOperator().OperatorNo,
                        commonOptionInfo.option_code, strategyBuyOpenNum, dealPrice, Convert.ToChar(type.ToString()),
                        Convert.ToChar('C'),
                        exchangeType, closeEntrustToken, false, ' ', "0"));
                    // Unlike the chunked branch, the single close order is sent before its log
                    // entry is written.
                    returnInfo = sendEntrust(commonEntrustInfoList);
                    if (type == 1)
                    {
                        addLog("买入平仓," + commonOptionInfo.option_code + "  " + commonOptionInfo.option_name + "  " + strategyBuyOpenNum + "手，已发委托...");
                    }
                    else
                    {
                        addLog("卖出平仓," + commonOptionInfo.option_code + "  " + commonOptionInfo.option_name + "  " + strategyBuyOpenNum + "手，已发委托...");
                    }
                }
                // If any close result has an error, the method logs it and returns, so the open
                // part is never sent. Its record is not created or updated either.
                if (returnInfo != null && returnInfo.Count > 0)
                {
                    foreach (string str in returnInfo.Keys)
                    {
                        if (returnInfo[str].ErroNo != 0)
                        {
                            addLog("一键下单申请提交失败:" + returnInfo[str].ErroInfo);
                            return;
                        }
                    }
                }

            }

            // Opening quantities go into the StrategyRecord table, separate from the closing
            // records above.
            if (openRemainNum > 0)
            {
                List<StrategyRecord> strategyRecordsList = ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(CurrentStrategicModel.StrategicNo);
                Dictionary<string, StrategyRecord> strategyRecordsDic = new Dictionary<string, StrategyRecord>();
                foreach (StrategyRecord strategyRecord in strategyRecordsList)
                {
                    strategyRecordsDic.Add(strategyRecord.strategy_id + "-" + strategyRecord.option_code + "-" + strategyRecord.entrust_bs, strategyRecord);
                }
                // The key uses the same direction as the close, so an existing open record in that
                // direction is increased by openRemainNum.
                if (strategyRecordsDic.ContainsKey(strategy.strategy_id + "-" + commonOptionInfo.option_code + "-" + type))
                {
                    StrategyRecord strategyRecord = strategyRecordsDic[strategy.strategy_id + "-" + commonOptionInfo.option_code + "-" + type];
                    strategyRecord.theory_hold_amount += openRemainNum;
                    strategyRecord.entrust_token = strategy.strategy_id + maxCodeTime + orderMark;
                    ClientStrategyCRUD.updateStrategyRecordByRecordId(strategyRecord);
                    openEntrustToken = strategyRecord.entrust_token;
                }
                else
                {
                    // A new open record gets orderMark 1001, so its token differs from a close
                    // token built in the same second.
                    orderMark++;
                    StrategyRecord strategyRecord = new StrategyRecord()
                    {
                        strategy_id = strategy.strategy_id,
                        strategy_name = strategy.strategy_name,
                        entrust_price_type = strategy.entrust_price_type,
                        entrust_bs = type,
                        option_code = commonOptionInfo.option_code,
                        option_month = commonOptionInfo.end_date,
                        option_name = commonOptionInfo.option_name,
                        order_quantity = strategy.order_quantity,
                        theory_hold_amount = openRemainNum,
                        choose_hold_amount = 0,
                        opt_cost_price = 0,
                        category_code = commonOptionInfo.stock_code,
                        category_name = commonOptionInfo.stock_name,
                        entrust_token = strategy.strategy_id + maxCodeTime + orderMark
                    };
                    openEntrustToken = strategyRecord.entrust_token;
                    strategyRecord.is_deleted = 0;
                    ClientStrategyCRUD.saveStrategyRecord(strategyRecord);
                }
                // The open price is computed again from the same market snapshot, so it equals the
                // close price.
                double dealPrice = 0;

                if (this.SelectedOrderTypeModel.OrderTypeName == "对手价")
                {
                    if (type == 1)
                    {
                        dealPrice = commonMarketInfo.SalePrice1 + 0.0001 * int.Parse(CurrentGreekDataModel.CurrentPageModel.Tolerability);
                    }
                    else
                    {
                        dealPrice = commonMarketInfo.BuyPrice1 - 0.0001 * int.Parse(CurrentGreekDataModel.CurrentPageModel.Tolerability);
                    }
                }
                else
                {
                    if (type == 1)
                    {
                        dealPrice = commonMarketInfo.LastPrice + 0.0001 * int.Parse(CurrentGreekDataModel.CurrentPageModel.Tolerability);
                    }
                    else
                    {
                        dealPrice = commonMarketInfo.LastPrice - 0.0001 * int.Parse(CurrentGreekDataModel.CurrentPageModel.Tolerability);
                    }
                }
                Dictionary<string, CommonEntrustReturn> returnInfo = new Dictionary<string, CommonEntrustReturn>();

                // The open quantity is split into chunks of 50 as well. 'O' marks these orders as
                // opening.
                if (openRemainNum > 50)
                {
                    int subOrderCount = (int)Math.Ceiling(openRemainNum / 50.0);
                    for (int i = 1; i <= subOrderCount; i++)
                    {
                        int subOrderNum = 50;
                        if (i == subOrderCount)
                        {
                            subOrderNum = openRemainNum - 50 * (subOrderCount - 1);
                        }
                        List<CommonEntrustInfo> commonEntrustInfoList = new List<CommonEntrustInfo>();
                        // Each opening chunk gets "_apart" plus its index added to
                        // openEntrustToken, following the same pattern as the close chunks.
                        commonEntrustInfoList.Add(new CommonEntrustInfo(CommonFields.currentTradeLoginOperator() == null ? "" : CommonFields.currentTradeLoginOperator().OperatorNo,
                            commonOptionInfo.option_code, subOrderNum, dealPrice, Convert.ToChar(type.ToString()),
                            Convert.ToChar('O'),
                            exchangeType, openEntrustToken + "_apart" + i, false, ' ', "0"));
                        if (type == 1)
                        {
                            addLog("买入开仓,拆单" + i + "委托," + commonOptionInfo.option_code + "  " + commonOptionInfo.option_name + "  " + subOrderNum + "手，已发委托...");
                        }
                        else
                        {
                            addLog("卖出开仓,拆单" + i + "委托," + commonOptionInfo.option_code + "  " + commonOptionInfo.option_name + "  " + subOrderNum + "手，已发委托...");
                        }
                        Dictionary<string, CommonEntrustReturn> subReturnInfo = sendEntrust(commonEntrustInfoList);
                        foreach (KeyValuePair<string, CommonEntrustReturn> kv in subReturnInfo)
                        {
                            if (!returnInfo.ContainsKey(kv.Key))
                            {
                                returnInfo.Add(kv.Key, kv.Value);
                            }
                        }
                    }
                }
                else
                {
                    List<CommonEntrustInfo> commonEntrustInfoList = new List<CommonEntrustInfo>();
                    commonEntrustInfoList.Add(new CommonEntrustInfo(CommonFields.currentTradeLoginOperator() == null ? "" : CommonFields.currentTradeLoginOperator().OperatorNo,
                        commonOptionInfo.option_code, openRemainNum, dealPrice, Convert.ToChar(type.ToString()),
                        Convert.ToChar('O'),
                        exchangeType, openEntrustToken, false, ' ', "0"));

                    // In the single-order path the open order's log entry is written before
                    // sending, unlike the single close order above.
                    if (type == 1)
                    {
                        addLog("买入开仓," + commonOptionInfo.option_code + "  " + commonOptionInfo.option_name + "  " + openRemainNum + "手，已发委托...");
                    }
                    else
                    {
                        addLog("卖出开仓," + commonOptionInfo.option_code + "  " + commonOptionInfo.option_name + "  " + openRemainNum + "手，已发委托...");
                    }

                    returnInfo = sendEntrust(commonEntrustInfoList);
                }

                // Reports only the first failed opening entrust. Close orders sent earlier in this
                // call are not reversed.
                if (returnInfo != null && returnInfo.Count > 0)
                {
                    foreach (string str in returnInfo.Keys)
                    {
                        if (returnInfo[str].ErroNo != 0)
                        {
                            addLog("一键下单申请提交失败:" + returnInfo[str].ErroInfo);
                            return;
                        }
                    }
                }
            }
        }

    }
}
