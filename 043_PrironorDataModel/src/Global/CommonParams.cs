namespace Prironor.DataModel.Global
{
    /// <summary>
    /// 全局交易参数
    /// </summary>
    public static class CommonParams
    {
        /// <summary>
        /// 期权临近到期或行权日的保护提示已出现
        /// </summary>
        public static bool TermProtect;

        /// <summary>
        /// 组合报单指令创建后立即运行（否则暂停）
        /// </summary>
        public static bool IsUseKongJuOrder = true;
    }
}
