using Prironor.Common.Converters;
using Prironor.Common.Public;

namespace Prironor.Plugin.Trade
{
    /// <summary>
    /// 快速下单常量
    /// </summary>
    public static class PublicConst
    {
        /// <summary>
        /// 港交所 (ExchangeConvert's local code)
        /// </summary>
        public const string Exchange_HK = "HK";

        /// <summary>
        /// 普通委托 (the default entrust property of an order)
        /// </summary>
        public const string Entrust_Prop_N = EntrustConverter.CHAR_COMMON;
    }

    /// <summary>
    /// 委托属性
    /// </summary>
    public static class MTTxtType
    {
        /// <summary>
        /// 限价委托
        /// </summary>
        public const string LimitOrder = EntrustConverter.CHAR_COMMON;
    }

    /// <summary>
    /// 系统版本 (UserLoginMgr.SystemVersion)
    /// </summary>
    public static class SystemVersion
    {
        /// <summary>
        /// UF2.0: products and strategies belong to fund accounts rather than to traders.
        /// </summary>
        public const string Uf2_0 = "UF2.0";
    }

    /// <summary>
    /// 版本常量 (批量下单)
    /// </summary>
    public static class HedgeConst
    {
        /// <summary>
        /// 公共版: the edition whose products and strategies belong to fund accounts (UF2.0).
        /// </summary>
        public const string PUBLIC_VERSION = SystemVersion.Uf2_0;
    }

    /// <summary>
    /// 市场 (冰山单)
    /// </summary>
    public static class ExchangesType
    {
        /// <summary>
        /// 自建组合 (user combinations)
        /// </summary>
        public const string ZJ = GlobalConstants.USERCOMBTYPE;
    }

    public static partial class ExchangeType
    {
        /// <summary>
        /// 上期所 (平今 is sent as '4')
        /// </summary>
        public const string SHFE = "SHF";
    }

    /// <summary>
    /// 插件名称
    /// </summary>
    public static class PluginKeys
    {
        public const string PLUGIN_TRADE = "Prironor.Plugin.Trade";
    }

    /// <summary>
    /// 日志去向; S is not an exchange code, so no quote carries it.
    /// </summary>
    public enum LogDestType
    {
        S
    }

    /// <summary>
    /// 界面文字（组合下单）
    /// </summary>
    public static class StrKeys
    {
        public const string OrderInsertFxShowName = "请选择合约";
    }

    /// <summary>
    /// 界面文字（策略下单）
    /// </summary>
    public static class TradeLang
    {
        public const string HQ_CODE_SELECT = "请选择合约代码";
        public const string HQ_COUNT_INPUT = "请输入委托数量";
    }

    /// <summary>
    /// 界面文字（批量下单）
    /// </summary>
    public static class LangKeys
    {
        public const string SELECT_TARGET_TIPS = "请选择标的";
        public const string ENTRUST_AMOUNT_IS = "委托数量";
        public const string ENTRUST_AMOUNT_SPLIT = "，将拆分为：";
        public const string BATCH_ENTRUST_CODE_EMPTY = "批量委托合约代码为空";
        public const string NO_USER_BINGDING = "没有绑定账户";
        public const string WARN = "警告";
        public const string BATCH_ENTRUST_CODE_PROMPT = "合约代码";
        public const string BATCH_ENTRUST_BS_PROMPT = "买卖方向";
        public const string BATCH_ENTENTRUST_KP_PROMPT = "开平方向";
        public const string BATCH_ENTRUST_PRICE_PROMPT = "委托价格";
        public const string BATCH_ENTRUST_AMOUNT_PROMPT = "委托数量";
        public const string BATCH_HEDGE = "投保标志";
        public const string BATCH_POSITIONMGR_SPLITAMOUNTLABEL = "拆分数量";
        public const string BATCH_POSITIONMGR_SPREADLABEL = "点差";
        public const string BATCH_CFTRADER_LABEL = "批量委托";
        public const string ENTRUSTCODE = "合约代码";
        public const string ENTRUSTPRICE = "委托价格";
        public const string ENTRUSTAMOUNT = "委托数量";
        public const string BATCH_EXCHANGEID_LABEL = "买卖方向";
        public const string BATCH_ENTRUST_KP = "开平方向";
    }
}
