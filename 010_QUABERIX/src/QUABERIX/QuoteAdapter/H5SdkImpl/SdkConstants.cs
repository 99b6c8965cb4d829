using Alnonex.H5.SDK;

namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
    /// <summary> 业务号 </summary>
    internal static class FunctionallyType
    {
        /// <summary> 行情远程调用 </summary>
        public const int REMOTE_CALL = 3;
    }

    /// <summary> H5消息用途（包类型） </summary>
    internal enum H5MessageUseType
    {
        REQUEST = 0,
        ANSWER = 1,
        PUSH = 2
    }

    /// <summary> 行情会话查找用的功能名 </summary>
    internal static class SdkQuoteFacade
    {
        public const string ID_H5SESSION_QUOTE = "H5SessionQuote";
    }

    /// <summary> 行情请求的功能号 </summary>
    internal static class QUABERIXQuoteFuncIDConst
    {
        internal static class GetFunc
        {
            /// <summary> 按偏移查询K线 </summary>
            public const int ID_FUNC_K_LINE_POSITON_AND_LENGTH = H5TagDef.H5SDK_MSG_CANDLE_BY_OFFSET;
            /// <summary> 按日期范围查询K线 </summary>
            public const int ID_FUNC_K_LINE_DATE_RANGE = H5TagDef.H5SDK_MSG_CANDLE_BY_RANGE;
            /// <summary> 按偏移查询分笔 </summary>
            public const int ID_FUNC_TICK_POSITION_AND_LENGTH = H5TagDef.H5SDK_MSG_TICK_DIRECTION;
            /// <summary> 按时间范围查询分笔 </summary>
            public const int ID_FUNC_TICK_DATE_RANGE = H5TagDef.H5SDK_MSG_TICK_BY_RANGE;
            /// <summary> 按日期与偏移查询分笔 </summary>
            public const int ID_FUNC_TICK_DATE_POSITION_AND_LENGTH = H5TagDef.H5SDK_MSG_HISTICK_SNAPSHOT_DATETIME;
            /// <summary> 分时走势 </summary>
            public const int ID_EVENT_TIMESHARKTICK_POSITION = H5TagDef.H5SDK_MSG_TREND;
        }
    }

    /// <summary> 行情请求与应答的字段TAG </summary>
    internal static class QUABERIXQuoteBaseInfo
    {
        public const int ID_ITEM_CODE = H5TagDef.H5SDK_TAG_PROD_CODE;
        public const int ID_ITEM_MARKET_CODE = H5TagDef.H5SDK_TAG_HQ_TYPE_CODE;
        public const int ID_ITEM_QUOTE_PERIOD = H5TagDef.H5SDK_TAG_CANDLE_PEROID;
        public const int ID_ITEM_ADJUST_METHOD = H5TagDef.H5SDK_TAG_CANDLE_MODE;
        /// <summary> 偏移查询的起点日期 </summary>
        public const int ID_ITEM_K_PL_COUNT_POSITIVE_ORDER = H5TagDef.H5SDK_TAG_DATE;
        /// <summary> 偏移查询的起点时间 </summary>
        public const int ID_ITEM_PKG_SVR_ID = H5TagDef.H5SDK_TAG_MIN_TIME;
        public const int ID_ITEM_K_LINE_DIRECTION = H5TagDef.H5SDK_TAG_DIRECTION;
        public const int ID_ITEM_K_LINE_COUNT_INT = H5TagDef.H5SDK_TAG_DATA_COUNT;
        public const int ID_ITEM_RELATE_TYPE = H5TagDef.H5SDK_TAG_CODE_RELATE_TYPE;
        public const int ID_ITEM_BUSINESS_TYPE = 55401;
        public const int ID_ITEM_KLINE_FILLED_TYPE_INT8 = 55402;
        public const int ID_ITEM_START_DATE = H5TagDef.H5SDK_TAG_START_DATE;
        public const int ID_ITEM_END_DATE = H5TagDef.H5SDK_TAG_END_DATE;
        public const int ID_ITEM_START_DATETIME = H5TagDef.H5SDK_TAG_START_DATE;
        public const int ID_ITEM_END_DATETIME = H5TagDef.H5SDK_TAG_END_DATE;
        public const int ID_ITEM_RECENT_K_LINE_POSITION = H5TagDef.H5SDK_TAG_START_POS;
        public const int ID_ITEM_TICK_COUNT = H5TagDef.H5SDK_TAG_DATA_COUNT;
        public const int ID_ITEM_CLOSE_MINUTES = H5TagDef.H5SDK_TAG_DATE;
        public const int ID_ITEM_CLOSE_POINT = H5TagDef.H5SDK_TAG_MIN_TIME;
        public const int ID_ITEM_REC_COUNT_UINT16 = H5TagDef.H5SDK_TAG_DATA_COUNT;
        public const int ID_ITEM_NODE_TOKEN = H5TagDef.H5SDK_TAG_HQ_TOKEN;
        public const int ID_ITEM_SETTLEMENT_PRICE_INT = H5TagDef.H5SDK_TAG_PRECLOSE_PX;
        public const int ID_ITEM_DATE = H5TagDef.H5SDK_TAG_DATE;
        public const int ID_ITEM_MINUTE = H5TagDef.H5SDK_TAG_MIN_TIME;
        public const int ID_ITEM_LAST_PRICE_INT32 = H5TagDef.H5SDK_TAG_HQ_PRICE;
        public const int ID_ITEM_AVG_PRICE_INT = H5TagDef.H5SDK_TAG_WAVG_PX;
        public const int ID_ITEM_BALANCE_2 = H5TagDef.H5SDK_TAG_BUSINESS_BALANCE;
        public const int ID_ITEM_POSITION = H5TagDef.H5SDK_TAG_AMOUNT;
        public const int ID_ITEM_AMOUNT = H5TagDef.H5SDK_TAG_BUSINESS_AMOUNT;
    }

    /// <summary> 应答中的重复组TAG </summary>
    internal static class QUABERIXQuoteGroupDefine
    {
        public const int REPORT_DATA_GROUP_V_3 = H5TagDef.H5SDK_TAG_CANDLE_GRP;
        public const int ID_GROUP_TIMESHARKTICK = H5TagDef.H5SDK_TAG_TREND_GRP;
    }

    /// <summary> 行情字段（名称后缀即TAG） </summary>
    internal static class Alnonex_InfoMineFieldConst
    {
        public const int INFO_PRICE_44 = 44;
        public const int INFO_LAST_PRICE_CURRENT_31 = 31;
        public const int INFO_AVERAGE_PRICE_50 = 50;
        public const int INFO_OPI_95 = 95;
        public const int INFO_DATE_230 = 230;
        public const int INFO_TOTAL_AMOUNT_387 = 387;
        public const int INFO_BALLANCE_8504 = 8504;
        public const int INFO_TIME_10014 = 10014;
        public const int INFO_JIAOYIHUI_20041 = 20041;
        public const int INFO_TOTAL_RISE_NUMBER_20361 = 20361;
        public const int INFO_TOTAL_FALL_NUMBER_20362 = 20362;
        public const int INFO_PRICE_AFTER_MARKET_BUSINESS_AMOUNT_55263 = 55263;
    }

    /// <summary> 请求字段TAG </summary>
    internal static class FieldType
    {
        public const int FIELD_TYPE_SC_PROD_CODE = H5TagDef.H5SDK_TAG_PROD_CODE;
        public const int FIELD_TYPE_SC_HQ_TYPE_CODE = H5TagDef.H5SDK_TAG_HQ_TYPE_CODE;
        /// <summary> F10文件主键 </summary>
        public const int FIELD_TYPE_SL_ID = 20006;
    }

    /// <summary> 推送与应答中的重复组TAG </summary>
    internal enum GRouperKeys
    {
        OrderGroup = H5TagDef.H5SDK_TAG_ENTRUST_GRP,
        ProdCodeGroup = H5TagDef.H5SDK_TAG_PROD_GRP,
        AnomalySignalGroup = H5TagDef.H5SDK_TAG_ANOMALY_SIGNAL_GRP
    }

    /// <summary> 推送消息的功能号 </summary>
    internal enum NotifyType : uint
    {
        TYPE_NOTIFY = 3001,
        _O_E_RECV_DEAL = 3003,
        _O_E_RECV_COMMON = 3004,
        _T_E_RECV_DEAL = 3015,
        _T_E_RECV_COMMON = 3016
    }

    /// <summary> 港股增强推送的功能号 </summary>
    internal enum E_H5PUSH_ALL_FUNCTION : uint
    {
        H5_HKPUSH_VCM = 3007,
        H5_HKPUSH_CAS = 3008,
        H5_HKPUSH_SNAP = 3017
    }

    /// <summary> 异动、预警与公告推送的功能号 </summary>
    internal enum U_FUNCTION_ID : uint
    {
        SEL_ALERT = 2012,
        RecFromUFParse = 12005,
        SEL_WARN_NOTIFY = 12010
    }

    /// <summary> 应答的功能号 </summary>
    internal enum AccetType : uint
    {
        /// <summary> 订阅应答 </summary>
        ReqTopicRe = 4001
    }

    /// <summary> 会话事件的功能号 </summary>
    internal enum EventType : uint
    {
        /// <summary> 被踢下线 </summary>
        COMMIT = 1008,
        /// <summary> 用户认证状态变更 </summary>
        AUTHUSER = 1009,
        /// <summary> 权限变更处理结果 </summary>
        PROC_COMMIT = 1010,
        /// <summary> 认证变更（附证券类别服务器信息） </summary>
        AUTHCHANGE = 1014
    }

    /// <summary> SDK就绪事件的功能号 </summary>
    internal enum E_SDK_READY : uint
    {
        /// <summary> 服务器信息就绪 </summary>
        SDK_READY_COMMIT = 1004
    }

    /// <summary> 事件消息中的组TAG </summary>
    internal enum EventGroupKeys
    {
        LIST_EVENT_ALL_CONTENT = H5TagDef.H5SDK_TAG_FINANCE_GRP
    }

    /// <summary> 事件与推送中的字段TAG </summary>
    internal enum EventSubscribeKeys
    {
        codeTable = H5TagDef.H5SDK_TAG_PROD_CODE,
        marketStrCode = H5TagDef.H5SDK_TAG_HQ_TYPE_CODE,
        privId = H5TagDef.H5SDK_TAG_FINANCE_MIC,
        UpdateSuccessTag = H5TagDef.H5SDK_TAG_ERROR_NO,
        NoticeGroup = H5TagDef.H5SDK_TAG_NOTICES_GRP
    }

    /// <summary> 权限变更处理结果 </summary>
    internal enum CommitEventKeys
    {
        /// <summary> 变更成功：回到一级行情 </summary>
        CommitSuccessTag = 1,
        /// <summary> 变更已生效：使用二级行情 </summary>
        CommitSuccessEffectivedTag = 2
    }

    /// <summary> 认证结果事件中的字段TAG </summary>
    internal enum AuthResultEventKeys
    {
        errorNo = H5TagDef.H5SDK_TAG_ERROR_NO
    }

    /// <summary> 会话的行情级别（ISession.QuoteLevelTag） </summary>
    internal enum ConnectType
    {
        Level1 = H5TagDef.H5SDK_ENUM_LEVEL_1,
        Level2 = H5TagDef.H5SDK_ENUM_LEVEL_2
    }

    /// <summary> 订阅应答中品种的错误号 </summary>
    internal static class AdapterConstants
    {
        internal enum ErrorCatalog
        {
            /// <summary> 品种不存在，列表订阅失败 </summary>
            H5SDK_REQUEST_CATALOG_LIST_SUBSCRIBE_FAILED = 1,
            /// <summary> 快照订阅失败 </summary>
            H5SDK_REQUEST_CATALOG_SNAP_INFO_SUBSCRIBE_FAILED = 2
        }
    }

    /// <summary> 适配器共用的设置 </summary>
    internal static class CommonResource
    {
        /// <summary> 行情查询超时（毫秒） </summary>
        public const int QuoteQueryTimeOut = 10000;
        /// <summary> 价格格式（后接小数位数） </summary>
        public const string CONVERT_DECIMAL_STYLE = "f";
    }

    /// <summary> 适配器配置（CustomData）的键 </summary>
    internal static class Constants
    {
        public const string CUSTOMDATAKEY = "CustomData";
        public const string QUOTE_POLLING_KEY = "QuotePolling";
        public const string QUOTE_POLLING_KEY_SUB = "IsConnected";
        public const string QUOTE_POLLING_PPT = "IsPPT";
        public const string QUOTE_POLLING_SNAP_CLONE = "CloneSnapshot";
    }

    /// <summary> 路由功能名 </summary>
    internal static class RouterFunction
    {
        /// <summary> 转发覆盖：不由本适配器应答的路由 </summary>
        public const string ForwardOverWrite = "ForwardOverWrite";
    }

    /// <summary> 查找会话用的功能名 </summary>
    internal static class QuoteTechnologyMethodConstant
    {
        public const string OPERATORNO_DabQuoteAdapter_GetStaticSnapshot = "GetStaticSnapshot";
        public const string OPERATORNO_DabQuoteAdapter_GetTickSnapshot = "GetTickSnapshot";
    }

    /// <summary> 缓存中的特殊市场快照键 </summary>
    internal static class SdkCacheMark
    {
        /// <summary> 曾用名 </summary>
        public const string SDKMARK_PRE_NAME_MARK = "SDKMARK_PRE_NAME";
        /// <summary> 简拼 </summary>
        public const string SDKMARK_SHORTCUT_MARK = "SDKMARK_SHORTCUT";
    }

    /// <summary> 日志与提示文字 </summary>
    internal static class ConfigRes
    {
        public const string NoData = "没有数据：";
        public const string NoDetailsData = "没有明细数据：";
        public const string NoMarketInfoData = "没有市场信息：";
        public const string SdkError = "SDK错误：错误码:{0},错误提示:{1}";
    }

    /// <summary> 日志与提示文字 </summary>
    internal static class QuoteConst
    {
        internal static class LogMessage
        {
            public const string GetPrePostSnapshot = "GetPrePostSnapshot";
            public const string GetHkVCMSnapshot = "GetHkVCMSnapshot";
            public const string GetHKVCMSnapshot = "GetHKVCMSnapshot";
            public const string GetHKCASSnapshot = "GetHKCASSnapshot";
        }

        internal static class TipMessage
        {
            public const string GetHKVCMSnapshotFail = "获取快照失败：错误码:{0},错误提示:{1}";
        }
    }

    /// <summary> 交易所代码 </summary>
    internal static class ExchangeTypeConstant
    {
        public const string CCFX = "CCFX";
        public const string CBOT = "CBOT";
        public const string CME = "CME";
        public const string ICEFE = "ICEFE";
        public const string NYBOT = "NYBOT";
        public const string LSE = "LSE";
    }

    /// <summary> 特殊市场代码 </summary>
    internal static class MarketCode
    {
        public const string XY_NC = "XY_NC";
        public const string XY_HJS = "XY_HJS";
        public const string XY_PXJ = "XY_PXJ";
        public const string KIND_OF_DISPERSED_TRADING = "KIND_OF_DISPERSED_TRADING";
        public const string INDIAN_STOCK = "INDIAN_STOCK";
        public const string INDIAN_BULLION = "INDIAN_BULLION";
    }
}
