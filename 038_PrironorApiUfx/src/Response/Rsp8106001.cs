/*
 * Holds one reply record as typed properties filled from a T2 unpacker. Parser reads each field by
 * its wire key through a typed getter and assigns it to the matching property. The three request
 * and error properties are not set by Parser.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8106001 : IApiRsp
    {
        /// <summary>
        /// Parser never assigns RequestID, ErrorNo or ErrorInfo, so they keep whatever values they
        /// held before the call.
        /// </summary>
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        /// <summary>
        /// Each property from here to CurrDate is set by exactly one line in Parser. Its key is
        /// usually the snake_case form of the property name, but not always.
        /// </summary>
        public int BatchNo { get; set; }
        public int BranchNo { get; set; }
        public int EntrustNo { get; set; }
        public int DirectNo { get; set; }
        public string TradeUnit { get; set; }
        public string TraderId { get; set; }
        public string ProdAccount { get; set; }
        public string BrokerId { get; set; }
        /// <summary>
        /// Single-character codes like this one get a space, not '\0', as the fallback that Parser
        /// passes.
        /// </summary>
        public char AccessPlatType { get; set; }
        public string FundAccount { get; set; }
        public string ExchangeType { get; set; }
        public string FutuCode { get; set; }
        public string MoneyType { get; set; }
        public char FuturesDirection { get; set; }
        /// <summary>
        /// Prices, margins, fares and balances are doubles, so they carry binary floating-point
        /// rounding. Quantities such as EntrustAmount are ints.
        /// </summary>
        public double FutuEntrustPrice { get; set; }
        public char EntrustBs { get; set; }
        public char HedgeType { get; set; }
        public char EntrustStatus { get; set; }
        public int EntrustTime { get; set; }
        public int ReportTime { get; set; }
        public int BusinessAmount { get; set; }
        public int EntrustAmount { get; set; }
        public int WithdrawAmount { get; set; }
        public double CurrEntrustMargin { get; set; }
        public char EntrustType { get; set; }
        public double CurrEntrustFare { get; set; }
        public char ForcedropReason { get; set; }
        public string PtErrorMsg { get; set; }
        public double BusinessBalance { get; set; }
        public string PtEntrustProp { get; set; }
        public char TimeCondition { get; set; }
        public int ValidDate { get; set; }
        public char VolumeCondition { get; set; }
        public int FexMinVolume { get; set; }
        public string ArbitCode { get; set; }
        public string SecondCode { get; set; }
        public char WeaveType { get; set; }
        public double SpringPrice { get; set; }
        public int ArbitlegCount { get; set; }
        public string PtEntrustReference { get; set; }
        public int PtSessionNo { get; set; }
        public int EntrustSerialNo { get; set; }
        public string PtcombiNo { get; set; }
        public int InitDate { get; set; }
        public string PositionStr { get; set; }
        public int CurrDate { get; set; }

        /// <summary>
        /// Pulls every field from unPacker using the getter that matches the property's type. Each
        /// call passes a fallback by type: 0 for int and double, "" for string, and ' ' for char.
        /// If the unpacker returns that fallback, the value looks the same as a real zero or blank,
        /// so a zero BusinessAmount here does not show whether the field was present.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Key strings must match the wire names exactly. Renaming a property does not change
            // what is read.
            BatchNo = unPacker.GetInt("batch_no", 0);
            BranchNo = unPacker.GetInt("branch_no", 0);
            EntrustNo = unPacker.GetInt("entrust_no", 0);
            DirectNo = unPacker.GetInt("direct_no", 0);
            TradeUnit = unPacker.GetStr("trade_unit", "");
            TraderId = unPacker.GetStr("trader_id", "");
            ProdAccount = unPacker.GetStr("prod_account", "");
            BrokerId = unPacker.GetStr("broker_id", "");
            AccessPlatType = unPacker.GetChar("access_plat_type", ' ');
            FundAccount = unPacker.GetStr("fund_account", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            MoneyType = unPacker.GetStr("money_type", "");
            FuturesDirection = unPacker.GetChar("futures_direction", ' ');
            FutuEntrustPrice = unPacker.GetDouble("futu_entrust_price", 0);
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            HedgeType = unPacker.GetChar("hedge_type", ' ');
            EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            EntrustTime = unPacker.GetInt("entrust_time", 0);
            ReportTime = unPacker.GetInt("report_time", 0);
            BusinessAmount = unPacker.GetInt("business_amount", 0);
            EntrustAmount = unPacker.GetInt("entrust_amount", 0);
            WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);
            CurrEntrustMargin = unPacker.GetDouble("curr_entrust_margin", 0);
            EntrustType = unPacker.GetChar("entrust_type", ' ');
            CurrEntrustFare = unPacker.GetDouble("curr_entrust_fare", 0);
            ForcedropReason = unPacker.GetChar("forcedrop_reason", ' ');
            // The key is pt_errormsg, with no underscore between error and msg. The same joined
            // spelling appears in pt_entrustprop, pt_entrustreference and pt_sessionno.
            PtErrorMsg = unPacker.GetStr("pt_errormsg", "");
            BusinessBalance = unPacker.GetDouble("business_balance", 0);
            PtEntrustProp = unPacker.GetStr("pt_entrustprop", "");
            TimeCondition = unPacker.GetChar("time_condition", ' ');
            ValidDate = unPacker.GetInt("valid_date", 0);
            VolumeCondition = unPacker.GetChar("volume_condition", ' ');
            FexMinVolume = unPacker.GetInt("fex_min_volume", 0);
            ArbitCode = unPacker.GetStr("arbit_code", "");
            SecondCode = unPacker.GetStr("second_code", "");
            WeaveType = unPacker.GetChar("weave_type", ' ');
            SpringPrice = unPacker.GetDouble("spring_price", 0);
            ArbitlegCount = unPacker.GetInt("arbitleg_count", 0);
            PtEntrustReference = unPacker.GetStr("pt_entrustreference", "");
            PtSessionNo = unPacker.GetInt("pt_sessionno", 0);
            EntrustSerialNo = unPacker.GetInt("entrust_serial_no", 0);
            // The key ptcombi_no matches the single-word Ptcombi in the property name, not a split
            // pt_combi.
            PtcombiNo = unPacker.GetStr("ptcombi_no", "");
            InitDate = unPacker.GetInt("init_date", 0);
            PositionStr = unPacker.GetStr("position_str", "");
            // This is the last field read. Adding a field takes a property plus one line here with
            // its exact key and fallback.
            CurrDate = unPacker.GetInt("curr_date", 0);
        }
    }
}
