namespace Prironor.Plugin.HQ
{
    /// <summary>
    /// 行情常量
    /// </summary>
    public static class HQConstant
    {
        /// <summary>
        /// 买入方向
        /// </summary>
        public const char CHAR_TDIRECTION_BUY = '1';

        /// <summary>
        /// 卖出方向
        /// </summary>
        public const char CHAR_TDIRECTION_SALE = '2';
    }

    /// <summary>
    /// 价格监控的提示资源键
    /// </summary>
    public static class LangKeyContants
    {
        public const string Prompt = "Prompt";
        public const string LastPrice = "LastPrice";
        public const string PriceUp = "PriceUp";
        public const string PriceDown = "PriceDown";
        public const string SetEffectStockCode = "SetEffectStockCode";
        public const string SetMoniorPrice = "SetMoniorPrice";
        public const string SetMaxWaitingTime = "SetMaxWaitingTime";
        public const string SetRightMoniorValue = "SetRightMoniorValue";
        public const string SetDeleteMoniorPrice = "SetDeleteMoniorPrice";

        /// <summary>
        /// 价格可以为0的交易类别
        /// </summary>
        public const string T0101 = "T0101";
    }

    /// <summary>
    /// T型报价的月份合约交易类别: F 期货标的, O/OC/OZ/OU 期权月份, R 无实时行情
    /// </summary>
    public static class KeySettingHelper
    {
        public const string F = "F";
        public const string O = "O";
        public const string OC = "OC";
        public const string OZ = "OZ";
        public const string OU = "OU";
        public const string R = "R";
    }

    /// <summary>
    /// 境外交易所
    /// </summary>
    public static class CT
    {
        public const string HKE = "HK";
        public const string OSE = "OSE";
    }

    public static class _InteValue
    {
        /// <summary>
        /// 自营期货交易类别
        /// </summary>
        public const string EXCHANGETYPE_ZYQH = "ZYQH";

        /// <summary>
        /// 无行情时的显示
        /// </summary>
        public const string HqNone = "--";
    }

    /// <summary>
    /// 股指期权标的
    /// </summary>
    public static class TxConstants
    {
        public const string XD_IO = "IO";
        public const string XD_MO = "MO";
    }

    /// <summary>
    /// 主题资源键
    /// </summary>
    public static class eResource
    {
        public const string UpColor = "UpColor";
        public const string DownColor = "DownColor";
        public const string WaveColor = "WaveColor";
        public const string IconCommon3 = "IconCommon3";
    }

    /// <summary>
    /// T型报价的标的行情资源键
    /// </summary>
    public static class eString
    {
        public const string Str_SalePx5 = "Str_SalePx5";
        public const string Str_BuyPx2 = "Str_BuyPx2";
        public const string Str_BuyAmount2 = "Str_BuyAmount2";
        public const string Str_SalePx2 = "Str_SalePx2";
        public const string Str_SaleAmount2 = "Str_SaleAmount2";
        public const string Str_PxChange = "Str_PxChange";
        public const string Str_PxChangeRate = "Str_PxChangeRate";
        public const string Str_Runhandle = "Str_Runhandle";
        public const string Str_Balance = "Str_Balance";
    }
}
