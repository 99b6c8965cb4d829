namespace OptionsCommonLibs
{
    /// <summary>
    /// An entry of the contract picker: level 1 an underlying, 2 an expiry month, 3 a contract.
    /// </summary>
    public class OptionInfo
    {
        public string DisplayPath { get; set; }

        public string OriginalValue { get; set; }

        /// <summary>
        /// Code of the entry: underlying, month (yyyyMM..) or contract.
        /// </summary>
        public string PrimaryCode { get; set; }

        public string ParentPrimaryCode { get; set; }

        public int OptionlLevel { get; set; }

        public string ExchangeType { get; set; }

        public string AmountPerHand { get; set; }

        public double OptPriceStep { get; set; }

        public string OptUpPrice { get; set; }

        public string OptDownPrice { get; set; }

        /// <summary>
        /// "1" 买, "2" 卖
        /// </summary>
        public string DirectionType { get; set; }

        public string EnableAmount { get; set; }

        public string StockCode { get; set; }

        public string StockName { get; set; }

        public string ExercisePrice { get; set; }

        public string NewPrice { get; set; }
    }
}
