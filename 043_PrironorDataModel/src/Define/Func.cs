namespace Prironor.DataModel.Define
{
    /// <summary>
    /// 行情字段的取值约定
    /// </summary>
    public static class Func
    {
        /// <summary>
        /// 无来源字段的未知值，界面显示为"--"而不是 0
        /// </summary>
        public static string GetUnKnown()
        {
            return "--";
        }
    }

    /// <summary>
    /// 本地市场代码
    /// </summary>
    public static class Market
    {
        /// <summary>
        /// 延长基金市场，成交量与新三板一样以手为单位
        /// </summary>
        public const string ExtendFund = "EXTF";
    }
}
