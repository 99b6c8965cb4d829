/*
 * Rsp8020012 is a flat response record that copies one result entry out of an IT2UnPacker into
 * typed properties. Parser is the only logic: it reads each field by a fixed string key with
 * GetInt, GetStr, GetChar or GetDouble and stores the value unchanged. It does not move the
 * unpacker to another entry, so the caller must first position the unpacker on the entry to be
 * read. For a result set with several entries, a caller would create and fill one instance per
 * entry.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

// ReSharper disable once CheckNamespace
namespace Prironor.Api.Ufx.VELMENIA.Response
{
    public class Rsp8020012:IApiRsp
    {
		/// <summary>
		/// Parser never assigns RequestID, ErrorNo or ErrorInfo. They stay at their defaults (0, 0
		/// and null) unless code outside this class sets them.
		/// </summary>
		public int RequestID {get;set;}
		public int ErrorNo {get;set;}
		public string ErrorInfo {get;set;}
		public int BatchNo {get;set;}
		public int BranchNo {get;set;}
		/// <summary>
		/// EntrustNo is filled from key "fHEntrustNo", not "fEntrustNo". Match the key, not the
		/// property name, when tracing a value back to the packet.
		/// </summary>
		public int EntrustNo {get;set;}
		/// <summary>
		/// DirectNo is read from key "fSysNode", so its name and its source key differ.
		/// </summary>
		public int DirectNo {get;set;}
		
		public string TraderAccount {get;set;}
		
		public string TraderId {get;set;}
		
		public string OperatorNo {get;set;}
		
		public string ProdAccount {get;set;}
		
		/// <summary>
		/// ExchangeType comes from key "fMarket".
		/// </summary>
		public string ExchangeType {get;set;}
		
		public string FutuCode {get;set;}
		
		public string MoneyType {get;set;}
		
		/// <summary>
		/// Char properties hold single-character codes copied as-is by GetChar. Nothing here checks
		/// them against an allowed set.
		/// </summary>
		public char FuturesDirection {get;set;}
		public double FutuEntrustPrice {get;set;}
		public char EntrustBs {get;set;}
		public char HedgeType {get;set;}
		/// <summary>
		/// EntrustStatus is read from key "fEntrustState".
		/// </summary>
		public char EntrustStatus {get;set;}
		/// <summary>
		/// Times and dates in this class are kept as the raw integers read by GetInt. Nothing here
		/// converts them to DateTime.
		/// </summary>
		public int EntrustTime {get;set;}
		public int ReportTime {get;set;}
		public int BusinessAmount {get;set;}
		public int EntrustAmount {get;set;}
		public int WithdrawAmount {get;set;}
		public double CurrEntrustMargin {get;set;}
		public char EntrustType {get;set;}
		public double CurrEntrustFare {get;set;}
		public char ForcedropReason {get;set;}
		
		public string PtErrorMsg {get;set;}
		
		public double BusinessBalance {get;set;}
		
		public string PtEntrustProp {get;set;}
		
		public char TimeCondition {get;set;}
		public int ValidDate {get;set;}
		public char VolumeCondition {get;set;}
		public int FexMinVolume {get;set;}
		
		public string ArbitCode {get;set;}
		
		public string SecondCode {get;set;}
		
		public char WeaveType {get;set;}
		public double SpringPrice {get;set;}
		public int ArbitlegCount {get;set;}
		
		public string PtEntrustReference {get;set;}
		
		public int PtSessionNo {get;set;}
		public int EntrustSerialNo {get;set;}
		
		public string PtcombiNo {get;set;}
		
		public int InitDate {get;set;}
		
		public string PositionStr {get;set;}
		
		public char TodayFlag {get;set;}
		
		/// <summary>
		/// ConfirmId is taken from key "fCpConfirm".
		/// </summary>
		public string ConfirmId {get;set;}

		public int CurrDate {get;set;}
		
        /// <summary>
        /// Each assignment is independent of the others, so their order does not matter. Adding a
        /// field takes a property plus one Get call with the exact key and the matching getter
        /// type.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
            BatchNo = unPacker.GetInt("fBatchNo");
            BranchNo = unPacker.GetInt("fBranchNo");
            EntrustNo = unPacker.GetInt("fHEntrustNo");
            DirectNo = unPacker.GetInt("fSysNode");
            TraderAccount = unPacker.GetStr("fTraderAccount");
            TraderId = unPacker.GetStr("fTraderId");
            OperatorNo = unPacker.GetStr("fOperatorNo");
            ProdAccount = unPacker.GetStr("fProdAccount");
            ExchangeType = unPacker.GetStr("fMarket");
            FutuCode = unPacker.GetStr("fFutuCode");
            MoneyType = unPacker.GetStr("fMoneyType");
            FuturesDirection = unPacker.GetChar("fFuturesDirection");
            FutuEntrustPrice = unPacker.GetDouble("fFutuEntrustPrice");
            EntrustBs = unPacker.GetChar("fEntrustBs");
            HedgeType = unPacker.GetChar("fHedgeType");
            EntrustStatus = unPacker.GetChar("fEntrustState");
            EntrustTime = unPacker.GetInt("fHEntrustTime");
            ReportTime = unPacker.GetInt("fReportTime");
            BusinessAmount = unPacker.GetInt("fBusinessAmount");
            EntrustAmount = unPacker.GetInt("fEntrustAmount");
            WithdrawAmount = unPacker.GetInt("fWithdrawAmount");
            CurrEntrustMargin = unPacker.GetDouble("fCurrEntrustMargin");
            EntrustType = unPacker.GetChar("fEntrustType");
            CurrEntrustFare = unPacker.GetDouble("fCurrEntrustFare");
            ForcedropReason = unPacker.GetChar("fForcedropReason");
            PtErrorMsg = unPacker.GetStr("fPtErrorMsg");
            BusinessBalance = unPacker.GetDouble("fBusinessBalance");
            PtEntrustProp = unPacker.GetStr("fPtEntrustProp");
            TimeCondition = unPacker.GetChar("fTimeCondition");
            ValidDate = unPacker.GetInt("fValidDate");
            VolumeCondition = unPacker.GetChar("fVolumeCondition");
            FexMinVolume = unPacker.GetInt("fFexMinVolume");
            ArbitCode = unPacker.GetStr("fArbitCode");
            SecondCode = unPacker.GetStr("fSecondCode");
            WeaveType = unPacker.GetChar("fWeaveType");
            SpringPrice = unPacker.GetDouble("fSpringPrice");
            ArbitlegCount = unPacker.GetInt("fArbitlegCount");
            PtEntrustReference = unPacker.GetStr("fPtEntrustReference");
            PtSessionNo = unPacker.GetInt("fPtSessionNo");
            EntrustSerialNo = unPacker.GetInt("fEntrustSerialNo");
            PtcombiNo = unPacker.GetStr("fPtcombiNo");
            InitDate = unPacker.GetInt("fInitDate");
            PositionStr = unPacker.GetStr("fPositionStr");
            TodayFlag = unPacker.GetChar("fTodayFlag");
            ConfirmId = unPacker.GetStr("fCpConfirm");
            // CurrDate is the last key read. Any new field can be appended after it without
            // affecting the earlier reads.
            CurrDate = unPacker.GetInt("fCurrDate");
		}
    }
}
