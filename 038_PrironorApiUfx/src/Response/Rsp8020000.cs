/*
 * Holds the values read from one reply record. Parser pulls fourteen named fields out of an
 * IT2UnPacker and stores each one through its property. RequestID, ErrorNo and ErrorInfo are never
 * assigned by Parser, so they keep whatever the caller set through their setters. The class
 * implements T2Conn.IApiRsp and shares those three members and the Parser signature with the other
 * reply classes here. The properties are plain wrappers over backing fields with no checks. Until
 * Parser runs, ints read 0, strings null and chars '\0'.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 应答包
    /// </summary>
    public class Rsp8020000 : T2Conn.IApiRsp
    {
        /// <summary>
        /// Parser never writes this field. It stays 0 unless a caller assigns it through the
        /// setter.
        /// </summary>
        private int _requestID;
        public int RequestID
        {
            get { return _requestID; }
            set { _requestID = value; }
        }
        /// <summary>
        /// Parser never writes this field either, so any error code here has to be assigned from
        /// outside this class.
        /// </summary>
        private int _errorNo;
        public int ErrorNo
        {
            get { return _errorNo; }
            set { _errorNo = value; }
        }
        /// <summary>
        /// Parser never fills this field, so it stays null unless a caller assigns it.
        /// </summary>
        private string _errorInfo;
        public string ErrorInfo
        {
            get { return _errorInfo; }
            set { _errorInfo = value; }
        }
        /// <summary>
        /// Filled from "op_entrust_way" as a single char rather than a string, so only one
        /// character is kept.
        /// </summary>
        private char _opEntrustWay;
        public char OpEntrustWay
        {
            get { return _opEntrustWay; }
            set { _opEntrustWay = value; }
        }
        private string _opStation;
        public string OpStation
        {
            get { return _opStation; }
            set { _opStation = value; }
        }
        /// <summary>
        /// Filled from "init_date" and held as a plain int. No conversion to a date type happens
        /// here.
        /// </summary>
        private int _initDate;
        public int InitDate
        {
            get { return _initDate; }
            set { _initDate = value; }
        }
        private int _currTime;
        public int CurrTime
        {
            get { return _currTime; }
            set { _currTime = value; }
        }
        private char _sysStatus;
        public char SysStatus
        {
            get { return _sysStatus; }
            set { _sysStatus = value; }
        }
        private int _branchNo;
        public int BranchNo
        {
            get { return _branchNo; }
            set { _branchNo = value; }
        }
        private string _operatorNo;
        public string OperatorNo
        {
            get { return _operatorNo; }
            set { _operatorNo = value; }
        }
        private string _operatorName;
        public string OperatorName
        {
            get { return _operatorName; }
            set { _operatorName = value; }
        }
        private char _operStatus;
        public char OperStatus
        {
            get { return _operStatus; }
            set { _operStatus = value; }
        }
        private char _roleType;
        public char RoleType
        {
            get { return _roleType; }
            set { _roleType = value; }
        }
        /// <summary>
        /// Filled from "pt_session_no" and held as an int, exactly as the unpacker returns it.
        /// </summary>
        private int _ptSessionNo;
        public int PtSessionNo
        {
            get { return _ptSessionNo; }
            set { _ptSessionNo = value; }
        }
        private string _userToken;
        public string UserToken
        {
            get { return _userToken; }
            set { _userToken = value; }
        }
        private int _actionIn;
        public int ActionIn
        {
            get { return _actionIn; }
            set { _actionIn = value; }
        }
		private string _loginRemark;
		public string LoginRemark
		{
			get { return _loginRemark; }
			set { _loginRemark = value; }
		}
    /// <summary>
    /// 接受返回的信息
    /// </summary>
    /// <param name="unPacker"></param>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// Each getter is given a field name and a second value: ' ' for char fields, "" for
			// string fields and 0 for int fields. The reads don't depend on each other, so their
			// order has no effect on the result. Each property is simply overwritten, so calling
			// Parser again on another unpacker replaces every parsed value.
			OpEntrustWay = unPacker.GetChar("op_entrust_way", ' ');
			OpStation = unPacker.GetStr("op_station", "");
			InitDate = unPacker.GetInt("init_date", 0);
			CurrTime = unPacker.GetInt("curr_time", 0);
			SysStatus = unPacker.GetChar("sys_status", ' ');
			BranchNo = unPacker.GetInt("branch_no", 0);
			OperatorNo = unPacker.GetStr("operator_no", "");
			OperatorName = unPacker.GetStr("operator_name", "");
			OperStatus = unPacker.GetChar("oper_status", ' ');
			RoleType = unPacker.GetChar("role_type", ' ');
			PtSessionNo = unPacker.GetInt("pt_session_no", 0);
			// The token string is stored exactly as returned, with no trimming or checks.
			UserToken = unPacker.GetStr("user_token", "");
			ActionIn = unPacker.GetInt("action_in", 0);
			LoginRemark = unPacker.GetStr("login_remark", "");
		}
    }
}
