namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Each property's summary names the raw field it carries, which differs from the property
    /// name.
    /// </summary>
    public class CodeProperty
    {
        /// <summary>
        /// code
        /// </summary>
        public string ProdCode { get; set; }

        /// <summary>
        /// prodname
        /// </summary>
        public string ProdName { get; set; }

        /// <summary>
        /// hqtypecode
        /// </summary>
        public string HqTypeCode { get; set; }

        /// <summary>
        /// sym_detail
        /// </summary>
        public string SymbolDetail { get; set; }

        /// <summary>
        /// enable
        /// </summary>
        public int Enable { get; set; }

        /// <summary>
        /// cantrade
        /// </summary>
        public int CanTrade { get; set; }

        /// <summary>
        /// money_type
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// scale
        /// </summary>
        public string PriceScaleUnit { get; set; }

        /// <summary>
        /// min_move
        /// </summary>
        public int MinMove { get; set; }

        /// <summary>
        /// change_rate
        /// </summary>
        public int BigPointValue { get; set; }

        /// <summary>
        /// depth
        /// </summary>
        public int BidAskDepth { get; set; }

        /// <summary>
        /// fgstockcount
        /// </summary>
        public int SharesPerHand { get; set; }

        /// <summary>
        /// maxmarkcount
        /// </summary>
        public int MaxMarketOrderVolume { get; set; }

        /// <summary>
        /// maxpricecount
        /// </summary>
        public int LimitMarketOrderVolume { get; set; }

        /// <summary>
        /// maxorderstock
        /// </summary>
        public int MaxLimitShares { get; set; }

        /// <summary>
        /// cufrate
        /// </summary>
        public string MarginRate { get; set; }

        /// <summary>
        /// cufratetype
        /// </summary>
        public int MarginModel { get; set; }

        /// <summary>
        /// codetype
        /// </summary>
        public int CodeType { get; set; }

        /// <summary>
        /// recode
        /// </summary>
        public string RelativeCode { get; set; }

        /// <summary>
        /// contractyear
        /// </summary>
        public int ContractYear { get; set; }

        /// <summary>
        /// contractmonth
        /// </summary>
        public int ContractMonth { get; set; }

        /// <summary>
        /// expiredate
        /// </summary>
        public int ExpireDate { get; set; }

        /// <summary>
        /// isseries
        /// </summary>
        public int IsSeries { get; set; }

        /// <summary>
        /// oitypecb
        /// </summary>
        public int OpType { get; set; }

        /// <summary>
        /// opstyle
        /// </summary>
        public int OpStyle { get; set; }

        /// <summary>
        /// exerciseprice
        /// </summary>
        public decimal ExercisePrice { get; set; }

        /// <summary>
        /// brokercode
        /// </summary>
        public string BrokerCode { get; set; }

        /// <summary>
        /// exercisedate
        /// </summary>
        public int ExerciseDate { get; set; }

        /// <summary>
        /// underlying
        /// </summary>
        public string Underlying { get; set; }

        /// <summary>
        /// createdate
        /// </summary>
        public int StockCreateDate { get; set; }

        /// <summary>
        /// jjltgdjry
        /// </summary>
        public int StockListDate { get; set; }
    }
}
