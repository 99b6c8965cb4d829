namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Both fields are strings, so callers must parse the date and rate before doing arithmetic.
    /// </summary>
    public interface IBondHistoryData
    {
        /// <summary>
        /// 日期
        /// </summary>
        string Date { get; set; }

        /// <summary>
        /// 对应基准利率
        /// </summary>
        string BenchmarkReturn { get; set; }
    } // public interface IBondHistoryData
}
