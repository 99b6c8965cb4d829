/*
 * Flat record for one underlying contract: its type, code, name, quote type code, exercise price
 * and type, call/put flag, and three dates stored as integers.
 */
namespace QUABERIX.Common.Models
{
    public class UnderlyingCodeInfo
    {
        public UnderlyingType UnderlyingType { get; set; }

        public string Underlying { get; set; }

        public string ProName { get; set; }

        public string HqTypeCode { get; set; }

        public int ExerciseDate { get; set; }

        public decimal ExercisePrice { get; set; }

        public string ExerciseType { get; set; }

        public string CallPut { get; set; }

        public int EndTradeDate { get; set; }

        public int ExpireDate { get; set; }
    }
}
