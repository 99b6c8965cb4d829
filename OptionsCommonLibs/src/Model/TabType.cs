namespace OptionsCommonLibs.Model
{
    /// <summary>
    /// What a volatility view model has just refreshed; it hands the value to its view's RefreshData.
    /// </summary>
    public enum TabType
    {
        /// <summary>
        /// 涨跌幅溢价
        /// </summary>
        RiseAndDownInitRealData = 1,

        /// <summary>
        /// 认购和认沽的波动率微笑
        /// </summary>
        SmileAllInitRealData = 3,

        /// <summary>
        /// 认购的波动率微笑
        /// </summary>
        SmileInitRealData = 21,

        /// <summary>
        /// 认沽的波动率微笑
        /// </summary>
        SmileInitRealDataPut = 22
    }
}
