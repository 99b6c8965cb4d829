/*
 * Turns coded field values from the trading data model into localized display text, grouped by a
 * numeric dictionary number. The private constructor builds one inner string-to-string map per
 * dictionary number, mostly by casting enum members to char and loading labels through
 * ResourceHelper, and stores them in m_dicts. A single shared instance is created by a static
 * field initializer and handed out by GetInstance. Callers then use GetDisp with one of the public
 * DictNo constants and a key in the same string form used at construction. Unknown dictionaries,
 * missing keys and empty labels all resolve to one shared "unknown" label.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Common
{
    using StrategyStatus = MtStrategyStatus;

    /// <summary>
    /// 字典类。存储数据字典
    /// </summary>
    public class DataDictionary
    {
        /// <summary>
        /// 官方自定义字典编号。用于读取官方自定义概念数据字典
        /// 资金流水类型
        /// </summary>
        public static int DictNoMoneyType = 1101;

        /// <summary>
        /// 买卖方向
        /// </summary>
        public static int DictNoBS = 1204;

        /// <summary>
        /// 委托状态
        /// </summary>
        public static int DictNoEntrustStatus = 1203;

        /// <summary>
        /// 委托有效性
        /// </summary>
        public static int DictNoTimeCondition = 250022;

        /// <summary>
        /// 组合类型
        /// </summary>
        public static int DictNoWeaveType = 250021;

        /// <summary>
        /// 投机套保标志
        /// </summary>
        public static int DictNoHedgeType = 250046;

        /// <summary>
        /// 开平方向
        /// </summary>
        public static int DictNoDirection = 250011;


        /// <summary>
        /// 委托属性 现在改为自定义字典了
        /// </summary>
        public static int DictNoEntrustProp = 37031;

        /// <summary>
        /// 成交量条件
        /// </summary>
        public static int DictNoVolumeCondition = 250023;

        /// <summary>
        /// 强平原因
        /// </summary>
        public static int DicNoForceReason = 250066;

        /// <summary>
        /// 交易所类型
        /// </summary>
        public static int DicNoExchangeType = 1301;

        /// <summary>
        /// 基础标的类型
        /// </summary>
        public static int DicNoUnderlyingType = 1206;

        /// <summary>
        /// 持仓类型
        /// </summary>
        public static int DicNoHoldType = 36013;

        /// <summary>
        /// 期权方向
        /// </summary>
        public static int DicNoOptionType = 36001;


        /// <summary>
        /// MT自定义命令状态
        /// </summary>
        public static int MtDictNoCmdStatus = -20001;

        /// <summary>
        /// MT自定义策略状态
        /// </summary>
        public static int MtDictNoStrategyStatus = -20002;

        /// <summary>
        /// Static field initializers run in textual order, so this instance is built only after
        /// every dictionary-number field above has its value; moved above them, the constructor
        /// would see zeros and the second Add with key 0 would throw.
        /// </summary>
        static DataDictionary m_dataDictionary = new DataDictionary();

        /// <summary>
        /// Outer key is a dictionary number, inner key is the code as a string (usually one char),
        /// inner value is the display text. After the constructor returns, nothing in this class
        /// adds to or changes it.
        /// </summary>
        Dictionary<int, Dictionary<string, string>> m_dicts = new Dictionary<int, Dictionary<string, string>>();

        /// <summary>
        /// Private, so the static field is the only instance. Each block below fills one inner map
        /// and adds it under its number; Add throws ArgumentException on a repeated outer or inner
        /// key, and because this runs during type initialization that surfaces as
        /// TypeInitializationException on first use of the class.
        /// </summary>
        DataDictionary()
        {
            // Keys are built by casting each EntrustStatus member to char and appending an empty
            // string, which gives a one-character string identical to what ((char)x).ToString()
            // produces in the later blocks.
            Dictionary<string, string> dic = new Dictionary<string, string>
            {
                { (char)EntrustStatus.New + "", ResourceHelper.LoadString("STR_DICT_NEW")},
                { (char)EntrustStatus.PartiallyFilled + ""  , ResourceHelper.LoadString("STR_DICT_PARTIALLY_FILLED")},
                { (char)EntrustStatus.Filled + ""  , ResourceHelper.LoadString("STR_DICT_FILLED")},
                { (char)EntrustStatus.InCancel + ""  , ResourceHelper.LoadString("STR_DICT_INCANCEL")},
                { (char)EntrustStatus.Canceled + "" , ResourceHelper.LoadString("STR_DICT_CANCELED") },
                { (char)EntrustStatus.Rejected + "" , ResourceHelper.LoadString("STR_DICT_REJECTED") },
                { (char)EntrustStatus.InSubmit + "" , ResourceHelper.LoadString("STR_DICT_INSUBMIT") },
                { (char)EntrustStatus.InSubmitCancel + "" , ResourceHelper.LoadString("STR_DICT_INSUBMIT_CANCEL") },
                { (char)EntrustStatus.InSubmitModify + "" , ResourceHelper.LoadString("STR_DICT_INSUBMIT_MODIFY") },
                { (char)EntrustStatus.Cancel_failed + "" , ResourceHelper.LoadString("STR_DICT_CANCEL_FAILED") },
                { (char)EntrustStatus.Modify_failed + "" , ResourceHelper.LoadString("STR_DICT_MODIFY") },
                { (char)EntrustStatus.Invalid + "" , ResourceHelper.LoadString("STR_DICT_INVALID") },
            };
            // The number used here is the current value of the public static field; the fields are
            // writable, so if one is reassigned later, GetDisp looks up the new number and no
            // longer finds this map.
            m_dicts.Add(DictNoEntrustStatus, dic);

            // Unlike the other blocks, these labels are literal text rather than ResourceHelper
            // lookups, so they do not change with the loaded resource strings.
            dic = new Dictionary<string, string>()
            {
                { "0", "立即完成，否则撤销"},
                { "1", "本节有效"},
                { "2", "当日有效"},
                { "3", "指定日前有效"},
                { "4", "撤销前有效"},
                { "5", "集合竞价有效"}
            };
            // Keys here are the digit characters "0" to "5", so the caller must pass the code as a
            // digit character or string, not as an int cast from some other source.
            m_dicts.Add(DictNoTimeCondition, dic);


            // Keys are the EntrustProp members used directly as strings, so no char cast is
            // needed; callers pass the same string values.
            dic = new Dictionary<string, string>
                      {
                          {EntrustProp.LimitOrder, ResourceHelper.LoadString("STR_DICT_LIMIT_ORDER")},
                          {EntrustProp.MarketOrder, ResourceHelper.LoadString("STR_DICT_MARKET_ORDER")},
                          {EntrustProp.StopLossOrder, ResourceHelper.LoadString("STR_DICT_STOPLOSSORDER")},
                          {EntrustProp.StopProfitOrder, ResourceHelper.LoadString("STR_DICT_STOPPROFITORDER")},
                          {EntrustProp.LimitLossOrder, ResourceHelper.LoadString("STR_DICT_LIMITLOSSORDER")},
                          {EntrustProp.LimitProfit, ResourceHelper.LoadString("STR_DICT_LIMITPROFIT")},
                          {EntrustProp.StopLoss, ResourceHelper.LoadString("STR_DICT_STOPLOSS")},
                          {EntrustProp.CombOrder, ResourceHelper.LoadString("STR_DICT_COMBORDER")},
                          {EntrustProp.TasOrder, ResourceHelper.LoadString("STR_DICT_TASORDER")},
                          {EntrustProp.InterArbitrageConfirm, ResourceHelper.LoadString("STR_DICT_INTERARBITRAGECONFIRM")},
                          {EntrustProp.HoldHedgeConfirm, ResourceHelper.LoadString("STR_DICT_HOLDHEDGECONFIRM")},
                          {EntrustProp.RequestInquiry, ResourceHelper.LoadString("STR_DICT_REQUESTINQUIRY")},
                          {EntrustProp.OptionRightExercise, ResourceHelper.LoadString("STR_DICT_OPTIONRIGHTEXERCISE")},
                          {EntrustProp.OptionRightGiveUp, ResourceHelper.LoadString("STR_DICT_OPTIONRIGHTGIVEUP")},
                          {EntrustProp.BilateralQuota, ResourceHelper.LoadString("STR_DICT_BILATERALQUOTA")},
                          {EntrustProp.FiveQuote, ResourceHelper.LoadString("STR_DICT_FIVEQUOTE")},
                          {EntrustProp.BestPrice, ResourceHelper.LoadString("STR_DICT_BESTPRICE")},
                      };
            // DictNoEntrustProp holds 37031, so this map sits beside the exchange-assigned numbers
            // in the same outer dictionary.
            m_dicts.Add(DictNoEntrustProp, dic);

            // Only the two BuyOrSale codes are present; any other character falls through to the
            // unknown label in GetDisp.
            dic = new Dictionary<string, string>()
                      {
                          { ((char)BuyOrSale.BuyOrder).ToString(), ResourceHelper.LoadString("STR_DICT_BUYORDER") },
                          { ((char)BuyOrSale.SaleOrder).ToString(), ResourceHelper.LoadString("STR_DICT_SALEORDER") }
                      };
            // Example: GetDisp(DictNoBS, (char)BuyOrSale.BuyOrder) converts the char to its
            // one-character string, finds it here and returns the STR_DICT_BUYORDER text.
            m_dicts.Add(DictNoBS, dic);

            // Buy/sell and open/close codes share one map, so every BuyOrSale and OpenCloseFlag
            // char used here must differ; a clash would make Add throw while the type is being
            // initialized.
            dic = new Dictionary<string, string>()
                      {
                          {((char) BuyOrSale.BuyOrder).ToString(),  ResourceHelper.LoadString("STR_DICT_BUYORDER")}, 
                          {((char) BuyOrSale.SaleOrder).ToString(), ResourceHelper.LoadString("STR_FUTURE_SALESINGLE")}, 
                          {((char)OpenCloseFlag.OpenPosition).ToString(),ResourceHelper.LoadString("STR_DICT_OPENPOSITION")},
                          {((char)OpenCloseFlag.CloseHold).ToString(),ResourceHelper.LoadString("STR_DICT_CLOSEHOLD")},
                          {((char)OpenCloseFlag.ForceClose).ToString(),ResourceHelper.LoadString("STR_DICT_FORCECLOSE")}
                      };
            // The sale code here maps to STR_FUTURE_SALESINGLE, so the same char gives different
            // text under DictNoDirection than under DictNoBS.
            m_dicts.Add(DictNoDirection, dic);

            // Keys are the first five EntrustProp string values, so a hedge code is found only
            // when it equals one of those strings.
            dic = new Dictionary<string, string>()
                      {
                          {EntrustProp.LimitOrder,  ResourceHelper.LoadString("STR_DICT_OPPOSITE")}, 
                          {EntrustProp.MarketOrder, ResourceHelper.LoadString("STR_DICT_SPECULATION")},
                          {EntrustProp.StopLossOrder,ResourceHelper.LoadString("STR_DICT_HEDGE")},
                          {EntrustProp.StopProfitOrder,ResourceHelper.LoadString("STR_DICT_MARKETMAKING")},
                          {EntrustProp.LimitLossOrder,ResourceHelper.LoadString("STR_FAST_HEDGING")}
                      };
            // Anything beyond these five keys displays as unknown.
            m_dicts.Add(DictNoHedgeType, dic);

            // Combination types are keyed by the WeaveType member cast to char, following the same
            // pattern as the buy/sell map.
            dic = new Dictionary<string, string>()
                      {
                          {((char) WeaveType.Spread).ToString(),  ResourceHelper.LoadString("STR_DICT_SPREAD")}, 
                          {((char) WeaveType.Straddle).ToString(), ResourceHelper.LoadString("STR_DICT_STRADDLE")}, 
                          {((char)WeaveType.Synthesize).ToString(),ResourceHelper.LoadString("STR_DICT_SYNTHESIZE")},
                          {((char)WeaveType.Covered).ToString(),ResourceHelper.LoadString("STR_DICT_COVERED")},
                          {((char)WeaveType.Combo).ToString(),ResourceHelper.LoadString("STR_DICT_COMBO")},
                          {((char)WeaveType.Option).ToString(),ResourceHelper.LoadString("STR_DICT_OPTION")},
                      };
            // Six entries, one per WeaveType member listed; other WeaveType values are not mapped.
            m_dicts.Add(DictNoWeaveType, dic);

            // Only "1", "3" and "4" are present, so a volume condition of "2" resolves to the
            // unknown label.
            dic = new Dictionary<string, string>()
                      {
                          {"1", ResourceHelper.LoadString("STR_DICT_VOLUMETOTAL")}, 
                          {"3",ResourceHelper.LoadString("STR_DICT_VOLUMEALL")},
                          {"4",ResourceHelper.LoadString("STR_DICT_VOLUMEANY")}
                      };
            // Stored under DictNoVolumeCondition, 250023.
            m_dicts.Add(DictNoVolumeCondition, dic);

            // Force-close reasons mix BuyOrSale chars with the digit strings "1" to "9" in one
            // map, so the BuyOrSale chars must not equal any of those digits or construction
            // fails.
            dic = new Dictionary<string, string>
                      {
                          {((char)BuyOrSale.BuyOrder).ToString(), ResourceHelper.LoadString("STR_FORCE_BUY") },
                          {((char)BuyOrSale.SaleOrder).ToString(),ResourceHelper.LoadString("STR_FORCE_SALE")},
                          {"1",ResourceHelper.LoadString("STR_FORCE_LIMIT_LOSS")},
                          {"2",ResourceHelper.LoadString("STR_FORCE_MARGIN_HEAVY")},
                          {"3",ResourceHelper.LoadString("STR_FORCE_PRICE_CHG")},
                          {"4",ResourceHelper.LoadString("STR_FORCE_CHG_FLUC")},
                          {"5",ResourceHelper.LoadString("STR_FORCE_UNCHG_FLUC")},
                          {"6",ResourceHelper.LoadString("STR_FORCE_DEALY_RATIO")},
                          {"7",ResourceHelper.LoadString("STR_FORCE_INRECK_POSI_CVO")},
                          {"8",ResourceHelper.LoadString("STR_FORCE_ILLEGAL_DATA")},
                          {"9",ResourceHelper.LoadString("STR_FORCE_OTHER")}
                      };
            // Note the field name prefix is DicNo rather than DictNo; callers must use
            // DicNoForceReason as spelled.
            m_dicts.Add(DicNoForceReason, dic);

            // Mixes ExchangeId chars with literal keys such as "1", "C", "T" and the two-character
            // "8C"; every key must be unique across both kinds, and several different keys share
            // one label, e.g. "5", "6" and SHFE-style codes resolve to Shanghai text.
            dic = new Dictionary<string, string>
                      {
                          {((char)ExchangeId.HGE).ToString(),ResourceHelper.LoadString("STR_FUTURE_GOLD")},
                          {((char)ExchangeId.SGE).ToString(),ResourceHelper.LoadString("STR_FUTURE_SILVER")},
                          {"1",ResourceHelper.LoadString("STR_SHANGHAI_FUTURE")},
                          {"2",ResourceHelper.LoadString("STR_DALIAN_FUTURE")},
                          {"C",ResourceHelper.LoadString("STR_DALIAN_FUTURE_NEW")},
                          {"5",ResourceHelper.LoadString("STR_SHANGHAI_FUTURE_NEW")},
                          {"T",ResourceHelper.LoadString("STR_ZHENGZHOU_FUTURE")},
                          {"6",ResourceHelper.LoadString("STR_SHANGHAI_FUTURE_NEW")},
                          {"7",ResourceHelper.LoadString("STR_DALIAN_FUTURE_NEW")},
                          {"8",ResourceHelper.LoadString("STR_ZHENGZHOU_FUTURE_NEW")},
                          {"8C",ResourceHelper.LoadString("STR_ZHENGZHOU_FUTURE_NEW")},
                          {((char)ExchangeId.XHE).ToString(),ResourceHelper.LoadString("STR_TRAVEL_XUZHENG")},
                          {((char)ExchangeId.WH).ToString(),ResourceHelper.LoadString("STR_TRAVEL_WHE")},
                          {((char)ExchangeId.WHE).ToString(),ResourceHelper.LoadString("STR_TRAVEL_WHE")},
                          {((char)ExchangeId.SE).ToString(),ResourceHelper.LoadString("STR_TRAVEL_SHME")},
                          {((char)ExchangeId.SHFE).ToString(),ResourceHelper.LoadString("STR_SHANGHAI_FUTURE")},
                          {((char)ExchangeId.DCE).ToString(),ResourceHelper.LoadString("STR_DALIAN_FUTURE_NEW")},
                          {((char)ExchangeId.CFFEX).ToString(),ResourceHelper.LoadString("STR_ZERO_FUTURE")},
                          {((char)ExchangeId.SICE).ToString(), ResourceHelper.LoadString("STR_SICE")},
                          {((char)ExchangeId.TE).ToString(), ResourceHelper.LoadString("STR_TRAVEL_TIANSHE")},
                          {((char)ExchangeId.CZCE).ToString(), ResourceHelper.LoadString("STR_ZZE")},
                          {((char)ExchangeId.CE).ToString(), ResourceHelper.LoadString("STR_TRAVEL_CHANGSHA_FUTURE")},
                          {((char)ExchangeId.FDCE).ToString(), ResourceHelper.LoadString("STR_TRAVEL_FUTURE_MANAGE_OFFICE") },
                          {((char)ExchangeId.FCE).ToString(), ResourceHelper.LoadString("STR_TRAVEL_FO")},
                          {((char)ExchangeId.FG).ToString(), ResourceHelper.LoadString("STR_TRAVEL_FO")},
                          {((char)ExchangeId.SHSE).ToString(), ResourceHelper.LoadString("STR_TRAVEL_SHHOSPITAL")},
                          {((char)ExchangeId.SSE).ToString(), ResourceHelper.LoadString("STR_TRAVEL_SSE")},
                          {((char)ExchangeId.SZSE).ToString(), ResourceHelper.LoadString("STR_TRAVEL_SZSE")},
                          {((char)ExchangeId.CSRCSZ).ToString(), ResourceHelper.LoadString("STR_TRAVEL_SZCSRC")},
                          {((char)ExchangeId.CSRCSH).ToString(),ResourceHelper.LoadString("STR_TRAVEL_SHCSRC")},
                          {((char)ExchangeId.NEEQ).ToString(), ResourceHelper.LoadString("STR_TRAVEL_NEEQ")},
                          {((char)ExchangeId.ALL).ToString(), ResourceHelper.LoadString("STR_TRAVEL_ALL_EXCHANGE")},
                          {((char)ExchangeId.CHEM).ToString(), ResourceHelper.LoadString("STR_TRAVEL_CHEM")},
                          {((char)ExchangeId.TT).ToString(), ResourceHelper.LoadString("STR_TRAVEL_TT")}
                      };
            // Because "8C" is two characters, it can only be matched when the caller passes a
            // string; a char key can never produce it.
            m_dicts.Add(DicNoExchangeType, dic);

            // Hold and MarketHold share one label, as do Freeze and MarketFreeze, so the display
            // text does not tell the market variants apart.
            dic = new Dictionary<string, string>
                      {
                          {((char)HoldType.Hold).ToString(),ResourceHelper.LoadString("STR_DICT_HOLD")},
                          {((char)HoldType.Freeze).ToString(),ResourceHelper.LoadString("STR_DICT_FREEZE")},
                          {((char)HoldType.MarketHold).ToString(),ResourceHelper.LoadString("STR_DICT_HOLD")},
                          {((char)HoldType.MarketFreeze).ToString(),ResourceHelper.LoadString("STR_DICT_FREEZE")},
                      };
            // Four keys, which requires the four HoldType chars to be distinct.
            m_dicts.Add(DicNoHoldType, dic);

            // Only Call and Put are mapped.
            dic = new Dictionary<string, string>
                      {
                          {((char)OptionsType.Call).ToString(),ResourceHelper.LoadString("STR_DICT_CALLOPTION")},
                          {((char)OptionsType.Put).ToString(),ResourceHelper.LoadString("STR_DICT_PUTOPTION")},
                      };
            // Stored under DicNoOptionType, 36001.
            m_dicts.Add(DicNoOptionType, dic);


            // Command status codes are keyed by the CmdStatus member cast to char; the three
            // states map to not-run, running and done labels.
            dic = new Dictionary<string, string>
                      {
                          { ((char)CmdStatus.Idle ).ToString(), ResourceHelper.LoadString("STR_DICT_CMD_NO_RUN") },
                          { ((char)CmdStatus.Running).ToString(), ResourceHelper.LoadString("STR_DICT_CMD_RUNNING") },
                          { ((char)CmdStatus.Finish).ToString(), ResourceHelper.LoadString("STR_DICT_CMD_DONE") },
                      };
            // MtDictNoCmdStatus is negative, which keeps these program-defined maps apart from the
            // positive numbers used for the other dictionaries.
            m_dicts.Add(MtDictNoCmdStatus, dic);


            // StrategyStatus is the alias declared at the top for MtStrategyStatus; all eleven
            // members listed must cast to distinct chars.
            dic = new Dictionary<string, string>
                      {
                          { ((char)StrategyStatus.Wait).ToString(), ResourceHelper.LoadString("STR_DICT_STRATEGY_WAIT") },
                          { ((char)StrategyStatus.Run).ToString(), ResourceHelper.LoadString("STR_DICT_STRATEGY_RUN") },
                          { ((char)StrategyStatus.AllRead).ToString(), ResourceHelper.LoadString("STR_DICT_STRATEGY_READ") },
                          { ((char)StrategyStatus.Gather).ToString(), ResourceHelper.LoadString("STR_DICT_STRATEGY_GATHER") },
                          { ((char)StrategyStatus.Close).ToString(), ResourceHelper.LoadString("STR_DICT_STRATEGY_CLOSE") },
                          { ((char)StrategyStatus.Backup).ToString(), ResourceHelper.LoadString("STR_DICT_STRATEGY_BACKUP") },
                          { ((char)StrategyStatus.BackupState).ToString(), ResourceHelper.LoadString("STR_DICT_STRATEGY_BACKUPSTATE") },
                          { ((char)StrategyStatus.BackupDis).ToString(), ResourceHelper.LoadString("STR_DICT_STRATEGY_BACKDIS") },
                          { ((char)StrategyStatus.Test).ToString(), ResourceHelper.LoadString("STR_DICT_STRATEGY_TEST") },
                          { ((char)StrategyStatus.Fulcan).ToString(), ResourceHelper.LoadString("STR_DICT_STRATEGY_DISCNT") },
                          { ((char)StrategyStatus.Error).ToString(), ResourceHelper.LoadString("STR_DICT_STRATEGY_ERROR") },
                      };
            // Last map added; after this m_dicts holds fifteen entries.
            m_dicts.Add(MtDictNoStrategyStatus, dic);
        }
        /// <summary>
        /// GetInstance 单实例
        /// </summary>
        /// <returns></returns>
        public static DataDictionary GetInstance()
        {
            // Returns the instance created during type initialization; every caller gets the same
            // object and the same maps.
            return m_dataDictionary;
        }

        /// <summary>
        /// 将数据字典返回为字符串
        /// </summary>
        /// <param name="dictNo"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetDisp<T>(int dictNo, T key)
        {
            // Starts empty so that an unknown dictionary number, where the inner lookup never
            // runs, still reaches the fallback below.
            string result = string.Empty;
            // Receives the inner map for dictNo when one exists.
            Dictionary<string, string> dic;
            // Dictionary.TryGetValue leaves dic null on failure, so it is only used inside this
            // branch.
            if (m_dicts.TryGetValue(dictNo, out dic))
            {
                // key.ToString() must match the stored key text: a char gives its one-character
                // string, and a null reference key throws NullReferenceException. A missing key
                // sets result to null rather than leaving it empty.
                dic.TryGetValue(key.ToString(), out result);
            }
            // Covers three cases in one check: dictionary not found (empty), key not found (null),
            // and a stored label that is itself null or empty.
            if (string.IsNullOrEmpty(result))
            {
                // Example: GetDisp(DictNoVolumeCondition, "2") finds the map but not the key,
                // result becomes null, and the STR_STR_DICT_UNKNOW text is returned instead.
                result = ResourceHelper.LoadString("STR_STR_DICT_UNKNOW");
            }
            // The result comes from one of the label lookups or the fallback resource, so callers
            // can display it directly without their own null check.
            return result;

        }
    }
}
