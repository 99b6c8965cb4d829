/*
 * Books one-key order quantities against a strategy's hedge records, sends the orders as entrusts,
 * and takes the quantities back off for orders that came back with an error. The loaded command
 * sets stock visibility from configuration each time and fills the price-type list only on the
 * first load. UpdateStrategies adds each qualifying row's OrderTotalAmount to the matching hedge
 * record, or creates one, and stamps the row with a new EntrustToken. sendT2Strategy and
 * sendT2SecStrategy send that token as each order's reference, so tokens are only fresh after
 * UpdateStrategies has run. UpdateBackStrategies takes a send result looked up by option code and
 * subtracts the amounts whose entry has a nonzero ErroNo.
 */
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using HSUCF.WPF.Core;
using StrategicPortfolioManagement;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace StrategicPortfolioManagement
{
    public class StrategiesPutViewModel : ViewModelBase
    {
        public TotalNum OneKeyTotalNumInfo
        {
            get { return GetValue(() => OneKeyTotalNumInfo); }
            set { SetValue(() => OneKeyTotalNumInfo, value); }
        }

        public ObservableCollection<OrderTypeModel> OrderTypeModels
        {
            get { return GetValue(() => OrderTypeModels); }
            set { SetValue(() => OrderTypeModels, value); }
        }

        public OrderTypeModel SelectedOrderTypeModel
        {
            get { return GetValue(() => SelectedOrderTypeModel); }
            set { SetValue(() => SelectedOrderTypeModel, value); }
        }

        //盘口集合
        public RefreashMarketInfo RefreashMarketInfo
        {
            get { return GetValue(() => RefreashMarketInfo); }
            set { SetValue(() => RefreashMarketInfo, value); }
        }

        /// <summary>
        /// Passed unchanged as the third argument to sendEntrust in sendT2Strategy;
        /// InitOrderTypeModels resets it to false, but only on the first load.
        /// </summary>
        public bool IsEnableTrace
        {
            get { return GetValue(() => IsEnableTrace); }
            set { SetValue(() => IsEnableTrace, value); }
        }

        /// <summary>
        /// Set again on every load from the SurportStock config value: Collapsed only when the
        /// value reads FALSE in any letter case, Visible for any other value.
        /// </summary>
        public Visibility StockVisibility
        {
            get { return GetValue(() => StockVisibility); }
            set { SetValue(() => StockVisibility, value); }
        }

        public ObservableCollection<OneKeyStrategyModel> oneKeyETFDataColletcion =
            new ObservableCollection<OneKeyStrategyModel>();
        /// <summary>
        /// The setter only assigns the backing field and does not go through SetValue like the
        /// other properties. Every method below iterates whatever instance this holds at call time.
        /// </summary>
        public ObservableCollection<OneKeyStrategyModel> OneKeyETFDataColletcion
        {
            get
            {
                return this.oneKeyETFDataColletcion;
            }
            set
            {
                this.oneKeyETFDataColletcion = value;
            }
        }

        /// <summary>
        /// Stays 1 until the first load has run InitOrderTypeModels, then becomes 2. Later Loaded
        /// events therefore keep the user's chosen price type and trace setting instead of
        /// resetting them.
        /// </summary>
        private int initPageFlag = 1;

        public ICommand LoadedCommand
        {
            get
            {
                // A new RelayCommand is built on every get, but all of them share the initPageFlag
                // field, so initialization still runs once per view model.
                return new RelayCommand(
                    () =>
                    {
                        // The config value is upper-cased before comparing, so "false", "False"
                        // and "FALSE" all hide stock. A null value would throw
                        // NullReferenceException at ToUpper.
                        if (CommonDataInterfaceCenter.CommonFields.ReadConfig("SurportStock").ToUpper() == "FALSE")
                        {
                            StockVisibility = Visibility.Collapsed;
                        }
                        else
                        {
                            StockVisibility = Visibility.Visible;
                        }
                        if (initPageFlag == 1)
                        {
                            InitOrderTypeModels();
                            initPageFlag = 2;
                        }
                    });
            }
        }

        /// <summary>
        /// Replaces OrderTypeModels with a new collection of three price types in a fixed order,
        /// and also turns tracing off.
        /// </summary>
        private void InitOrderTypeModels()
        {
            IsEnableTrace = false;

            OrderTypeModels = new ObservableCollection<OrderTypeModel>();

            OrderTypeModels.Add(new OrderTypeModel()
            {
                OrderTypeName = "对手价"
            });

            OrderTypeModels.Add(new OrderTypeModel()
            {
                OrderTypeName = "最新价"
            });

            OrderTypeModels.Add(new OrderTypeModel()
            {
                OrderTypeName = "挂单价"
            });

            // Index 0 always exists here because three items were just added, so the first price
            // type is the default selection.
            SelectedOrderTypeModel = OrderTypeModels[0];
        }
        /// <summary>
        /// 更新策略
        /// </summary>
        public void UpdateStrategies(int strategyNo)
        {
            // stg is first dereferenced inside the loop, and only for a row that passes the
            // filter. If it is null, the method throws at that point, possibly after earlier rows
            // have already been saved.
            Strategy stg = ClientStrategyCRUD.SelectStrategyByStrategyId(strategyNo);

            //未删除策略记录
            List<StrategyRecordHedge> stgRecordList = ClientStrategyCRUD.SelectStrategyRecordsHedgeByStrategyId(strategyNo);

            // Keys have the form strategy_id-option_code-entrust_bs, for example 7-10001234-1.
            // Dictionary.Add throws ArgumentException if two records share a key, which aborts the
            // method before any row is written.
            Dictionary<string, StrategyRecordHedge> dicStgRecord = new Dictionary<string, StrategyRecordHedge>();
            foreach (StrategyRecordHedge stgRecord in stgRecordList)
            {
                dicStgRecord.Add(stgRecord.strategy_id + "-" + stgRecord.option_code + "-" + stgRecord.entrust_bs, stgRecord);
            }

            // num starts at 1000 and is incremented before use, so the first qualifying row gets
            // 1001 and the next 1002. With one timestamp for the whole call, this suffix keeps
            // tokens distinct within the call. For strategy_id 7 and timestamp string T, the
            // second row's token is "7" + T + "1002".
            int num = 1000;
            string enstrustTime = System.DateTime.Now.ToString("yyMMddHHmmss");
            //更新策略
            foreach (OneKeyStrategyModel item in OneKeyETFDataColletcion)
            {
                // Rows count only when checked and OrderAmount is above zero, but the quantity
                // booked below is OrderTotalAmount, with the (int) cast dropping any fraction.
                if (item.IsCheck && item.OrderAmount > 0)
                {
                    num++;
                    // The key uses DirectionType's string form, so it finds the record only when
                    // that form matches the integer entrust_bs; for example, DirectionType
                    // printing as 1 matches entrust_bs 1.
                    if (dicStgRecord.ContainsKey(stg.strategy_id + "-" + item.OptionCode + "-" + item.DirectionType))
                    {
                        StrategyRecordHedge stgRecord =
                            dicStgRecord[stg.strategy_id + "-" + item.OptionCode + "-" + item.DirectionType];
                        // Adds to the existing theoretical holding, so 30 held plus a row of 10
                        // becomes 40. The record's token is then overwritten with this call's
                        // token.
                        stgRecord.theory_hold_amount = stgRecord.theory_hold_amount + (int)item.OrderTotalAmount;
                        stgRecord.entrust_token = stg.strategy_id + enstrustTime + num;
                        // Copying the token onto the row is what makes the send methods use it as
                        // the entrust reference.
                        item.EntrustToken = stgRecord.entrust_token;
                        ClientStrategyCRUD.updateStrategyRecordHedgeByRecordId(stgRecord);
                    }
                    else
                    {
                        StrategyRecordHedge newRecord = new StrategyRecordHedge();
                        newRecord.strategy_id = stg.strategy_id;
                        newRecord.strategy_name = stg.strategy_name;
                        newRecord.entrust_price_type = stg.entrust_price_type;
                        // int.Parse throws FormatException if DirectionType does not print as an
                        // integer.
                        newRecord.entrust_bs = int.Parse(item.DirectionType.ToString());
                        newRecord.option_code = item.OptionCode;
                        newRecord.option_month = item.OptionMonth;
                        newRecord.option_name = item.OptionName;
                        newRecord.order_quantity = stg.order_quantity; //下单系数1
                        newRecord.theory_hold_amount = (int)item.OrderTotalAmount;
                        // A new record starts with no chosen holding and a zero cost price; only
                        // theory_hold_amount reflects this order.
                        newRecord.choose_hold_amount = 0;
                        newRecord.opt_cost_price = 0;
                        newRecord.category_code = item.CategoryCode;
                        newRecord.category_name = item.CategoryName;
                        newRecord.entrust_token = stg.strategy_id + enstrustTime + num;
                        item.EntrustToken = newRecord.entrust_token;
                        newRecord.is_deleted = 0;
                        ClientStrategyCRUD.saveStrategyRecordHedge(newRecord);
                    }
                }
            }

            // Published once, after all rows have been processed, with the current handle id as
            // the extra argument. It fires even when no row qualified.
            UcfContext.EventAggregator.Publish<string>("-1", true, "LoginSuccess", new string[] { StrategicManagementViewModel.currentHandleId });
        }

        /// <summary>
        /// Subtracts what UpdateStrategies added, for each checked row with OrderAmount above zero
        /// whose option code is present in t2Info with a nonzero ErroNo. A null or empty t2Info
        /// changes nothing, and rows with no matching hedge record are skipped.
        /// </summary>
        public void UpdateBackStrategies(Dictionary<string, CommonEntrustReturn> t2Info, int strategyNo)
        {
            List<StrategyRecordHedge> stgRecordList = new List<StrategyRecordHedge>();
            //删除策略记录
            List<StrategyRecordHedge> ostgRecordList = ClientStrategyCRUD.SelectStrategyRecordsHedgeByStrategyId(strategyNo);
            Dictionary<string, StrategyRecordHedge> dicHedgeStgRecord = new Dictionary<string, StrategyRecordHedge>();

            foreach (StrategyRecordHedge stgRecord in ostgRecordList)
            {
                // Same key scheme as UpdateStrategies, with the same ArgumentException on
                // duplicate keys. Lookups below build the key from the strategyNo argument, so
                // they match only records whose strategy_id equals it.
                dicHedgeStgRecord.Add(stgRecord.strategy_id + "-" + stgRecord.option_code + "-" + stgRecord.entrust_bs, stgRecord);
            }

            if (t2Info != null && t2Info.Count > 0)
            {
                foreach (OneKeyStrategyModel item in OneKeyETFDataColletcion)
                {
                    if (t2Info.ContainsKey(item.OptionCode) && item.IsCheck && item.OrderAmount > 0 && t2Info[item.OptionCode].ErroNo != 0)
                    {
                        if (dicHedgeStgRecord.ContainsKey(strategyNo + "-" + item.OptionCode + "-" + item.DirectionType))
                        {
                            StrategyRecordHedge stgRecord = dicHedgeStgRecord[strategyNo + "-" + item.OptionCode + "-" + item.DirectionType];
                            // An exact match zeroes the holding and sets is_deleted to -1; for
                            // example, 10 held and 10 ordered. Otherwise the order is subtracted,
                            // so 30 held and 10 ordered leaves 20.
                            if (stgRecord.theory_hold_amount == item.OrderTotalAmount)
                            {
                                stgRecord.theory_hold_amount = 0;
                                stgRecord.is_deleted = -1;
                            }
                            else
                            {
                                stgRecord.theory_hold_amount = stgRecord.theory_hold_amount - (int)item.OrderTotalAmount;
                            }
                            stgRecordList.Add(stgRecord);
                        }
                    }
                }

                // Changes stay in memory until this single batch call, and nothing is written when
                // no row failed.
                if (stgRecordList.Count > 0)
                {
                    ClientStrategyCRUD.updateStrategyRecordHedgesByStrategyId(strategyNo, stgRecordList);
                }
            }
        }

        public Dictionary<string, CommonEntrustReturn> sendT2Strategy(string currentHandleIdAndstrategyId)
        {
            // Option metadata keyed by code supplies each row's exchange_type. A code missing from
            // it falls back to "1".
            Dictionary<string, CommonOptionInfo> dicOptionCode = TradeUtility.getInstance().GetOptionData();
            List<CommonEntrustInfo> entrustLists = new List<CommonEntrustInfo>();
            foreach (OneKeyStrategyModel item in OneKeyETFDataColletcion)
            {
                // CategoryCode != OptionCode selects option rows; rows whose code equals their
                // category go through sendT2SecStrategy instead. This filter checks
                // OrderTotalAmount, whereas UpdateStrategies checks OrderAmount.
                if (item.IsCheck && item.OrderTotalAmount > 0 && item.CategoryCode != item.OptionCode)
                {
                    string type = "";
                    if (dicOptionCode.ContainsKey(item.OptionCode))
                    {
                        type = dicOptionCode[item.OptionCode].exchange_type;
                    }
                    else
                    {
                        type = "1";
                    }

                    // Arguments in order: operator number ("" with no trade login), option code,
                    // amount rounded by Convert.ToInt32, price parsed from CompetitorsOnePrice,
                    // direction char, open/close flag 'C', exchange type, and the row's token.
                    // Convert.ToChar throws unless DirectionType prints as exactly one character.
                    entrustLists.Add(
                    new CommonEntrustInfo(
                    CommonFields.currentTradeLoginOperator() == null ? "" : CommonFields.currentTradeLoginOperator().OperatorNo,
                    item.OptionCode,
                    Convert.ToInt32(item.OrderTotalAmount),
                    HSWinnerUtils.StringToDouble(item.CompetitorsOnePrice),
                    Convert.ToChar(item.DirectionType.ToString()),
                    'C',
                    type,
                    item.EntrustToken
                    )
                    );
                }
            }
            // Returns sendEntrust's map unchanged; UpdateBackStrategies reads it by option code
            // and checks each entry's ErroNo.
            return TradeUtility.getInstance().sendEntrust(
                entrustLists,
                null,
                IsEnableTrace,
                currentHandleIdAndstrategyId);
        }

        /// <summary>
        /// Sends the rows whose CategoryCode equals OptionCode as one batch through the stock trade
        /// instance. EntrustBs is fixed at '2' and EntrustOc at 'C' whatever the row's
        /// DirectionType is.
        /// </summary>
        public Dictionary<string, CommonEntrustReturn> sendT2SecStrategy()
        {
            Dictionary<string, CommonSecMarketInfo> dicSecOptionCode = TradeUtility.getInstance().GetMarketSecData();
            List<CommonEntrustInfo> entrustLists = new List<CommonEntrustInfo>();
            foreach (OneKeyStrategyModel item in OneKeyETFDataColletcion)
            {
                if (item.IsCheck && item.OrderTotalAmount > 0 && item.CategoryCode == item.OptionCode)
                {
                    // The indexer throws KeyNotFoundException for a code absent from the market
                    // security data, which aborts the whole batch before anything is sent.
                    CommonSecMarketInfo commonInfo = dicSecOptionCode[item.OptionCode];
                    // AccountID comes from the security trade login rather than the option trade
                    // login used by sendT2Strategy, and is "" when there is none.
                    CommonEntrustInfo entrust = new CommonEntrustInfo()
                    {
                        AccountID = CommonFields.currentSecTradeLoginOperator() == null ? "" : CommonFields.currentSecTradeLoginOperator().OperatorNo,
                        OptionCode = item.OptionCode,
                        EntrustAmount = Convert.ToInt32(item.OrderTotalAmount),
                        EntrustPrice = HSWinnerUtils.StringToDouble(item.CompetitorsOnePrice),
                        EntrustBs = '2',
                        EntrustOc = 'C',
                        ExchangeType = commonInfo.exchange_type,
                        EntrustReference = item.EntrustToken
                    };
                    entrustLists.Add(entrust);
                }
            }
            // Unlike sendT2Strategy, no trace flag or handle id is passed; the batch result is
            // returned as is.
            return TradeUtility.getStockInstance().SendEntrustByBatch(entrustLists);
        }

        //盘口报价套餐
        public Dictionary<string, string> compitPriceDic = new Dictionary<string, string>();

        public Dictionary<string, string> lastPriceDic = new Dictionary<string, string>();
    }
}
