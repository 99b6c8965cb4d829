/*
 * Gathers the trading client's shared codes in one place: single-character flags for direction,
 * offset, order type, status and trigger; string codes for exchanges, strategies and message
 * subscription keys; and adapter and order-command identifiers. Most values are const fields, so
 * their values are compiled into each caller, and a changed value reaches a caller only when that
 * caller is rebuilt. Many groups reuse the same characters ('1' is BUY, OPEN, CALL, Hedge, STOP
 * and more), so a code means something only next to the field it came from. A few static helpers
 * turn codes into display text: fixed strings for directions and string triggers, and
 * DescriptionAttribute text for trigger enums.
 */
using System;
using System.Windows;


namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Has no instance state: every member is a constant, a static readonly field, a static method
    /// or the nested enum, so it is used through the type name.
    /// </summary>
    public class ConstDefine
    {
        /// <summary>
        /// Members take the numeric value of their characters, so Trade is 48 and Quote is 49,
        /// while None is 0 and not '0'; a char code turns into a member by a cast, e.g.
        /// (SystemEffect)'1' is Quote.
        /// </summary>
        public enum SystemEffect
        {
            Trade = '0',
            Quote = '1',
            Cmd = '2',
            Span_Day = '3',
            HQANDTRANSACTION_AVAILABLE = '4',//行情与交易均可用
            /// <summary>
            /// Because 0 is the enum default, an unset SystemEffect field reads as None rather than
            /// as Trade.
            /// </summary>
            None = 0
        }
        /// <summary>
        /// Versions are compared as text, so only the exact string "104" matches, not "1.0.4" or
        /// the number 104.
        /// </summary>
        public const string SYSTEM_VERSION_104 = "104";                //1.0.4版本服务端(带交易员策略)
        public const string H5 = "h5";                           //设置H5的类型为h5
        public const string Futu = "futu";                           //设置期货的类型为futu
        public const string Secu = "secu";                           //设置股票的类型为secu
        public const string Sopt = "sopt";                           //设置期权的类型为期权

        /// <summary>
        /// STOP shares '1' with INFUND and END shares '2' with OUTFUND, so these flags can be told
        /// apart only by the field that holds them.
        /// </summary>
        public const char INFUND = '1';                          //流入
        public const char OUTFUND = '2';                         //流出
        public const char START = '0';                           //启用
        public const char STOP = '1';                            //结束
        public const char END = '2';                             //结束

        /// <summary>止损止盈</summary> 
        //止损线压力线
        public const string PressureLine = "PressureLine";
        public const string SupportingLine = "SupportingLine";

        //跌破涨停线跳转,涨破跌停线跳转
        public const string TopThroughLine = "TopThroughLine";
        public const string DownThroughLine = "DownThroughLine";
        public const string ProfitLine = "ProfitLine";
        public const string StopLine = "StopLine";

        //触发类型
        public const char Condition = '0'; //条件
        /// <summary>
        /// Stop and STOP are distinct members, since C# names are case-sensitive, yet both hold
        /// '1'.
        /// </summary>
        public const char Stop = '1';      //停损

        //买卖方向
        public const char BUY = '1';     //买入
        public const char SALE = '2';    //卖出
        public const char UnKnowKp = '3';//未知
        /// <summary>
        /// Maps only BUY ('1') to "买入" and SALE ('2') to "卖出"; UnKnowKp ('3'), '\0' and any other
        /// character keep the starting "未知", so no input throws.
        /// </summary>
        public static string GetDirectionStr(char entrustBS)
        {
            string strBs = "未知";
            if (entrustBS == ConstDefine.BUY)
            {
                strBs = "买入";
            }
            else if (entrustBS == ConstDefine.SALE)
            {
                strBs = "卖出";
            }
            return strBs;
        }
        /// <summary>触发方式台阶类型</summary> 
        public const string GreaterOrEqual = ">=";      //大于等于
        public const string LessOrEqual = "<=";         //小于等于
        public const string Greater = ">";              //大于
        public const string Less = "<";                 //小于
        /// <summary> 插入 和 更改操作方式 </summary> 
        public const char INSERT = '1'; //插入
        public const char DRAW = '2';   //更改

        public const char USER = '1';
        public const char UNIT = '2';
        public const char UNORDER = '3';
        public const char TRADE = '4';
        public const char ALL = '5';

                //成交方式
        public const char Buy_Buy = 'a';                         //开开
        /// <summary>
        /// The trade codes 'a' to 'd' are the same characters as Open_Open to Close_Close below, so
        /// Buy_Sell and Open_Close hold equal values.
        /// </summary>
        public const char Buy_Sell = 'b';                        //开平
        public const char Sell_Buy = 'c';                        //平开
        public const char Sell_Sell = 'd';                       //平平

        //联动单
        public const char CrossPeriod = '1';
        public const char CrossBreed = '2';
        /// <summary>
        /// Here Exchange is a char constant '3' for the linked-order group, unrelated in type to
        /// the string exchange codes such as SH further down.
        /// </summary>
        public const char Exchange = '3';
        public const char UnType = '4';

        /// <summary>
        /// SystemFlag
        /// </summary >
        /// <summary> 报单 开平</summary >
        public const char OPEN = '1';         //开仓
        public const char CLOSE = '2';        //平仓
        /// <summary>
        /// CLOSE_POSITIONCOMB is '6' though it is declared before Deliver; by value the offset
        /// codes run '1' to '6' without gaps: OPEN, CLOSE, Deliver, CLOSETODAY, CLOSETODAYAOld,
        /// CLOSE_POSITIONCOMB.
        /// </summary>
        public const char CLOSE_POSITIONCOMB = '6';        //平仓
        public const char Deliver = '3';      //交割
        public const char CLOSETODAY = '4';   //平当日
        public const char CLOSETODAYAOld = '5';   //平昨仓优先
        /// <summary>
        /// OrderAction
        /// </summary>
        public const char None = '\0';                                       //无 
        /// <summary>
        /// None is '\0', the default of char, so a char field that was never set compares equal to
        /// None; the automatic actions use the letters 'A' to 'D'.
        /// </summary>
        public const char Auto = 'A';                                        //自动撤单
        public const char Auto_Before_Close = 'B';                           //收盘前自动撤单
        public const char Auto_Forbid_CloseToday = 'C';                      //禁止当日平仓(撤单前使用)
        public const char Auto_Forbid_Close = 'D';                           //禁止开平  (撤单前使用)
        /// <summary>
        /// CalcAutoType
        /// </summary>
        //计算自动CalcAutoType 1-单账户下单 2-双账户下单 3-三账户下单
        public const char CalcAutoType_Single = '1';
        public const char CalcAutoType_BothClose = '2';
        public const char CalcAutoType_All = '3';

        //开平方式        
        public const char Open_Open = 'a';        //开开
        public const char Open_Close = 'b';       //开平
        public const char Close_Open = 'c';       //平开
        public const char Close_Close = 'd';      //平平

        //LockState
        public const char Lock = '1';
        public const char UnLock = '2';

        //期权委托保证金内置计算市值方式
        public const char OutValue = '0';
        /// <summary>
        /// OutValue is '0' and the next three run '1' to '3', with UnKnow at '2' between InValue
        /// and Average rather than last.
        /// </summary>
        public const char InValue = '1';
        public const char UnKnow = '2';
        public const char Average = '3';


        /// <summary>
        /// Two encodings of option side live side by side: CALL and PUT use '1' and '2', while
        /// CallOptions and PutOptions use 'C' and 'P', so a side must be checked against the set
        /// its field uses.
        /// </summary>
        public const char CALL = '1';      //期权认购
        public const char PUT = '2';       //期权认沽
        public const char CallOptions = 'C';                               //OptionFlag 看涨期权
        public const char PutOptions = 'P';                                //OptionFlag 看跌期权
        public const char Execute = '1';                                   //是否执行期权 是
        public const char Abandon = '0';                                   //否

        /// <summary>
        /// These bare validity words are the same suffixes that end several OrderCommandStr codes,
        /// e.g. "L" plus OrderCommandFOKStr gives "LFOK", the value of HS_CT_LimitFOK.
        /// </summary>
        public const string OrderCommandGFDStr = "GFD";
        public const string OrderCommandFOKStr = "FOK";
        public const string OrderCommandFAKStr = "FAK";

        public const char FollowType_GDJ = '0';                   //高抛价
        public const char FollowType_DSJ = '1';                   //低伺价
        public const char FollowType_SBJ = '2';                   //随行买价
        public const char FollowType_SCJ = '3';                   //随行卖价

        //委托类型
        public const char Speculation = '0';        //投机       ---->普通委托
        public const char Hedge = '1';              //对冲
        public const char Arbitrage = '2';          //套利
        /// <summary>
        /// Speculation is '0' and Covered is '4', and no constant here holds '3', so a '3' read
        /// into this field matches none of them.
        /// </summary>
        public const char Covered = '4';            //备兑

        //报单类型
        public const char WeaveType0 = '0';               //    基本定单
        /// <summary>
        /// Order-type codes run '0' to '9' and then letters; each WeaveTypeX pairs by its suffix
        /// with the WeaveTypeXStr text below, so adding a type means adding both members.
        /// </summary>
        public const char WeaveType1 = '1';               //    套利定单
        public const char WeaveType2 = '2';               //    组合定单
        public const char WeaveType3 = '3';               //    批量定单
        public const char WeaveType4 = '4';               //    期权执行申请定单
        public const char WeaveType5 = '5';               //    双边报价定单
        public const char WeaveType6 = '6';		          //    移仓订单
        public const char WeaveType7 = '7';               //    跨期套利
        public const char WeaveType8 = '8';               //    跨品种套利
        public const char WeaveType9 = '9';               //    期权垂直买权套利
        public const char WeaveTypeA = 'A';               //    期权垂直卖权套利
        public const char WeaveTypeB = 'B';               //    期权水平买权套利
        public const char WeaveTypeC = 'C';               //    期权水平卖权套利
        public const char WeaveTypeD = 'D';               //    期权跨式套利
        public const char WeaveTypeE = 'E';               //    期权宽跨式套利
        public const char WeaveTypeF = 'F';               //    期权转换CNV
        public const char WeaveTypeG = 'G';               //    期权三期跨期套利SPZ
        public const char WeaveTypeH = 'H';               //    期权期货保护PRT
        /// <summary>
        /// The letters are declared in the order I, L, K, J, so pair them by suffix, not by
        /// position: WeaveTypeK ('K') goes with WeaveTypeKStr "买入期货期权".
        /// </summary>
        public const char WeaveTypeI = 'I';              /// 同合约对锁
        public const char WeaveTypeL = 'L';               //  卖出期货期权
        public const char WeaveTypeK = 'K';               //  买入期货期权
        public const char WeaveTypeJ = 'J';              /// 期权日历价差


        /// <summary>
        /// Display texts for the order types above; a code's text is the member whose name is that
        /// code's name plus Str.
        /// </summary>
        public const string WeaveType0Str = "基本定单";
        public const string WeaveType1Str = "套利定单";
        public const string WeaveType2Str = "组合定单";
        public const string WeaveType3Str = "批量定单";
        public const string WeaveType4Str = "期权执行申请定单";
        public const string WeaveType5Str = "双边报价定单";
        public const string WeaveType6Str = "移仓订单";
        public const string WeaveType7Str = "跨期套利";
        public const string WeaveType8Str = "跨品种套利";
        public const string WeaveType9Str = "期权垂直买权套利";
        public const string WeaveTypeAStr = "期权垂直卖权套利";
        public const string WeaveTypeBStr = "期权水平买权套利";
        public const string WeaveTypeCStr = "期权水平卖权套利";
        public const string WeaveTypeDStr = "期权跨式套利";
        public const string WeaveTypeEStr = "期权宽跨式套利";
        public const string WeaveTypeFStr = "期权转换CNV";
        public const string WeaveTypeGStr = "期权三期跨期套利SPZ";
        public const string WeaveTypeHStr = "期权期货保护PRT";
        public const string WeaveTypeIStr = "同合约对锁";
        public const string WeaveTypeLStr = "卖出期货期权";
        public const string WeaveTypeKStr = "买入期货期权";
        public const string WeaveTypeJStr = "期权日历价差";

        //委托状态
        public const char NoReport = '0';
        /// <summary>
        /// Status codes run '0' to '9', then 'C' and 'D'; 'A' and 'B' have no status constant, and
        /// 'C' and 'D' also equal WeaveTypeC and WeaveTypeD.
        /// </summary>
        public const char WaitReport = '1';
        public const char Report = '2';
        public const char ReportWaitWithDraw = '3';
        public const char PartBusinWithDraw = '4';
        public const char PartWithDraw = '5';
        public const char WithDraw = '6';
        public const char PartBusin = '7';
        public const char Business = '8';
        public const char Blank = '9';
        public const char Reporting = 'C';
        public const char WithDrawBlank = 'D';

        ///<summary>
        ///敞口委托相关常量
        ///</summary>
        public const double PRECISION = 1E-6f;                              // 归零精度,即数值在[-PRECISION,PRECISION]内的都视为0.


        /// <summary>
        /// Exchange codes are strings: the two stock markets use "1" and "2", futures use "F" plus
        /// one character ("F1" to "F6", then "FA" to "FG" without "FF"), SGE uses "C1", and SELF
        /// marks the self-selected list rather than an exchange.
        /// </summary>
        public const string SELF = "Self";     //自选
        public const string SH = "1";          //上海证券交易所
        public const string SZ = "2";          //深圳证券交易所
        public const string CZCE = "F1";         //郑州期货交易所
        public const string DCE = "F2";          //大连期货交易所
        public const string SHFE = "F3";         //上海期货交易所
        public const string CFFEX = "F4";        //中金期货交易所
        public const string INE = "F5";          //上海国际能源中心
        public const string OP = "F6";           //期权市场
        public const string CME = "FA";          //芝商所
        public const string CBOT = "FB";         //芝加哥交易所
        public const string NYMEX = "FC";        //纽约商交所、纽约商业交易
        public const string HKEX = "FD";         //香港交易所
        public const string LME = "FE";          //伦敦金属交易所
        public const string SGX = "FG";          //新加坡交易所
        public const string SGE = "C1";         //上海黄金交易所

        /// <summary>
        /// 上海期权交易
        /// </summary>
        public const string SHOP = "10";         //上海期权交易
        /// <summary>
        /// 深圳证券交易所期权
        /// </summary>
        public const string SZOP = "20";         //深圳证券交易所期权

        public const string CombCode = "combcode";
        public const string UserComb = "UserComb";

        /// <summary>
        /// Declared static readonly rather than const because a Tuple cannot be a compile-time
        /// constant; Item1 "T_ALL" is the code and Item2 "全部" its text, and every reader shares
        /// this one immutable instance.
        /// </summary>
        public static readonly Tuple<string, string> AllField = new Tuple<string, string>("T_ALL", "全部");
        //交易所名
        public const string FoptType = "fopt";
        /// <summary>
        /// SoptType, FutuType and SecuType hold the same strings as Sopt, Futu and Secu above, so
        /// either name matches the same value; FoptType "fopt" has no counterpart there.
        /// </summary>
        public const string SoptType = "sopt";
    
        public const string FutuType = "futu";
        public const string SecuType = "secu";

        public const string SoptBuy = "认购";
        public const string SoptSale = "认沽";

        //仓位模式
        public const char Comb = '1';                                      // 组合合约
        public const char Split = '2';                                     // 拆分合约.

        //业务类型
        public const BusiType PBOXBUSi = BusiType.BusiPBox;                // 敞口
        public const BusiType SECUBUSi = BusiType.BusiSecu;             // 现货
        public const BusiType FUTUBUSi = BusiType.BusiFutu;             // 期货
        /// <summary>
        /// FUNDBUSi is BusiType.BusiSecu, the same value as SECUBUSi, so a BusiType value alone
        /// cannot tell these two apart.
        /// </summary>
        public const BusiType FUNDBUSi = BusiType.BusiSecu;               // 杂项下单
        public const BusiType SOPTBUSi = BusiType.BusiSopt;             // 期权

        //命令委托单是否已经撤单
        public const string CmdOrdeUnDraw = "0";
        /// <summary>
        /// These withdraw states are strings, not chars, so they cannot be compared directly with
        /// the char status codes such as NoReport '0'.
        /// </summary>
        public const string CmdOrdeDrawing = "1";

        //核心数据订阅字段
        public const string SubReqQueryKLine = "SubReqQueryKLine";
        //行情服务中心订阅字段
        public const string SubKLineService = "SubKLineService";
        /// <summary>
        /// This value drops the Sub prefix ("KLineInfo"), as do SubCSBussiness ("CSBussiness") and
        /// SubPublicDataService ("PublicDataService"); use the constant itself rather than building
        /// a key from its name.
        /// </summary>
        public const string SubKLineInfo = "KLineInfo";
        //行情服务中心推送交易所K线
        public const string SubHQServerKline = "SubHQServerKline";
        //HQServer推送快照数据
        public const string SubHQSnapshot = "SubHQSnapshot";
        //CSCore查询品种相关信息
        public const string SubCSFutuQryMarInfo = "SubCSFutuQryMarInfo";
        //CSCore推送的流水
        public const string SubCSBussiness = "CSBussiness";
        //CSCore推送的报单
        public const string SubCSOrder = "SubCSOrder";
        //CSCore推送的报单统计
        public const string SubCSTradeUnitOrder = "SubCSTradeUnitOrder";
        //CSCore推送的持仓
        public const string SubCSAccountHold = "SubCSAccountHold";
        //CSCore推送的持仓统计
        public const string SubCSTradeUnitHold = "SubCSTradeUnitHold";
        //拆单委托中的头寸触发委托
        public const string SubProtfSTradeUnit = "SubProtfSTradeUnit";
        //服务中返回的查询对应产品中单个品种的敞口监控
        public const string SubProtfSProductTradeUnit = "SubProtfSProductTradeUnit";
        //服务中返回的查询对应产品中单个账户持仓
        public const string SubProtfSAccountProd = "SubProtfSAccountProd";
        //组合下单查询产品返回
        public const string SubProtfAllProdComb = "SubProtfAllProdComb";
        //查询产品统计详情
        public const string SubProtfProdComb = "SubProtfProdComb";
        //产品统计概览
        public const string SubProtfMonitor = "SubProtfMonitor";
        //账户统计详情
        public const string SubProtfAccountMonitor = "SubProtfAccountMonitor";
        //在UTDriver中查询到所有的固定价差表中
        public const string SubProtfAllDictArbIns = "SubProtfAllDictArbIns";
        //在UTDriver中查询对应产品分账户统计在固定价差表中
        public const string SubProtfDictArbIns = "SubProtfDictArbIns";
        //查询产品头寸策略等（UTDriver）
        public const string SubProtfTradeDataService = "SubProtfTradeDataService";
        //敞口与其他订阅模块间的交互
        public const string SubPBoxContext = "SubPBoxContext";
        //核心数据订阅字段
        public const string SubCoreDataService = "SubCoreDataService";
        //public行情订阅字段
        public const string SubPublicDataService = "PublicDataService";
        //交易应用客户端与交易服务端交互字段
        public const string SubClientService = "SubClientService";
        //业务分析统计模块间通信字段
        public const string SubBusinessContext = "SubBusinessContext";
        //成交流水
        public const string SubQryOrderVM = "SubQryOrderVM";                 //查询委托,查询挂单灯号亮灭
        /// <summary>
        /// From here to the end of the group, each key's string equals its constant's name.
        /// </summary>
        public const string SubQryGuaDanVM = "SubQryGuaDanVM";
        public const string SubOrderInsertVM = "SubOrderInsertVM";
        public const string SubOrderQryBusinessVM = "SubOrderQryBusinessVM";
        public const string SubQryHoldVM = "SubQryHoldVM";                   //查询持仓数据
        public const string SubConditionVM = "SubConditionVM";               //条件单
        public const string SubArbMonitorVM = "SubArbMonitorVM";             //套利单
        public const string SubCommandService = "SubCommandService";         //命令
        public const string SubManualWithdraw = "SubManualWithdraw";         //人工干预
        public const string SubConbineTradeVM = "SubConbineTradeVM";         //批量下单
        //K线订阅最大合约数为5
        public const uint MaxKDataCount = 5;
        public const int KTradeId = -10004;

        //下单模式
        public const int ModeAggressive = 1;
        public const int ModePassive = 2;

        //价格类型
        public const char SPTypeLimit = '1';
        /// <summary>
        /// Price types run '1' to '5'; the tolerance variants of market and queue are '3' and '5',
        /// each one above its plain form.
        /// </summary>
        public const char SPTypeMarket = '2';
        public const char SPTypeMarketTolerance = '3';
        public const char SPTypeQueue = '4';
        public const char SPTypeQueueTolerance = '5';

        /// <summary>
        /// Compares with string ==, which is ordinal and case-sensitive, so "condition", null or
        /// any unknown key falls through to the starting "无", just as TriggerNone does; the
        /// returned texts repeat the TriggerXStr constants below, so a changed text must be changed
        /// in both places.
        /// </summary>
        public static string GetTriggerTypeStr(string triggerType)
        {
            string strTrigger = "无";
            if (triggerType == TriggerNone)
            {
                strTrigger = "无";
            }
            else if (triggerType == TriggerCondition)
            {
                strTrigger = "条件单";
            }
            else if (triggerType == TriggerLoopOrder)
            {
                strTrigger = "循环单";
            }
            else if (triggerType == TriggerGrid)
            {
                strTrigger = "网格策略";
            }
            else if (triggerType == TriggerLossOrder)
            {
                strTrigger = "止损盈单";
            }
            return strTrigger;
        }
        /// <summary>
        /// 下单触发方式的显示文字 (the member's description).
        /// </summary>
        public static string GetTriggerTypeStr(OrderTriggerType triggerType)
        {
            // Both enum overloads share one reflection lookup, so their texts come from the
            // DescriptionAttribute on each enum member rather than from constants here.
            return EnumDescription(triggerType);
        }

        /// <summary>
        /// 条件单触发价格类型的显示文字 (the member's description).
        /// </summary>
        public static string GetTriggerTypeStr(ConditionTriggerTypeEnum triggerType)
        {
            return EnumDescription(triggerType);
        }

        /// <summary>
        /// Looks up the public static field whose name is value.ToString() and returns its first
        /// DescriptionAttribute text, falling back to ToString; value cannot be null here because
        /// both callers pass boxed enum values.
        /// </summary>
        private static string EnumDescription(Enum value)
        {
            // ToString gives the member name for a defined value, so GetField finds it; an
            // undefined value such as a member cast from 99 gives "99", no field matches, and the
            // method returns "99".
            var field = value.GetType().GetField(value.ToString());
            // The false argument reads only attributes declared on the field itself; a member
            // without a description yields an empty array, so the Length check picks the ToString
            // fallback.
            var attrs = field == null ? null : (System.ComponentModel.DescriptionAttribute[])field.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
            return attrs != null && attrs.Length > 0 ? attrs[0].Description : value.ToString();
        }

        /// <summary>
        /// 提示信息中名称与数值之间的分隔
        /// </summary>
        public const string MsgTipStr = "：";

        /// <summary>策略首选-触发器</summary>
        public const string TriggerNone = "None";
        /// <summary>
        /// These are the keys the string overload of GetTriggerTypeStr compares against; each
        /// TriggerX pairs with a TriggerXStr text, while CombNameStr has no key of its own.
        /// </summary>
        public const string TriggerCondition = "Condition";
        public const string TriggerLoopOrder = "LoopOrder";
        public const string TriggerGrid = "Grid";
        public const string TriggerLossOrder = "LossOrder";
        public const string TriggerNoneStr = "无";
        public const string TriggerConditionStr = "条件单";
        public const string TriggerLoopOrderStr = "循环单";
        public const string TriggerGridStr = "网格策略";
        public const string TriggerLossOrderStr = "止损盈单";
        public const string CombNameStr = "组合策略";

        //委托工具，策略类型，StrategyAtom.Strategy
        public const string StrategyKeyComb = "Strategy_Comb";//组合接口
        public const string StrategyKeyBatch = "Strategy_Batch";
        public const string StrategyKeyIceberg = "Strategy_Iceberg";
        /// <summary>
        /// Values do not follow one pattern: StrategyKeyGroup is "GroupExecuter" without the
        /// "Strategy_" prefix of the three above, and StrategyStopLoss holds "COMMON", so always
        /// compare against the constants.
        /// </summary>
        public const string StrategyKeyGroup = "GroupExecuter";
        public const string StrategyStopLoss = "COMMON";
        public const string StrategyCondition = "CONDITION";
        public const string StrategySTOP = "STOP"; //止损止盈策略，和止损单不是一回事

        //批量撤单成交标志
        public const char TabConfirmFlag = '1';

        /// <value>
        /// 交易接口调用返回值
        ///	#define RET_OK       0   /* I/O succeeded */
        /// </value> 
        public const int RET_OK = 0;

        /// <value>密码类型</value> 
        public const char PassWordTypeFund = '1';
        public const char PassWordTypeTrade = '2';
    }

    /// <value>
    /// 交易接口驻留程序标识定义
    /// </value> 
    public class TraderAdapterID
    {
        /// <summary>
        /// Each trading adapter identifier is a distinct string starting with "adpt_"; string
        /// equality is case-sensitive, so values such as "adpt_HSuft4tradeApi" must match letter
        /// for letter.
        /// </summary>
        public const string AdptID_HS = "adpt_HSTradeApi";              //宏汇下单模块标识
        public const string AdptID_HSFUTU = "adpt_HSFutuTraderApi";     //宏汇期货下单模块标识
        public const string AdptID_HSOPT = "adpt_HSOptTraderApi";       //宏汇期权下单模块标识
        public const string AdptID_CTP = "adpt_CTPTradeApi";            //CTP下单模块标识
        public const string AdptID_KCBPOPT = "adpt_KCBPOptTraderApi";   //金仕达V5期权下单模块标识
        public const string AdptID_UFT4OPT = "adpt_HSuft4tradeApi";     //飞马
        public const string AdptID_HSU = "adpt_HSUApiTraderApi";        //宏汇U接口
        public const string AdptID_CTP2mini = "adpt_CTP2miniTradeApi";  //2.0CTP
        public const string AdptID_HSSecuFast = "adpt_HSSecuTradeApi";  //宏汇Fast股票接口
        public const string AdptID_KSG = "adpt_KSGTradeApi";            //恒生金仕达
        public const string AdptID_Rohon = "adpt_RHTradeApi";         //融航sse接口
    }

    /// <value>
    /// 行情接口驻留程序标识定义
    /// </value> 
    public class MDAdapterID
    {
        /// <summary>
        /// Shares member names such as AdptID_HS, AdptID_CTP and AdptID_KSG with TraderAdapterID
        /// but not their values, so the class name decides which identifier is read.
        /// </summary>
        public const string AdptID_HS = "adpt_HSMdApi";                 //宏汇行情模块标识
        public const string AdptID_HSFUTU = "adpt_HSFutuMdApi";         //宏汇期货行情模块标识
        public const string AdptID_HSOPT = "adpt_HSOptMdApi";           //宏汇期权行情模块标识
        public const string AdptID_CTP = "adpt_CTPMdApi";               //CTP行情　模块标识
        public const string AdptID_H5 = "adpt_H5sdkMdApi";              //H5期货行情　模块标识
        public const string AdptID_HSU = "adpt_HSUApiMdApi";            //宏汇U接口行情
        public const string AdptID_CTP2mini = "adpt_CTP2miniMdApi";     //CTP2.0小接口行情
        public const string AdptID_NSQ = "adpt_HSNSQApi";					//宏汇NSQ
        public const string AdptID_KSG = "adpt_KSGMdApi"; //金仕达
    }

    /// <value>
    /// A 模式下单命令状态字段
    /// </value> 
    public class OrderCommandStr
    {
        // A 模式下命令字段标值读取
        public const string HS_CT_Limit = "L";
        /// <summary>
        /// Codes start with "L" for limit or "M" for market, followed by a suffix such as FOK, FAK,
        /// FAKV, LOS, PFT or TL; the M5 and M1 forms put a digit before the suffix, e.g. "M5FAK".
        /// </summary>
        public const string HS_CT_LimitFOK = "LFOK";
        public const string HS_CT_LimitFAK = "LFAK";
        public const string HS_CT_LimitFAKV = "LFAKV";
        public const string HS_CT_LimitStopLoss = "LLOS";
        public const string HS_CT_LimitStopProfit = "LPFT";
        /// <summary>
        /// Plain "M" has no suffix and every market code also begins with "M", so it must be tested
        /// by full equality, never by prefix; the same holds for "L".
        /// </summary>
        public const string HS_CT_Market = "M";//最优五档即依次即时成交剩余转限价
        public const string HS_CT_MarketFOK = "MFOK";
        public const string HS_CT_MarketFAK = "MFAK";
        public const string HS_CT_MarketFAKV = "MFAKV";
        public const string HS_CT_MarketStopLoss = "MLOS";
        public const string HS_CT_MarketStopProfit = "MPFT";
        public const string HS_CT_MarketToLimit = "MTL";
        public const string HS_CT_Market5FAK = "M5FAK";
        public const string HS_CT_Market5ToLimit = "M5TL";
        public const string HS_CT_Market1ToLimit = "M1TL";
        public const string HS_CT_Market1FAK = "M1FAK";
        public const string HS_CT_Market1FOK = "M1FOK";
        /// <summary>
        /// "MSTL" differs from HS_CT_MarketToLimit "MTL" only by the inserted S.
        /// </summary>
        public const string HS_CT_MarketSelfToLimit = "MSTL";
    }
}
