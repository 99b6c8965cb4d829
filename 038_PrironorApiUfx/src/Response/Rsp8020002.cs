/*
 * Holds one reply record that describes an account entry. Parser reads thirteen named fields from
 * an IT2UnPacker: seven strings, four chars and two ints. It stores each one through its property.
 * RequestID, ErrorNo and ErrorInfo, which come through T2Conn.IApiRsp, are not touched by Parser.
 * Like the sibling reply classes, the properties are unchecked wrappers, so they hold defaults (0,
 * null, '\0') until Parser runs.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 应答包
    /// </summary>
    public class Rsp8020002 : T2Conn.IApiRsp
    {
        /// <summary>
        /// Parser never writes this field. It keeps whatever value a caller assigns.
        /// </summary>
        private int _requestID;
        public int RequestID
        {
            get { return _requestID; }
            set { _requestID = value; }
        }
        private int _errorNo;
        public int ErrorNo
        {
            get { return _errorNo; }
            set { _errorNo = value; }
        }
        private string _errorInfo;
        public string ErrorInfo
        {
            get { return _errorInfo; }
            set { _errorInfo = value; }
        }
        private int _branchNo;
        public int BranchNo
        {
            get { return _branchNo; }
            set { _branchNo = value; }
        }
        private string _prodAccount;
        public string ProdAccount
        {
            get { return _prodAccount; }
            set { _prodAccount = value; }
        }
        private string _productName;
        public string ProductName
        {
            get { return _productName; }
            set { _productName = value; }
        }
        private string _ptinvestAccount;
        public string PtinvestAccount
        {
            get { return _ptinvestAccount; }
            set { _ptinvestAccount = value; }
        }
        private string _accountName;
        public string AccountName
        {
            get { return _accountName; }
            set { _accountName = value; }
        }
        private string _tradeUnit;
        public string TradeUnit
        {
            get { return _tradeUnit; }
            set { _tradeUnit = value; }
        }
        /// <summary>
        /// Filled from "asset_prop" as one char, so only a single character is kept.
        /// </summary>
        private char _assetProp;
        public char AssetProp
        {
            get { return _assetProp; }
            set { _assetProp = value; }
        }
        private string _clientName;
        public string ClientName
        {
            get { return _clientName; }
            set { _clientName = value; }
        }
        private char _tradeFlag;
        public char TradeFlag
        {
            get { return _tradeFlag; }
            set { _tradeFlag = value; }
        }
        /// <summary>
        /// Filled from "open_date" and kept as a raw int, with no date parsing here.
        /// </summary>
        private int _openDate;
        public int OpenDate
        {
            get { return _openDate; }
            set { _openDate = value; }
        }
        private string _prodManager;
        public string ProdManager
        {
            get { return _prodManager; }
            set { _prodManager = value; }
        }
        private char _ptunitStatus;
        public char PtunitStatus
        {
            get { return _ptunitStatus; }
            set { _ptunitStatus = value; }
        }
        private char _ptQuickFlag;
        public char PtQuickFlag
        {
            get { return _ptQuickFlag; }
            set { _ptQuickFlag = value; }
        }
    /// <summary>
    /// 接受返回的信息
    /// </summary>
    /// <param name="unPacker"></param>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// Every read pairs a field name with a second value: 0 for ints, "" for strings and '
			// ' for chars. The reads are independent, so they could be reordered safely. Each
			// property is overwritten on every call.
			BranchNo = unPacker.GetInt("branch_no", 0);
			ProdAccount = unPacker.GetStr("prod_account", "");
			ProductName = unPacker.GetStr("product_name", "");
			PtinvestAccount = unPacker.GetStr("ptinvest_account", "");
			AccountName = unPacker.GetStr("account_name", "");
			TradeUnit = unPacker.GetStr("trade_unit", "");
			// The char fields AssetProp, TradeFlag, PtunitStatus and PtQuickFlag each hold one
			// character and are not validated.
			AssetProp = unPacker.GetChar("asset_prop", ' ');
			ClientName = unPacker.GetStr("client_name", "");
			TradeFlag = unPacker.GetChar("trade_flag", ' ');
			OpenDate = unPacker.GetInt("open_date", 0);
			ProdManager = unPacker.GetStr("prod_manager", "");
			PtunitStatus = unPacker.GetChar("ptunit_status", ' ');
			PtQuickFlag = unPacker.GetChar("pt_quick_flag", ' ');
		}
    }
}
