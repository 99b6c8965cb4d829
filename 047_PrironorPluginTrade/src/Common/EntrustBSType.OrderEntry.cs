namespace Prironor.Plugin.Trade
{
    /// <summary>
    /// 买卖方向
    /// </summary>
    public static class EntrustBSType
    {
        public const char Buy = '1';
        public const char Sale = '2';
        public const char Sell = Sale;
        public const char EBS_Buy = Buy;
        public const char EBS_Sell = Sale;
    }

    /// <summary>
    /// 开平方向
    /// </summary>
    public static class EntrustKPType
    {
        public const char Open = '1';
        public const char Close = '2';
    }

    /// <summary>
    /// 持仓方向 (the direction part of the order pad's position keys)
    /// </summary>
    public static class Direction
    {
        public const char Buy = EntrustBSType.Buy;
        public const char Sale = EntrustBSType.Sale;
    }

    /// <summary>
    /// 投机套保
    /// </summary>
    public static class Hedge
    {
        public const char Speculation = '0';

        /// <summary>
        /// 移仓 (the code of the shift weave type): direction and open/close become free again under it.
        /// </summary>
        public const char Shift = '6';
    }

    /// <summary>
    /// 开平计算方式: Default leaves the open/close to the position calculation (自动开平).
    /// </summary>
    public static class AutoOffsetType
    {
        public const char Default = 'A';
    }

    /// <summary>
    /// 开平计算类型 (CalcAutoPositionInfo.AutoType)
    /// </summary>
    public static class AutoType
    {
        public const char NormalOrder = '0';
    }

    /// <summary>
    /// Return codes of the trade calculations.
    /// </summary>
    public static class FunctionReturnValue
    {
        public const int Ok = 0;
    }
}
