/*
 * Holds one card's settings as plain properties: account, code and exchange strings, four
 * order-type flags, an offset flag and a price type, with no behaviour or checks.
 */
using System.Xml.Serialization;

namespace Prironor.DataModel.Common
{
    public class CardInfo
    {
        public string AccountID { get; set; }
        public string Code { get; set; }
        public string Exchange { get; set; }
        public bool IsHedge { get; set; }
        public bool IsArbitrage { get; set; }
        public bool IsCovered { get; set; }
        public bool IsComboShift { get; set; }
        public string OffsetFlag { get; set; }
        public string PriceType { get; set; }
    }
}
