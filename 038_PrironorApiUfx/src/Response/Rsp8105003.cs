/*
 * Holds response data for API functions 8105003 and 8105005, plus a separate risk-entrust record.
 * Both response classes implement IApiRsp. Each Parser call copies named fields from the T2
 * unpacker into properties, pairing every read with 0, an empty string or a space as its second
 * argument. RiskEntrust has only auto-properties and is neither filled nor read anywhere in this
 * file. Parser never assigns RequestID, ErrorNo or ErrorInfo, so those keep whatever values are
 * set on them outside the call.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Plain property bag with no logic of its own.
    /// </summary>
    public class RiskEntrust
    {
        public char PtriskindexKind { get; set; }

        public string PtriskindexId { get; set; }

        public double PtRisktriggerValue { get; set; }

        public int ThresholdId { get; set; }

        public int EntrustNo { get; set; }

        public int InitDate { get; set; }

        public char AccountLevel { get; set; }

        public char EntrustType { get; set; }

        public string ExchangeType { get; set; }

        public string FutuCode { get; set; }

        public char HedgeType { get; set; }

        public string AccountGroupCode { get; set; }

        public string OperatorNo { get; set; }

        public string OrganFundaccount { get; set; }

        public string TradeAccount { get; set; }

        public string BrokerId { get; set; }

        public char AccessPlatType { get; set; }

        public double EntrustMargin { get; set; }

        public char WeaveType { get; set; }

        public char EntrustBs { get; set; }

        public string FutucodeType { get; set; }

        public char FuturesDirection { get; set; }

        public double FutuEntrustPrice { get; set; }

        public string PtEntrustProp { get; set; }

        public string TraderId { get; set; }

        public string ProdAccount { get; set; }
    }

    /// <summary>
    /// Response for function 8105003, filled field by field by its Parser method.
    /// </summary>
    public class Rsp8105003 : IApiRsp
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public int EntrustNo { get; set; }

        public string ExchangeType { get; set; }

        public string FutuCode { get; set; }

        public int WithdrawAmount { get; set; }

        public char EntrustStatus { get; set; }

        public string PtEntrustReference { get; set; }

        public int PtSessionNo { get; set; }

        public string WithdrawReference { get; set; }

        public int EntrustTime { get; set; }

        /// <summary>
        /// Each key string must match the field name held by the unpacker, so renaming a property
        /// alone does not change which key is read.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.EntrustNo = unPacker.GetInt("entrust_no", 0);
            this.ExchangeType = unPacker.GetStr("exchange_type", "");
            this.FutuCode = unPacker.GetStr("futu_code", "");
            this.WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);
            // entrust_status is read as a single char, with a space as the second argument rather
            // than 0 or an empty string.
            this.EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            this.PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
            this.PtSessionNo = unPacker.GetInt("pt_session_no", 0);
            this.WithdrawReference = unPacker.GetStr("withdraw_reference", "");
            this.EntrustTime = unPacker.GetInt("entrust_time", 0);
        }
    }
    public class Rsp8105005 : IApiRsp
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public string ArbitCode { get; set; }

        public int CurrentAmount { get; set; }

        public int EnableAmount { get; set; }

        public int MaxEntrustAmount { get; set; }

        /// <summary>
        /// Same pattern as the Parser above, but with four keys. It does no checks on the values it
        /// reads.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ArbitCode = unPacker.GetStr("arbit_code", "");
            this.CurrentAmount = unPacker.GetInt("current_amount", 0);
            this.EnableAmount = unPacker.GetInt("enable_amount", 0);
            this.MaxEntrustAmount = unPacker.GetInt("max_entrust_amount", 0);
        }
    }
}
