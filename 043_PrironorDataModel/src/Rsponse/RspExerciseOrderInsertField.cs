///system

///3party

///project

namespace  Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Reply to an exercise order insert request. All members are auto-properties with no checks,
    /// so strings may stay null and numeric fields default to zero when unset.
    /// </summary>
    public class RspExerciseOrderInsertField
    {
        public string AccountID { get; set; }  // C
        public string ExchangeID { get; set; }  // C
        public string BrokerOrderID { get; set; }  // C
        public string ExerciseOrderSysID { get; set; }  // C
        public string ExerciseRef { get; set; }  // C
        public char ExerciseType { get; set; }  // C
        public char HedgeType { get; set; }  // C
        public int InsertTime { get; set; }  // C
        public string InstrumentID { get; set; }  // C
        public char OrderStatus { get; set; }  // C
        /// <summary>
        /// Volume is a double rather than an int, so whole-contract counts are carried as floating
        /// point.
        /// </summary>
        public double OrderVolume { get; set; }  // C
        public int SessionID { get; set; }  // C
        public int RequestID { get; set; }  // C
        public int ErrorNo { get; set; }  // C
        public string ErrorInfo { get; set; }  // C
    }
}
