///system

///3party

///project

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// One row of an expiry exercise query. It holds both ErrorMsg and ErrorInfo as separate
    /// strings, and nothing here ties them together or to ErrorNo.
    /// </summary>
    public class RspExpireSerialQry
    {
        public string AccountID { get; set; }  // C
        public string ErrorMsg { get; set; }  // C
        public string ExchangeID { get; set; }  // C
        public string BrokerOrderID { get; set; }  // C
        public string ExerciseOrderSysID { get; set; }  // C
        public string ExerciseRef { get; set; }  // C
        public char ExerciseType { get; set; }  // C
        public char HedgeType { get; set; }  // C
        /// <summary>
        /// Date and time are separate ints, so ordering rows by insertion needs both fields.
        /// </summary>
        public int InsertDate { get; set; }  // C
        public int InsertTime { get; set; }  // C
        public string InstrumentID { get; set; }  // C
        public string InstrumentName { get; set; }  // C
        public char OrderSource { get; set; }  // C
        public char OrderStatus { get; set; }  // C
        public double OrderVolume { get; set; }  // C
        public int SessionID { get; set; }  // C
        public string UnderlyingInstrID { get; set; }  // C
        public char PositionDirection { get; set; }  // C
        /// <summary>
        /// Frozen margin and commission are doubles, so summing them across rows carries
        /// floating-point rounding.
        /// </summary>
        public double FrozenMargin { get; set; }  // C
        public double FrozenCommission { get; set; }  // C
        public int RequestID { get; set; }  // C
        public int ErrorNo { get; set; }  // C
        public string ErrorInfo { get; set; }  // C
    }
}
