/*
 * Holds one pushed trade-return record as a plain container of settable values, with no logic,
 * validation or shared state of its own. Any member left unset keeps its C# default: null for
 * strings, zero for numeric types, '\0' for chars and false for IsEnd.
 */
namespace Prironor.Api.Ufx.Response
{
    public class UfxPushTradeRtn
    {
        public string TopicName { get; set; }
        public int IssueType { get; set; }
        public int InitDate { get; set; }
        public string TradeUnit { get; set; }
        public int BranchNo { get; set; }
        public string FutuCode { get; set; }
        public string FutuName { get; set; }
        /// <summary>
        /// Char-typed status and direction members like this one hold a single code character, and
        /// an unset value is '\0'.
        /// </summary>
        public char EntrustStatus { get; set; }
        /// <summary>
        /// This total is a double while BusinessAmount, EntrustAmount and WithdrawAmount are int,
        /// so arithmetic or comparisons mixing them are carried out in double.
        /// </summary>
        public double BusinessAmountTot { get; set; }
        public char EntrustBs { get; set; }
        public char HedgeType { get; set; }
        public char FuturesDirection { get; set; }
        public int EntrustNo { get; set; }
        public string BusinessId { get; set; }
        public int BusinessTime { get; set; }
        public int CurrDate { get; set; }
        public int CurrTime { get; set; }
        public double FutuBusinessPrice { get; set; }
        public int BusinessAmount { get; set; }
        public double BusinessFare { get; set; }
        public double BusinessMargin { get; set; }
        public string FutucodeType { get; set; }
        public int SerialNo { get; set; }
        public string MoneyType { get; set; }
        public double BusinessBalance { get; set; }
        public string ExchangeType { get; set; }
        public string PtinvestAccount { get; set; }
        public string OperatorNo { get; set; }
        public char OrganProp { get; set; }
        /// <summary>
        /// ErrorNo and ErrorInfo sit in the same record as the trade values, and because ErrorNo
        /// defaults to zero, an unset record cannot be told apart from one explicitly set to zero
        /// by this value alone.
        /// </summary>
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        public int RequestID { get; set; }
        public string PtEntrustReference { get; set; }
        public int BusinessSerialNo { get; set; }
        public int SessionNo { get; set; }
        public int EntrustSerialNo { get; set; }
        public string CombiNo { get; set; }
        public string FuturesAccount { get; set; }
        public string ReportId { get; set; }
        public string FirmId { get; set; }
        public string ConfirmId { get; set; }
        public string EntrustOccasion { get; set; }
        public string EntrustProp { get; set; }
        public string ArbitCode { get; set; }
        public string PositionStr { get; set; }
        public int ClientGroup { get; set; }
        public int EntrustAmount { get; set; }
        public int WithdrawAmount { get; set; }
        public double FutuEntrustPrice { get; set; }
        public int BatchNo { get; set; }
        public char EntrustType { get; set; }
        public double AmountPerHand { get; set; }
        public char ForcedropReason { get; set; }
        public double FutuEntrustPrice2 { get; set; }
        public double DeltaEntrustFare { get; set; }
        public double DeltaBusinessFare { get; set; }
        public double DeltaEntrustMargin { get; set; }
        public double DeltaHoldMargin { get; set; }
        public double DeltaEntrustPremium { get; set; }
        public double DeltaPremium { get; set; }
        public double DeltaDropIncome { get; set; }
        public double DeltaDropIncomeFloat { get; set; }
        /// <summary>
        /// Unlike every other member, IsEnd is a public field rather than an auto-property, so code
        /// that enumerates only properties, such as Type.GetProperties, will not see it.
        /// </summary>
        public bool IsEnd;
    }
}
