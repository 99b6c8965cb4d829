namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Snapshot adding status, reference price and limit-up/limit-down prices to the inherited
    /// QuoteCode fields; the time fields are plain ints.
    /// </summary>
    public class HkvcmSnap : QuoteCode
    {
        public int Status { get; set; }
        public decimal ReferencePrice { get; set; }
        public decimal UpPrice { get; set; } //涨停价
        public decimal DownPrice { get; set; } //跌停价
        public int StartTime { get; set; }
        public int EndTime { get; set; }
        // Even through the Time is a business time
        // but we do not place it into QuoteCod, because we do not all excahge's snap have this timestamp.
        public int DataTime { get; set; }
    }
}
