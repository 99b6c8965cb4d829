namespace OBVITIX
{
    /// <summary>
    /// Settlement statement query over a date range with int dates.
    /// </summary>
    public class TALBERIAReqQueryBillContentField
    {
        /// <summary>
        /// 开始日期
        /// </summary>
        public int BeginDate { get; set; }

        /// <summary>
        /// 结束日期
        /// </summary>
        public int EndDate { get; set; }
    }
}
