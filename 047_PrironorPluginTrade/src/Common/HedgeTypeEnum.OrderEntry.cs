namespace Prironor.Plugin.Trade
{
    /// <summary>
    /// 两融下单标题的投保类型
    /// </summary>
    public static partial class HedgeTypeEnum
    {
        public const char HEDGE_STANDARD = '0';
        public const char HEDGE_POSITION_REPAY = '1';
        public const char HEDGE_POSITION_DOLL = '2';
        public const char HEDGE_POSITION_DOLL_OTHER = '3';
    }
}
