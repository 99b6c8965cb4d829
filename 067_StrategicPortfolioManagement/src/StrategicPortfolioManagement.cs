/*
 * Backs a one-key order screen for a strategy: a grid of OneKeyStrategyModel rows, a choice of
 * order price types and a stock column whose visibility comes from configuration. On first load it
 * builds the price types and subscribes to security ticks, which write prices into matching stock
 * rows and into two price dictionaries. Sending splits the checked rows: rows whose CategoryCode
 * differs from OptionCode go through sendT2Strategy, and rows where the two are equal go through
 * sendT2SecStrategy. UpdateStrategies adds the ordered amounts and new entrust tokens to the
 * stored strategy records and keeps their previous values. UpdateBackStrategies uses those kept
 * values, so it relies on UpdateStrategies having run first.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using HSUCF.WPF.Core;
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;

namespace StrategicPortfolioManagement
{
    //一键买入组合策略
    public class StrategiesFillViewModel : ViewModelBase
    {
        /// <summary>
        /// Chooses which tick price goes into a row's CompetitorsOnePrice: 0 uses sale_price1 and 1
        /// uses last_price. Any other value leaves the row price unchanged, while both price
        /// dictionaries are still refreshed.
        /// </summary>
        public int refreashMarketInfoFlag = 0;
        /// <summary>
        /// 一键组合策略总成交数量
        /// </summary>
        public TotalNum OneKeyTotalNumInfo
        {
            // UpdateStrategies casts OneKeyTotalNum to int and adds it to the strategy's
            // order_quantity, so this must be assigned before that call.
            get { return GetValue(() => OneKeyTotalNumInfo); }
            set { SetValue(() => OneKeyTotalNumInfo, value); }
        }

        /// <summary>
        /// 委托价格类型
        /// </summary>
        public ObservableCollection<OrderTypeModel> OrderTypeModels
        {
            get { return GetValue(() => OrderTypeModels); }
            set { SetValue(() => OrderTypeModels, value); }
        }
        /// <summary>
        /// 选中的委托价格类型
        /// </summary>
        public OrderTypeModel SelectedOrderTypeModel
        {
            get { return GetValue(() => SelectedOrderTypeModel); }
            set 
            { SetValue(() => SelectedOrderTypeModel, value);
            }
        }
        /// <summary>
        /// 是否启动跟踪分仓
        /// </summary>
        public bool IsEnableTrace
        {
            // Passed to sendEntrust by sendT2Strategy. The first Loaded resets it to false.
            get { return GetValue(() => IsEnableTrace); }
            set
            {
                SetValue(() => IsEnableTrace, value);
            }
        }
        /// <summary>
        /// 行权价刷新visibility
        /// </summary>
        public RefreashMarketInfo RefreashMarketInfo
        {
            get { return GetValue(() => RefreashMarketInfo); }
            set { SetValue(() => RefreashMarketInfo, value); }
        }

        public Visibility StockVisibility
        {
            // Set on every Loaded: only a "SurportStock" setting equal to "false" in any letter
            // case hides it, and any other value shows it.
            get { return GetValue(() => StockVisibility); }
            set { SetValue(() => StockVisibility, value); }
        }
        //datagrid 数据源
        public ObservableCollection<OneKeyStrategyModel> OneKeyETFDataColletcion
        {
            // Reads and writes the public field below directly, not through GetValue/SetValue like
            // the other properties.
            get { return oneKeyETFDataColletcion; }
            set { oneKeyETFDataColletcion = value; }
        }
        /// <summary>
        /// 启动页面调用
        /// </summary>
        public ICommand LoadedCommand
        {
            get
            {
                // A new RelayCommand is built on each read of the property, and each one runs the
                // same body.
                return new RelayCommand(() =>
                {
                    if (CommonFields.ReadConfig("SurportStock").ToUpper() == "FALSE")
                    {
                        StockVisibility = Visibility.Collapsed;
                    }
                    else
                    {
                        StockVisibility = Visibility.Visible;
                    }
                    // initPageFlag moves from 1 to 2 here, so the price types and the tick
                    // subscription are set up only on the first Loaded of this instance.
                    if (initPageFlag == 1)
                    {
                        InitOrderTypeModels();
                        initPageFlag = 2;
                    }
                });
            }
        }
        public ObservableCollection<OneKeyStrategyModel> oneKeyETFDataColletcion = new ObservableCollection<OneKeyStrategyModel>();
        private void InitOrderTypeModels()
        {
            IsEnableTrace = false;
            OrderTypeModels = new ObservableCollection<OrderTypeModel>();
            OrderTypeModels.Add(
                new OrderTypeModel()
                {
                    OrderTypeName = "对手价",
                });
            OrderTypeModels.Add(new OrderTypeModel()
                {
                    OrderTypeName = "最新价",
                });
            OrderTypeModels.Add(new OrderTypeModel()
                {
                    OrderTypeName = "挂单价",
                });
            // The first entry, "对手价", is selected by default.
            SelectedOrderTypeModel = OrderTypeModels[0];
            CommonSecOptionMarketFilter commonOptionMarketFilter = new CommonSecOptionMarketFilter();
            commonOptionMarketFilter.Id = "StrategiesFillViewModel_Sec";
            // Removing before adding leaves UpdateSecTickData attached only once to this filter.
            commonOptionMarketFilter.EventName -= UpdateSecTickData;
            commonOptionMarketFilter.EventName += UpdateSecTickData;
            // Hands the filter, with its Id and handler, to GetAllSecMarket, which is where the
            // ticks for UpdateSecTickData come from.
            TradeUtility.getInstance().GetAllSecMarket(commonOptionMarketFilter);
        }
        private void UpdateSecTickData(CommonSecMarketInfo secMarketInfo)
        {
            if (oneKeyETFDataColletcion == null)
            {
                return;
            }
            foreach (var one in oneKeyETFDataColletcion)
            {
                // Only stock rows take part here: OptionCode equals CategoryCode, the code matches
                // the tick and DirectionType is 1.
                if (one.OptionCode.Equals(one.CategoryCode) && one.OptionCode == secMarketInfo.stock_code && one.DirectionType == 1)
                {
                    if (refreashMarketInfoFlag == 0)
                    {
                        one.CompetitorsOnePrice = HSWinnerUtils.StringToDouble(secMarketInfo.sale_price1).ToString("0.0000");
                    }
                    else if (refreashMarketInfoFlag == 1)
                    {
                        one.CompetitorsOnePrice = HSWinnerUtils.StringToDouble(secMarketInfo.last_price).ToString("0.0000");
                    }
                    // Keys are code + "_" + direction; code "510050" with direction 1 gives
                    // "510050_1". Both dictionaries hold four-decimal strings whatever the flag
                    // is, so a sale_price1 of 2.5 is stored as "2.5000".
                    if (!compitPriceDic.ContainsKey(one.OptionCode + "_" + one.DirectionType))
                    {
                        compitPriceDic.Add(one.OptionCode + "_" + one.DirectionType, HSWinnerUtils.StringToDouble(secMarketInfo.sale_price1).ToString("0.0000"));
                    }
                    else
                    {
                        compitPriceDic[one.OptionCode + "_" + one.DirectionType] = HSWinnerUtils.StringToDouble(secMarketInfo.sale_price1).ToString("0.0000");
                    }
                    if (!lastPriceDic.ContainsKey(one.OptionCode + "_" + one.DirectionType))
                    {
                        lastPriceDic.Add(one.OptionCode + "_" + one.DirectionType, HSWinnerUtils.StringToDouble(secMarketInfo.last_price).ToString("0.0000"));
                    }
                    else
                    {
                        lastPriceDic[one.OptionCode + "_" + one.DirectionType] = HSWinnerUtils.StringToDouble(secMarketInfo.last_price).ToString("0.0000");
                    }
                }
            }
        }
        public Dictionary<string, string> compitPriceDic = new Dictionary<string, string>();
        public Dictionary<string, string> lastPriceDic = new Dictionary<string, string>();
        #region 下单成功修改策略
        /// <summary>
        /// Call this before sending, because it gives each checked row the EntrustToken that both
        /// send methods read. It then raises the stored amounts and keeps the old ones for
        /// UpdateBackStrategies.
        /// </summary>
        public void UpdateStrategies(int strategyNo)
        {
            // Each token is strategyNo followed by this yyMMddHHmmss stamp and a counter that
            // starts at 1001. With strategyNo 7 and stamp T, the third checked row gets "7" + T +
            // "1003".
            string retToken = DateTime.Now.ToString("yyMMddHHmmss");
            int suf = 1000;
            Dictionary<string, int> dicOrderInfo = new Dictionary<string, int>();
            Dictionary<string, string> dicOrderInfoToken = new Dictionary<string, string>();
            foreach (var one in oneKeyETFDataColletcion)
            {
                if (one.IsCheck)
                {
                    suf+=1;
                    // Keys are code + "-" + direction, to match the record keys of option_code +
                    // "-" + entrust_bs. Dictionary.Add throws if two checked rows share both code
                    // and direction.
                    dicOrderInfo.Add(one.OptionCode + "-" + one.DirectionType, (int)one.OrderTotalAmount);
                    one.EntrustToken = strategyNo+ retToken + suf;
                    dicOrderInfoToken.Add(one.OptionCode + "-" + one.DirectionType, one.EntrustToken);
                }
            }
            updateStrategy = ClientStrategyCRUD.SelectStrategyByStrategyId(strategyNo);
            int beforOrder = updateStrategy.order_quantity;
            updateStrategy.order_quantity = beforOrder + (int)OneKeyTotalNumInfo.OneKeyTotalNum;
            updateStrategyRecords = ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(strategyNo);
            // The backups are cleared and refilled from the stored records before any change, so
            // they hold only this order's previous amounts and tokens.
            updateStrategyRecordsBack.Clear();
            updateStrategyRecordsTokenBack.Clear();
            foreach (var one in updateStrategyRecords)
            {
                updateStrategyRecordsBack.Add(one.option_code + "-" + one.entrust_bs, one.theory_hold_amount);
                updateStrategyRecordsTokenBack.Add(one.option_code + "-" + one.entrust_bs, one.entrust_token);
                if (dicOrderInfo.ContainsKey(one.option_code + "-" + one.entrust_bs))
                {
                    // A record holding 10 with 5 ordered becomes 15, and it takes the new token of
                    // the matching row.
                    one.theory_hold_amount = one.theory_hold_amount + dicOrderInfo[one.option_code + "-" + one.entrust_bs];
                    one.entrust_token = dicOrderInfoToken[one.option_code + "-" + one.entrust_bs];
                }
            }
            updateStrategy.update_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // The two empty lists go in the second and third slots, and the modified records go in
            // the last one.
            ClientStrategyCRUD.updateStrategyByStrategyId(updateStrategy, new List<StrategyRecord>(), new List<StrategyRecord>(), updateStrategyRecords);
            UcfContext.EventAggregator.Publish("-1", true, "StrategyOneKeyOrder", new string[] { StrategicManagementViewModel.currentHandleId });
        }
        /// <summary>
        /// t2Info is keyed by option code alone. A failed code (ErroNo not 0) restores every record
        /// with that code, whatever its entrust_bs, from the backups UpdateStrategies filled. A
        /// null or empty map saves and publishes nothing.
        /// </summary>
        public void UpdateBackStrategies(Dictionary<string, CommonEntrustReturn> t2Info)
        {
            if (t2Info != null && t2Info.Count > 0)
            {
                foreach (var one in updateStrategyRecords)
                {
                    if (t2Info.ContainsKey(one.option_code) && t2Info[one.option_code].ErroNo != 0)//失败
                    {
                        one.theory_hold_amount = updateStrategyRecordsBack[one.option_code + "-" + one.entrust_bs];
                        one.entrust_token = updateStrategyRecordsTokenBack[one.option_code + "-" + one.entrust_bs];
                    }
                }
                // updateStrategy is saved as UpdateStrategies left it, with its order_quantity
                // already raised.
                updateStrategy.update_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                ClientStrategyCRUD.updateStrategyByStrategyId(updateStrategy, new List<StrategyRecord>(), new List<StrategyRecord>(), updateStrategyRecords);
                UcfContext.EventAggregator.Publish("-1", true, "StrategyOneKeyOrder", new string[] { StrategicManagementViewModel.currentHandleId });
            }
        }
        /// <summary>
        /// Kept amounts and tokens, keyed code + "-" + entrust_bs. UpdateStrategies fills them and
        /// UpdateBackStrategies reads them.
        /// </summary>
        private Dictionary<string, int> updateStrategyRecordsBack = new Dictionary<string, int>();
        private Dictionary<string, string> updateStrategyRecordsTokenBack = new Dictionary<string, string>();
        /// <summary>
        /// The records and strategy that UpdateStrategies loaded. UpdateBackStrategies changes
        /// these same objects again and saves them.
        /// </summary>
        private List<StrategyRecord> updateStrategyRecords = new List<StrategyRecord>();
        private Strategy updateStrategy = new Strategy();


        /// <summary>
        /// Sends only the checked option rows. The market comes from the option data's
        /// exchange_type, or "1" when the code is not found. DirectionType is converted through its
        /// string to a single character, so 1 becomes '1'; this needs a one-digit value. The open
        /// flag is 'O', and the operator is empty when no one is logged in.
        /// </summary>
        public Dictionary<string, CommonEntrustReturn> sendT2Strategy(string currentHandleIdAndstrategyId)
        {
            Dictionary<string, CommonOptionInfo> optionInfoDic = TradeUtility.getInstance().GetOptionData();
            List<CommonEntrustInfo> entrusInfoList = new List<CommonEntrustInfo>();
            foreach (var one in oneKeyETFDataColletcion)
            {
                if (one.IsCheck && one.CategoryCode != one.OptionCode)
                {
                    string market_id = "";
                    if (optionInfoDic.ContainsKey(one.OptionCode))
                    {
                        market_id = optionInfoDic[one.OptionCode].exchange_type;
                    }
                    else
                    {
                        market_id = "1";
                    }

                    // The price is CompetitorsOnePrice parsed back from its string form, and the
                    // reference is the token that UpdateStrategies last assigned to the row.
                    entrusInfoList.Add(new CommonEntrustInfo(CommonFields.currentTradeLoginOperator() == null ? "" : CommonFields.currentTradeLoginOperator().OperatorNo, one.OptionCode, Convert.ToInt32(one.OrderTotalAmount), HSWinnerUtils.StringToDouble(one.CompetitorsOnePrice), Convert.ToChar(one.DirectionType.ToString()), 'O',
                        market_id, one.EntrustToken, false, ' ', "0"));

                }
            }
            return TradeUtility.getInstance().sendEntrust(entrusInfoList, null, IsEnableTrace, currentHandleIdAndstrategyId);
        }
        /// <summary>
        /// Sends only the checked stock rows, each as a buy ('1') with open flag 'O', through the
        /// stock batch sender.
        /// </summary>
        public Dictionary<string, CommonEntrustReturn> sendT2SecStrategy()
        {
            Dictionary<string, CommonSecMarketInfo> optionInfoDic = TradeUtility.getInstance().GetMarketSecData();
            List<CommonEntrustInfo> entrusInfoList = new List<CommonEntrustInfo>();
            foreach (var one in oneKeyETFDataColletcion)
            {
                if (one.IsCheck &&  one.CategoryCode == one.OptionCode)
                {
                   
                    // The indexer throws KeyNotFoundException if the market data has no entry for
                    // the code.
                    CommonSecMarketInfo optionInfo = optionInfoDic[one.OptionCode];
                    CommonEntrustInfo entrusInfo = new CommonEntrustInfo()
                    {
                        AccountID = CommonFields.currentSecTradeLoginOperator() == null ? "" : CommonFields.currentSecTradeLoginOperator().OperatorNo,
                        OptionCode = one.OptionCode,
                        EntrustAmount = Convert.ToInt32(one.OrderTotalAmount),
                        EntrustPrice = HSWinnerUtils.StringToDouble(one.CompetitorsOnePrice),
                        EntrustBs = '1',
                        EntrustOc = 'O',
                        ExchangeType = optionInfo.exchange_type,
                        EntrustReference=one.EntrustToken
                    };
                    entrusInfoList.Add(entrusInfo);

                }
            }
            return TradeUtility.getStockInstance().SendEntrustByBatch(entrusInfoList);
        }

        /// <summary>
        /// 1 means the page has not been set up yet; LoadedCommand sets it to 2 after the first
        /// setup.
        /// </summary>
        private int initPageFlag = 1;
       
        #endregion
    }

    /// <summary>
    /// Only OneKeyTotalNum is read in this file, by UpdateStrategies.
    /// </summary>
    public class TotalNum : ViewModelBase
    {
        //一键总数量
        public double OneKeyTotalNum
        {
            get { return GetValue(() => OneKeyTotalNum); }
            set { SetValue(() => OneKeyTotalNum, value); }
        }
        //期权下单总数量
        public double OrderETFTotalAmount
        {
            get { return GetValue(() => OrderETFTotalAmount); }
            set { SetValue(() => OrderETFTotalAmount, value); }
        }
        public double OrderStockTotalAmount
        {
            get { return GetValue(() => OrderStockTotalAmount); }
            set { SetValue(() => OrderStockTotalAmount, value); }
        }
    }

    /// <summary>
    /// Holds three visibility flags, one per strike level, and is exposed through the
    /// RefreashMarketInfo property.
    /// </summary>
    public class RefreashMarketInfo : ViewModelBase
    {
        /// <summary>
        /// 行权价1 刷新 visibility
        /// </summary>
        public Visibility RefreashMarketInfoOneFlag
        {
            get { return GetValue(() => RefreashMarketInfoOneFlag); }
            set { SetValue(() => RefreashMarketInfoOneFlag, value); }
        }
        /// <summary>
        /// 行权价2 刷新 visibility
        /// </summary>
        public Visibility RefreashMarketInfoTwoFlag
        {
            get { return GetValue(() => RefreashMarketInfoTwoFlag); }
            set { SetValue(() => RefreashMarketInfoTwoFlag, value); }
        }
        /// <summary>
        /// 行权价3 刷新 visibility
        /// </summary>
        public Visibility RefreashMarketInfoThreeFlag
        {
            get { return GetValue(() => RefreashMarketInfoThreeFlag); }
            set { SetValue(() => RefreashMarketInfoThreeFlag, value); }
        }
    }

    /// <summary>
    /// Holds a display name only. InitOrderTypeModels creates the three instances the screen
    /// offers.
    /// </summary>
    public class OrderTypeModel : ViewModelBase
    {
        public string OrderTypeName
        {
            get { return GetValue(() => OrderTypeName); }
            set { SetValue(() => OrderTypeName, value); }
        }
    }
}
