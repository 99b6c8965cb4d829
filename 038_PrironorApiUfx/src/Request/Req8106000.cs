/*
 * Builds the request for function 8106000. It carries operator details, a password and a user
 * token, plus branch, trade unit, currency, trader, product account, broker, platform type and
 * fund account values, as fourteen fields of one packed row. The properties are plain get/set
 * holders. InitParams reads each of them once: it declares every field on the packer, then appends
 * the values in the same order. The password is sent only through the Pwd getter, which converts
 * and encodes the stored string each time it is read.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    public class Req8106000 : IApiReq
    {
        /// <summary>
        /// RequestID is kept for the IApiReq contract, but InitParams does not write it to the
        /// packer.
        /// </summary>
        int _requestID;
        /// <summary>
        /// 请求参数序号
        /// </summary>
        public int RequestID
        {
            get { return _requestID; }
            set { _requestID = value; }
        }

        int _opBranchNo;
        /// <summary>
        /// 操作分支机构代码
        /// </summary>
        public int OpBranchNo
        {
            get { return _opBranchNo; }
            set { _opBranchNo = value; }
        }

        char _opEntrustWay;
        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay
        {
            get { return _opEntrustWay; }
            set { _opEntrustWay = value; }
        }

        string _opStation;
        /// <summary>
        /// 操作站点
        /// </summary>
        public string OpStation
        {
            get { return _opStation; }
            set { _opStation = value; }
        }

        string _operatorNo;
        /// <summary>
        /// 操作员代码
        /// </summary>
        public string OperatorNo
        {
            get { return _operatorNo; }
            set { _operatorNo = value; }
        }

        string _password;
        /// <summary>
        /// 资金帐户密码
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// This request has no password-type field. In the packed row, user_token comes directly
        /// after the raw password.
        /// </summary>
        string _userToken;
        /// <summary>
        /// 用户令牌
        /// </summary>
        public string UserToken
        {
            get { return _userToken; }
            set { _userToken = value; }
        }

        /// <summary>
        /// BranchNo is separate from OpBranchNo, and both are packed as ints: op_branch_no is the
        /// first field and branch_no the seventh.
        /// </summary>
        int _branchNo;
        /// <summary>
        /// 分支机构代码
        /// </summary>
        public int BranchNo
        {
            get { return _branchNo; }
            set { _branchNo = value; }
        }

        string _tradeUnit;
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit
        {
            get { return _tradeUnit; }
            set { _tradeUnit = value; }
        }

        string _moneyType;
        /// <summary>
        /// 资金币种
        /// </summary>
        public string MoneyType
        {
            get { return _moneyType; }
            set { _moneyType = value; }
        }

        string _traderId;
        /// <summary>
        /// 交易账户代码
        /// </summary>
        public string TraderId
        {
            get { return _traderId; }
            set { _traderId = value; }
        }

        string _prodAccount;
        /// <summary>
        /// 产品账号
        /// </summary>
        public string ProdAccount
        {
            get { return _prodAccount; }
            set { _prodAccount = value; }
        }

        string _brokerId;
        /// <summary>
        /// 投资者代码
        /// </summary>
        public string BrokerId
        {
            get { return _brokerId; }
            set { _brokerId = value; }
        }

        /// <summary>
        /// Any property left unset keeps its C# default: 0 for ints, '\0' for chars and null for
        /// strings. Those defaults are what InitParams passes to AddValue.
        /// </summary>
        char _accessPlatType;
        /// <summary>
        /// 访问平台类型
        /// </summary>
        public char AccessPlatType
        {
            get { return _accessPlatType; }
            set { _accessPlatType = value; }
        }

        string _fundAccount;
        /// <summary>
        /// 资金账户
        /// </summary>
        public string FundAccount
        {
            get { return _fundAccount; }
            set { _fundAccount = value; }
        }
        /// <summary>
        /// Pwd is recomputed on each read from the current Password, not stored. InitParams reads
        /// it once, as the fifth value.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        /// <summary>
        /// 接口功能号
        /// </summary>
        public int FunctionID
        {
            // FunctionID is a fixed value with no setter, so it is the same for every instance.
            get { return 8106000; }
        }
        /// <summary>
        /// NoInlining makes the JIT keep InitParams as a separate call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(Api.Ufx.Comm.IT2Packer packer, Api.Ufx.Comm.IT2DataHandler t2 = null)
        {
            
			// The fourteen fields are declared before any value. Here op_station comes before
			// operator_no, which is the reverse of Req8105009. Copying lines between the two
			// classes must keep each class's own order, or the two strings get swapped on the
			// wire.
			packer.AddField("op_branch_no", Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("operator_no", Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("password", Api.Ufx.Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("user_token", Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("trade_unit", Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("money_type", Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("trader_id", Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("prod_account", Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("broker_id", Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("access_plat_type", Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("fund_account", Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);

			// Values are matched to fields by position only, so this sequence mirrors the
			// declarations one for one. For example, the seventh value, BranchNo, fills the
			// seventh field, branch_no.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(OperatorNo);
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			packer.AddValue(BranchNo);
			packer.AddValue(TradeUnit);
			packer.AddValue(MoneyType);
			packer.AddValue(TraderId);
			packer.AddValue(ProdAccount);
			packer.AddValue(BrokerId);
			packer.AddValue(AccessPlatType);
			// FundAccount is the fourteenth and last value, which closes the row. Adding a field
			// means adding an AddField and an AddValue at the same position in both lists.
			packer.AddValue(FundAccount);
        }
    }
}
