/*
 * Holds one response record with status, identifiers, quantities, prices, times and text fields,
 * filled by reading a T2 unpacker. Parser reads each field in turn. It looks up every field key in
 * Conn.AuthMap under a fixed string and passes that key to the unpacker's typed getter. The second
 * argument of each getter matches its type: 0, an empty string, a space or 0.0.
 */
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Implements IApiRsp, so code that handles responses through that interface can call Parser on
    /// this type.
    /// </summary>
    public class Rsp6111504 : IApiRsp
    {
        /// <summary>
        /// Parser never assigns RequestID, so it keeps whatever value it had before parsing.
        /// </summary>
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        public int InitDate { get; set; }
        public int BranchNo { get; set; }
        public string OperatorNo { get; set; }
        public string PtinvestAccount { get; set; }
        public string TradeUnit { get; set; }
        public int BatchNo { get; set; }
        public int EntrustNo { get; set; }
        public string ExchangeType { get; set; }
        public string StockCode { get; set; }
        /// <summary>
        /// Single-character codes are read with GetChar, and each call passes a space as its second
        /// argument.
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// Prices and BusinessBalance are stored as double and read with GetDouble with 0.0 as the
        /// second argument.
        /// </summary>
        public double EntrustPrice { get; set; }
        public int EntrustAmount { get; set; }
        public int BusinessAmount { get; set; }
        public double BusinessPrice { get; set; }
        public int OrigEntrustNo { get; set; }
        public int ReportTime { get; set; }
        public char EntrustType { get; set; }
        public char EntrustStatus { get; set; }
        public int EntrustTime { get; set; }
        public int EntrustDate { get; set; }
        public string PtEntrustProp { get; set; }
        public string EntrustProp { get; set; }
        public string StockName { get; set; }
        public string CancelInfo { get; set; }
        public string EntrustReference { get; set; }
        public int SessionNo { get; set; }
        public string PositionStr { get; set; }
        public int EntrustSerialNo { get; set; }
        public int WithdrawAmount { get; set; }
        public int DirectNo { get; set; }
        public double BusinessBalance { get; set; }
        public char WithdrawFlag { get; set; }
        public char AssetProp { get; set; }
        public char CashgroupProp { get; set; }
        public string SchemeNo { get; set; }
        public string SchemedetailNo { get; set; }
        public string CombiNo { get; set; }

        /// <summary>
        /// NoInlining stops the JIT from inlining Parser into its callers, so it stays a separate
        /// frame in stack traces.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Parser(Comm.IT2UnPacker unPacker, Comm.IT2DataHandler t2 = null)
        {
			// Each line reads in two steps: the string key is looked up in Conn.AuthMap, and the
			// value found is passed as the field key to the typed getter on the unpacker.
			ErrorNo = unPacker.GetInt(Conn.AuthMap["5061_1e"], 0);
			ErrorInfo = unPacker.GetStr(Conn.AuthMap["5061_2p"], "");
			InitDate = unPacker.GetInt(Conn.AuthMap["5061_3s"], 0);
			BranchNo = unPacker.GetInt(Conn.AuthMap["5061_4c"], 0);
			OperatorNo = unPacker.GetStr(Conn.AuthMap["5061_5h"], "");
			PtinvestAccount = unPacker.GetStr(Conn.AuthMap["5061_27"], "");
			TradeUnit = unPacker.GetStr(Conn.AuthMap["5061_31j"], "");
			BatchNo = unPacker.GetInt(Conn.AuthMap["5061_21y"], 0);
			EntrustNo = unPacker.GetInt(Conn.AuthMap["5061_4h"], 0);
			ExchangeType = unPacker.GetStr(Conn.AuthMap["5061_63c"], "");
			StockCode = unPacker.GetStr(Conn.AuthMap["5061_6jf"], "");
			// EntrustBs, EntrustType and EntrustStatus are read as single characters, not as
			// strings.
			EntrustBs = unPacker.GetChar(Conn.AuthMap["5061_28c"], ' ');
			EntrustPrice = unPacker.GetDouble(Conn.AuthMap["5061_1dj"], 0.0d);
			EntrustAmount = unPacker.GetInt(Conn.AuthMap["5061_1hm"], 0);
			BusinessAmount = unPacker.GetInt(Conn.AuthMap["5061_3cx"], 0);
			BusinessPrice = unPacker.GetDouble(Conn.AuthMap["5061_30b"], 0.0d);
			OrigEntrustNo = unPacker.GetInt(Conn.AuthMap["5061_4oa"], 0);
			ReportTime = unPacker.GetInt(Conn.AuthMap["5061_1ai"], 0);
			EntrustType = unPacker.GetChar(Conn.AuthMap["5061_2fi"], ' ');
			EntrustStatus = unPacker.GetChar(Conn.AuthMap["5061_32t"], ' ');
			EntrustTime = unPacker.GetInt(Conn.AuthMap["5061_4og"], 0);
			EntrustDate = unPacker.GetInt(Conn.AuthMap["5061_2yq"], 0);
			PtEntrustProp = unPacker.GetStr(Conn.AuthMap["5061_4jp"], "");
			EntrustProp = unPacker.GetStr(Conn.AuthMap["5061_20t"], "");
			StockName = unPacker.GetStr(Conn.AuthMap["5061_1ld"], "");
			CancelInfo = unPacker.GetStr(Conn.AuthMap["5061_2mi"], "");
			EntrustReference = unPacker.GetStr(Conn.AuthMap["5061_20r"], "");
			SessionNo = unPacker.GetInt(Conn.AuthMap["5061_1t0"], 0);
			EntrustSerialNo = unPacker.GetInt(Conn.AuthMap["5061_1z1"], 0);
			// PositionStr is read after EntrustSerialNo, although it is declared before it; each
			// read names its own key.
			PositionStr = unPacker.GetStr(Conn.AuthMap["5061_6ne"], "");
			WithdrawAmount = unPacker.GetInt(Conn.AuthMap["5061_4c8"], 0);
			DirectNo = unPacker.GetInt(Conn.AuthMap["5061_13v"], 0);
			BusinessBalance = unPacker.GetDouble(Conn.AuthMap["5061_118"], 0.0d);
			WithdrawFlag = unPacker.GetChar(Conn.AuthMap["5061_4ys"], ' ');
			AssetProp = unPacker.GetChar(Conn.AuthMap["5061_4ax"], ' ');
			CashgroupProp = unPacker.GetChar(Conn.AuthMap["5061_4yt"], ' ');
			SchemeNo = unPacker.GetStr(Conn.AuthMap["5061_11e"], "");
			SchemedetailNo = unPacker.GetStr(Conn.AuthMap["5061_12v"], "");
			// After this last read every declared property except RequestID has been assigned from
			// the unpacker.
			CombiNo = unPacker.GetStr(Conn.AuthMap["5061_36j"], "");
		}
    }
}
