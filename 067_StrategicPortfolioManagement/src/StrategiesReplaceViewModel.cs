/*
 * Runs a one-key replacement order: checked detail rows either open new strategy components or
 * close against hedge records, all rows are sent as one option entrust list, and bookings whose
 * entrust failed are taken back. Every method here iterates OneKeyETFDataDetailColletcion, and
 * each row's EntrustOc chooses its path. "O" rows create StrategyRecord entries, and "C" rows add
 * to or create StrategyRecordHedge entries keyed by strategy, option code and direction.
 * UpdateStrategies stamps each handled row with a fresh EntrustToken. sendT2Strategy sends that
 * token as the reference, and UpdateBackOStrategies uses it to find the record that
 * UpdateStrategies created.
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
    public class StrategiesReplaceViewModel : ViewModelBase
    {
        public ObservableCollection<OneKeyStrategyModel> oneKeyETFDataColletcion =
            new ObservableCollection<OneKeyStrategyModel>();
        /// <summary>
        /// The setter only assigns the field and bypasses SetValue. The methods in this class read
        /// OneKeyETFDataDetailColletcion, not this collection.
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

        /// <summary>
        /// Forwarded as the trace argument of sendEntrust; it is set to false once, on first load.
        /// </summary>
        public bool IsEnableTrace
        {
            get { return GetValue(() => IsEnableTrace); }
            set { SetValue(() => IsEnableTrace, value); }
        }

        /// <summary>
        /// Recomputed on every Loaded event; it is Collapsed only when SurportStock reads FALSE
        /// ignoring case.
        /// </summary>
        public Visibility StockVisibility
        {
            get { return GetValue(() => StockVisibility); }
            set { SetValue(() => StockVisibility, value); }
        }

        //盘口集合
        public RefreashMarketInfo RefreashMarketInfo
        {
            get { return GetValue(() => RefreashMarketInfo); }
            set { SetValue(() => RefreashMarketInfo, value); }
        }

        /// <summary>
        /// 1 means the price types have not been built yet. After the first load it is 2, so later
        /// loads leave the user's selection and trace setting alone.
        /// </summary>
        private int initPageFlag = 1;

        public ICommand LoadedCommand
        {
            get
            {
                // Each get builds a fresh command, but the shared initPageFlag field still limits
                // initialization to one run.
                return new RelayCommand(
                    () =>
                    {
                        // ToUpper makes the comparison case-insensitive; a null config value would
                        // throw here.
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
        /// Builds a new collection of three price types in fixed order and selects the first as the
        /// default.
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

            // Index 0 always exists because three items were added just above.
            SelectedOrderTypeModel = OrderTypeModels[0];
        }

        /// <summary>
        /// 更新策略
        /// </summary>
        public void UpdateStrategies(int strategyNo)
        {
            // One timestamp serves the whole call. num is shared by the O and C branches, so
            // tokens are numbered 1001, 1002 and so on across both kinds in row order.
            string enstrustTime = System.DateTime.Now.ToString("yyMMddHHmmss");
            int num = 1000;

            // stg is dereferenced only when a checked O or C row is reached, so a null strategy
            // throws there, possibly after earlier rows have been saved.
            Strategy stg = ClientStrategyCRUD.SelectStrategyByStrategyId(strategyNo);
            //未删除策略记录
            List<StrategyRecordHedge> stgRecordList = ClientStrategyCRUD.SelectStrategyRecordsHedgeByStrategyId(strategyNo);

            // Keys have the form strategy_id-option_code-entrust_bs. Add throws ArgumentException
            // on a duplicate key before any row is processed.
            Dictionary<string, StrategyRecordHedge> dicHedgeStgRecord = new Dictionary<string, StrategyRecordHedge>();
            foreach (StrategyRecordHedge stgRecord in stgRecordList)
            {
                dicHedgeStgRecord.Add(stgRecord.strategy_id + "-" + stgRecord.option_code + "-" + stgRecord.entrust_bs, stgRecord);
            }

            //更新策略
            foreach (OneKeyStrategyModel item in OneKeyETFDataDetailColletcion)
            {
                //更改策略成分
                if (item.IsCheck && item.EntrustOc.Equals("O"))
                {
                    // O rows always create a new StrategyRecord, with no lookup for an existing
                    // one. There is no OrderAmount check here, and EntrustOc is read only after
                    // IsCheck, so only a checked row with a null EntrustOc throws.
                    num++;
                    StrategyRecord newRecord = new StrategyRecord();
                    newRecord.strategy_id = stg.strategy_id;
                    newRecord.strategy_name = stg.strategy_name;
                    newRecord.entrust_price_type = stg.entrust_price_type;
                    // int.Parse throws FormatException unless DirectionType prints as an integer.
                    newRecord.entrust_bs = int.Parse(item.DirectionType.ToString());
                    newRecord.option_code = item.OptionCode;
                    newRecord.option_month = item.OptionMonth;
                    newRecord.option_name = item.OptionName;
                    newRecord.order_quantity = stg.order_quantity; //下单系数1
                    newRecord.theory_hold_amount = (int)item.OrderTotalAmount;
                    newRecord.choose_hold_amount = 0;
                    newRecord.opt_cost_price = 0;
                    newRecord.category_code = item.CategoryCode;
                    newRecord.category_name = item.CategoryName;
                    newRecord.entrust_token = stg.strategy_id + enstrustTime + num;
                    // UpdateBackOStrategies finds this record again by matching the row's
                    // EntrustToken, before falling back to its code-only key.
                    item.EntrustToken = newRecord.entrust_token;
                    newRecord.is_deleted = 0;
                    // Opened components go to the StrategyRecord store, while closed ones below go
                    // to the hedge store.
                    ClientStrategyCRUD.saveStrategyRecord(newRecord);
                }

                // A separate if rather than else, but EntrustOc cannot equal both "O" and "C", so
                // each row takes at most one branch. Any other value is skipped without consuming
                // a token number.
                if (item.IsCheck && item.EntrustOc.Equals("C"))
                {
                    num++;
                    //更改对冲成分
                    if (dicHedgeStgRecord.ContainsKey(stg.strategy_id + "-" + item.OptionCode + "-" + item.DirectionType))
                    {
                        StrategyRecordHedge stgRecord = dicHedgeStgRecord[stg.strategy_id + "-" + item.OptionCode + "-" + item.DirectionType];
                        // Adds to the existing hedge holding, so 30 plus a row of 10 gives 40. The
                        // record's token is replaced by this call's token.
                        stgRecord.theory_hold_amount = stgRecord.theory_hold_amount + (int)item.OrderTotalAmount;
                        stgRecord.entrust_token = stg.strategy_id + enstrustTime + num;
                        item.EntrustToken = stgRecord.entrust_token;
                        ClientStrategyCRUD.updateStrategyRecordHedgeByRecordId(stgRecord);
                    }
                    else
                    {
                        // With no hedge record for this strategy, code and direction, a new one is
                        // created with a zero chosen holding and a zero cost price.
                        StrategyRecordHedge newstgRecord = new StrategyRecordHedge();
                        newstgRecord.strategy_id = stg.strategy_id;
                        newstgRecord.strategy_name = stg.strategy_name;
                        newstgRecord.entrust_price_type = stg.entrust_price_type;
                        newstgRecord.entrust_bs = int.Parse(item.DirectionType.ToString());
                        newstgRecord.option_code = item.OptionCode;
                        newstgRecord.option_month = item.OptionMonth;
                        newstgRecord.option_name = item.OptionName;
                        newstgRecord.order_quantity = stg.order_quantity; //下单系数2
                        newstgRecord.theory_hold_amount = (int)item.OrderTotalAmount;
                        newstgRecord.choose_hold_amount = 0;
                        newstgRecord.opt_cost_price = 0;
                        newstgRecord.category_code = item.CategoryCode;
                        newstgRecord.category_name = item.CategoryName;
                        newstgRecord.entrust_token = stg.strategy_id + enstrustTime + num;
                        item.EntrustToken = newstgRecord.entrust_token;
                        newstgRecord.is_deleted = 0;
                        ClientStrategyCRUD.saveStrategyRecordHedge(newstgRecord);
                    }
                }
            }
            
            // Published once after all rows, with the current handle id, even if no row was
            // checked.
            UcfContext.EventAggregator.Publish<string>("-1", true, "StrategyOneKeyOrder", new string[] { StrategicManagementViewModel.currentHandleId });
        }

        /// <summary>
        /// Takes back quantities booked for O rows whose entrust failed. Only checked O rows with
        /// OrderAmount above zero whose option code is in t2Info with a nonzero ErroNo are changed.
        /// Null or empty t2Info does nothing.
        /// </summary>
        public void UpdateBackOStrategies(Dictionary<string, CommonEntrustReturn> t2Info,int strategyNo)
        {
            List<StrategyRecord> stgORecordList = new List<StrategyRecord>();
            //删除策略记录
            List<StrategyRecord> stgRecordList = ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(strategyNo);
            Dictionary<string, StrategyRecord> dicOHedgeStgRecord = new Dictionary<string, StrategyRecord>();

            foreach (StrategyRecord stgRecord in stgRecordList)
            {
                // The indexer is used here instead of Add, so a duplicate key never throws: the
                // last record for a code wins. The key has no direction part.
                dicOHedgeStgRecord[stgRecord.strategy_id + "-" + stgRecord.option_code] = stgRecord;
            }

            if (t2Info != null && t2Info.Count > 0) 
            {
                foreach (OneKeyStrategyModel item in OneKeyETFDataDetailColletcion)
                {
                    if (t2Info.ContainsKey(item.OptionCode) && item.IsCheck && item.EntrustOc.Equals("O")&& item.OrderAmount > 0)
                    {
                        // Given the outer ContainsKey check, this passes exactly when the entry
                        // for this code has a nonzero ErroNo.
                        if (!t2Info.ContainsKey(item.OptionCode) || (t2Info.ContainsKey(item.OptionCode) && t2Info[item.OptionCode].ErroNo != 0))
                        {
                            if (dicOHedgeStgRecord.ContainsKey(strategyNo + "-" + item.OptionCode))
                            {
                                // Prefers the record whose entrust_token equals the row's token,
                                // which is the one UpdateStrategies created, and otherwise uses
                                // the last record stored for this code. The code-only key must
                                // still exist for either to be tried.
                                StrategyRecord stgRecord = stgRecordList.Find(r => r.entrust_token == item.EntrustToken) ?? dicOHedgeStgRecord[strategyNo + "-" + item.OptionCode];
                                // An equal amount zeroes the holding and marks is_deleted -1; for
                                // example, 10 against 10. Otherwise it subtracts, so 25 held and
                                // 10 ordered leaves 15.
                                if (stgRecord.theory_hold_amount == item.OrderTotalAmount)
                                {
                                    stgRecord.theory_hold_amount = 0;
                                    stgRecord.is_deleted = -1;
                                }
                                else
                                {
                                    stgRecord.theory_hold_amount = stgRecord.theory_hold_amount - (int)item.OrderTotalAmount;
                                }
                                stgORecordList.Add(stgRecord);
                            }
                        }
                    }
                }

                if (stgORecordList.Count > 0)
                {
                    // The changed records go in the third list, with empty lists in the other two
                    // positions, as one call per strategy.
                    ClientStrategyCRUD.updateStrategyRecordsByStrategyId(strategyNo, new List<StrategyRecord>(), new List<StrategyRecord>(), stgORecordList);
                }
            }
        }

        /// <summary>
        /// Same roll-back for C rows against hedge records. All conditions, including an existing
        /// record for strategyNo-code-direction, are checked together, so rows without a matching
        /// record are skipped.
        /// </summary>
        public void UpdateBackCStrategies(Dictionary<string, CommonEntrustReturn> t2Info, int strategyNo)
        {
            List<StrategyRecordHedge> stgCRecordList = new List<StrategyRecordHedge>();
            //删除策略记录
            List<StrategyRecordHedge> stgRecordList = ClientStrategyCRUD.SelectStrategyRecordsHedgeByStrategyId(strategyNo);
            Dictionary<string, StrategyRecordHedge> dicCHedgeStgRecord = new Dictionary<string, StrategyRecordHedge>();

            foreach (StrategyRecordHedge stgRecord in stgRecordList)
            {
                // Add throws ArgumentException if two hedge records share strategy, code and
                // direction.
                dicCHedgeStgRecord.Add(stgRecord.strategy_id + "-" + stgRecord.option_code +"-" + stgRecord.entrust_bs, stgRecord);
            }

            if (t2Info != null && t2Info.Count > 0)
            {
                foreach (OneKeyStrategyModel item in OneKeyETFDataDetailColletcion)
                {
                    if (t2Info.ContainsKey(item.OptionCode) && item.IsCheck && item.EntrustOc.Equals("C") && item.OrderAmount > 0 && t2Info[item.OptionCode].ErroNo != 0 && dicCHedgeStgRecord.ContainsKey(strategyNo + "-" + item.OptionCode +"-" + item.DirectionType))
                    {
                        StrategyRecordHedge stgRecord = dicCHedgeStgRecord[strategyNo + "-" + item.OptionCode +"-" + item.DirectionType];
                        // 10 held against 10 ordered becomes 0 and is flagged -1; 30 against 10
                        // becomes 20.
                        if (stgRecord.theory_hold_amount == item.OrderTotalAmount)
                        {
                            stgRecord.theory_hold_amount = 0;
                            stgRecord.is_deleted = -1;
                        }
                        else
                        {
                            stgRecord.theory_hold_amount = stgRecord.theory_hold_amount - (int)item.OrderTotalAmount;
                        }
                        stgCRecordList.Add(stgRecord);
                    }
                }

                if (stgCRecordList.Count > 0)
                {
                    // Only records that changed are sent, in one batch; nothing is written if none
                    // failed.
                    ClientStrategyCRUD.updateStrategyRecordHedgesByStrategyId(strategyNo, stgCRecordList);
                }
            }
        }

        public Dictionary<string, CommonEntrustReturn> sendT2Strategy(string currentHandleIdAndstrategyId)
        {
            // Exchange type comes from option metadata by code, with "1" when the code is absent.
            Dictionary<string, CommonOptionInfo> dicOptionCode = TradeUtility.getInstance().GetOptionData();
            List<CommonEntrustInfo> entrustLists = new List<CommonEntrustInfo>();
            foreach (OneKeyStrategyModel item in OneKeyETFDataDetailColletcion)
            {
                // Every checked row with a positive OrderTotalAmount is sent, O and C alike, with
                // no category filter.
                if (item.IsCheck && item.OrderTotalAmount > 0)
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

                    // Only the first character of EntrustOc becomes the open/close flag. An empty
                    // EntrustOc makes c[0] throw IndexOutOfRangeException.
                    char[] c = item.EntrustOc.ToCharArray();

                    // Amount is rounded by Convert.ToInt32, and the price is parsed from
                    // CompetitorsOnePrice. Convert.ToChar requires DirectionType to print as one
                    // character. The row's EntrustToken travels as the reference.
                    entrustLists.Add(
                    new CommonEntrustInfo(
                    CommonFields.currentTradeLoginOperator() == null ? "" : CommonFields.currentTradeLoginOperator().OperatorNo,
                    item.OptionCode,
                    Convert.ToInt32(item.OrderTotalAmount),
                    HSWinnerUtils.StringToDouble(item.CompetitorsOnePrice),
                    Convert.ToChar(item.DirectionType.ToString()),
                    c[0],
                    type,
                    item.EntrustToken
                    )
                    );
                }
            }
            // Returns sendEntrust's map as is. The roll-back methods look it up by option code, so
            // two rows sharing a code share one result entry.
            return TradeUtility.getInstance().sendEntrust(
                entrustLists,
                null,
                IsEnableTrace,
                currentHandleIdAndstrategyId);
        }

        //盘口报价套餐
        public ObservableCollection<OneKeyStrategyModel> oneKeyETFDataDetailColletcion =
            new ObservableCollection<OneKeyStrategyModel>();
        /// <summary>
        /// The rows that every method in this class reads: the UpdateStrategies write, the send,
        /// and both roll-backs. The setter only assigns the field.
        /// </summary>
        public ObservableCollection<OneKeyStrategyModel> OneKeyETFDataDetailColletcion
        {
            get
            {
                return this.oneKeyETFDataDetailColletcion;
            }
            set
            {
                this.oneKeyETFDataDetailColletcion = value;
            }
        }
        public Dictionary<string, string> compitPriceDic = new Dictionary<string, string>();

        public Dictionary<string, string> lastPriceDic = new Dictionary<string, string>();
    }
}
