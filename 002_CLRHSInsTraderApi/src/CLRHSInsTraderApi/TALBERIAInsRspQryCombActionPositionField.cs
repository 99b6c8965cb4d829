/*
 * Holds one combined-position row from a query reply as a mutable record. Each property reads and
 * writes one private field with no checks, conversions or derived values, so the fields can be
 * filled in any order and keep whatever was last written. Unset strings are null and unset numbers
 * are zero.
 */
namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Declares no constructor or equality members, so rows compare by reference.
    /// </summary>
    public class TALBERIAInsRspQryCombActionPositionField
    {
        /// <summary>
        /// One combined position. The total combined and total split volumes are stored as
        /// received, and AvailablePositionVolume is not computed from them.
        /// </summary>
        private string accountIdField;
        /// <summary>
        /// CombPositionID is a string that stays null until set. Nothing checks that it is unique
        /// across rows.
        /// </summary>
        private string combPositionIdField;
        private string exchangeIdField;
        private string instrumentIdField;
        private string combStrategyIdField;
        /// <summary>
        /// HedgeType and Direction are sbyte codes whose meanings are not set here. SecondHedgeType
        /// below is a third, independent code.
        /// </summary>
        private sbyte hedgeTypeField;
        private sbyte directionField;
        /// <summary>
        /// YdPositionVolume is stored beside AvailablePositionVolume and is not added to or
        /// subtracted from it.
        /// </summary>
        private double ydPositionVolumeField;
        private double availablePositionVolumeField;
        private double totalCombVolumeField;
        private double totalSplitVolumeField;
        /// <summary>
        /// PositionMargin is a double held as received, and nothing sums it over rows.
        /// </summary>
        private double positionMarginField;
        /// <summary>
        /// OpenDate is an int with no format check, and zero is its unset value.
        /// </summary>
        private int openDateField;
        private sbyte secondHedgeTypeField;

        public string AccountID
        {
            get { return accountIdField; }
            set { accountIdField = value; }
        }
        public string CombPositionID
        {
            get { return combPositionIdField; }
            set { combPositionIdField = value; }
        }
        public string ExchangeID
        {
            get { return exchangeIdField; }
            set { exchangeIdField = value; }
        }
        public string InstrumentID
        {
            get { return instrumentIdField; }
            set { instrumentIdField = value; }
        }
        public string CombStrategyID
        {
            get { return combStrategyIdField; }
            set { combStrategyIdField = value; }
        }
        public sbyte HedgeType
        {
            get { return hedgeTypeField; }
            set { hedgeTypeField = value; }
        }
        public sbyte Direction
        {
            get { return directionField; }
            set { directionField = value; }
        }
        public double YdPositionVolume
        {
            get { return ydPositionVolumeField; }
            set { ydPositionVolumeField = value; }
        }
        public double AvailablePositionVolume
        {
            get { return availablePositionVolumeField; }
            set { availablePositionVolumeField = value; }
        }
        public double TotalCombVolume
        {
            get { return totalCombVolumeField; }
            set { totalCombVolumeField = value; }
        }
        public double TotalSplitVolume
        {
            get { return totalSplitVolumeField; }
            set { totalSplitVolumeField = value; }
        }
        public double PositionMargin
        {
            get { return positionMarginField; }
            set { positionMarginField = value; }
        }
        public int OpenDate
        {
            get { return openDateField; }
            set { openDateField = value; }
        }
        public sbyte SecondHedgeType
        {
            get { return secondHedgeTypeField; }
            set { secondHedgeTypeField = value; }
        }
    }
}
