/*
 * Holds one position detail row from a query reply as a mutable record of identifiers, codes,
 * volumes, prices and an int open date. Every property is a direct get and set over one private
 * field. There is no validation, no derived value and no dependency between members, so fields can
 * be set in any order. Unset strings stay null and unset numbers stay zero.
 */
namespace CLRHSInsTraderApi
{
    /// <summary>
    /// No constructor or equality members are declared. Two rows holding the same values are still
    /// distinct objects to == and to hashed collections.
    /// </summary>
    public class TALBERIAInsRspQryPositionDetailField
    {
        /// <summary>
        /// One position detail line. SerialID and TradeID tell apart several lines for the same
        /// instrument and direction.
        /// </summary>
        private string accountIdField;
        /// <summary>
        /// SerialID is an int and TradeID is a string, so their unset values differ: zero for one,
        /// null for the other.
        /// </summary>
        private int serialIdField;
        private string tradeIdField;
        /// <summary>
        /// OpenDate is an int with no format check and accepts any int value.
        /// </summary>
        private int openDateField;
        private string exchangeIdField;
        private string instrumentIdField;
        /// <summary>
        /// Direction and HedgeType are sbyte codes in the range -128 to 127, and each is zero when
        /// unset.
        /// </summary>
        private sbyte directionField;
        private sbyte hedgeTypeField;
        /// <summary>
        /// The yesterday, current and traded volumes are independent stored values. No property
        /// derives one from the others.
        /// </summary>
        private double ydPositionVolumeField;
        private double currentPositionVolumeField;
        private double tradeVolumeField;
        /// <summary>
        /// PositionPrice, Margin and CloseProfitByDate are doubles stored as received and not
        /// recomputed from volumes.
        /// </summary>
        private double positionPriceField;
        private double marginField;
        private double closeProfitByDateField;
        /// <summary>
        /// TodayCloseVolume is not subtracted from CurrentPositionVolume here, and both are kept as
        /// set.
        /// </summary>
        private double todayCloseVolumeField;
        /// <summary>
        /// ArbitPositionID and CombStrategyID are separate strings, and neither is derived from the
        /// other.
        /// </summary>
        private string arbitPositionIdField;
        /// <summary>
        /// Declared as double even though it reads like a leg index. Compare it with tolerance, not
        /// exact equality, if it is ever computed.
        /// </summary>
        private double legIdField;
        /// <summary>
        /// CombStrategyID stays null until set, even when LegID is nonzero.
        /// </summary>
        private string combStrategyIdField;
        /// <summary>
        /// Stored next to PositionPrice. Neither is derived from the other here.
        /// </summary>
        private double settlementPriceField;

        public string AccountID
        {
            get { return accountIdField; }
            set { accountIdField = value; }
        }
        public int SerialID
        {
            get { return serialIdField; }
            set { serialIdField = value; }
        }
        public string TradeID
        {
            get { return tradeIdField; }
            set { tradeIdField = value; }
        }
        public int OpenDate
        {
            get { return openDateField; }
            set { openDateField = value; }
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
        public sbyte Direction
        {
            get { return directionField; }
            set { directionField = value; }
        }
        public sbyte HedgeType
        {
            get { return hedgeTypeField; }
            set { hedgeTypeField = value; }
        }
        public double YdPositionVolume
        {
            get { return ydPositionVolumeField; }
            set { ydPositionVolumeField = value; }
        }
        public double CurrentPositionVolume
        {
            get { return currentPositionVolumeField; }
            set { currentPositionVolumeField = value; }
        }
        public double TradeVolume
        {
            get { return tradeVolumeField; }
            set { tradeVolumeField = value; }
        }
        public double PositionPrice
        {
            get { return positionPriceField; }
            set { positionPriceField = value; }
        }
        public double Margin
        {
            get { return marginField; }
            set { marginField = value; }
        }
        public double CloseProfitByDate
        {
            get { return closeProfitByDateField; }
            set { closeProfitByDateField = value; }
        }
        public double TodayCloseVolume
        {
            get { return todayCloseVolumeField; }
            set { todayCloseVolumeField = value; }
        }
        public string ArbitPositionID
        {
            get { return arbitPositionIdField; }
            set { arbitPositionIdField = value; }
        }
        public double LegID
        {
            get { return legIdField; }
            set { legIdField = value; }
        }
        public string CombStrategyID
        {
            get { return combStrategyIdField; }
            set { combStrategyIdField = value; }
        }
        public double SettlementPrice
        {
            get { return settlementPriceField; }
            set { settlementPriceField = value; }
        }
    }
}
