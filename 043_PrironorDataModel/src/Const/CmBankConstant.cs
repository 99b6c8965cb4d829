namespace Prironor.DataModel.Const
{
    /// <summary>
    /// 银期、换汇业务的提示文字键（Lang\Strings.txt）
    /// </summary>
    public static class CmBankConstant
    {
        /// <summary>
        /// 撤销成功
        /// </summary>
        public const string Retreated = "Retreated";

        /// <summary>
        /// 换汇成功
        /// </summary>
        public const string ConvertedSucceeded = "ConvertedSucceeded";
    }
}
