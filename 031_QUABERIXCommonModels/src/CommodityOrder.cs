/*
 * Holds one commodity order record as settable properties with no logic. It derives from
 * QuoteCode, so it also carries whatever members that base class defines.
 */
namespace QUABERIX.Common.Models
{
    /// <summary>
    /// No property is validated, so fields such as Side, TransType and ExecType stay as the raw
    /// strings they were given.
    /// </summary>
    public class CommodityOrder : QuoteCode
    {
        public string RecordNo { get; set; }
        public string ReportSeat { get; set; }
        public decimal EntrustPrice { get; set; }
        public decimal EntrustAmount { get; set; }
        public string TransactDate { get; set; }
        public string TransactTime { get; set; }
        public string Side { get; set; }
        public string ContactInfo { get; set; }
        public string TransType { get; set; }
        public string ConfirmID { get; set; }
        public string BulkunderweightFlag { get; set; }
        public string ExecType { get; set; }
    }
}
