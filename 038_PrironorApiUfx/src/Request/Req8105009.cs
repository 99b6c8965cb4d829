/*
 * Builds the request for function 8105009. It holds operator details, a password, a user token and
 * a source and destination currency, and InitParams writes them into a T2 packer as one row.
 * Callers set the properties first and then call InitParams, because the packer receives whatever
 * the fields hold at that moment. The plaintext Password is stored as set. Only the Pwd getter
 * turns it into bytes, through Tool.PwdString2Byte and then Crypto.EncodeExCSharp, for the raw
 * password field.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    public class Req8105009 : IApiReq
    {
        /// <summary>
        /// RequestID is stored for the IApiReq contract, but InitParams never packs it, so it does
        /// not reach the packer.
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

        char _passwordType;
        /// <summary>
        /// 密码类型
        /// </summary>
        public char PasswordType
        {
            get { return _passwordType; }
            set { _passwordType = value; }
        }

        string _userToken;
        /// <summary>
        /// 用户令牌
        /// </summary>
        public string UserToken
        {
            get { return _userToken; }
            set { _userToken = value; }
        }

        string _moneyTypeSrc;
        /// <summary>
        /// 源资金币种
        /// </summary>
        public string MoneyTypeSrc
        {
            get { return _moneyTypeSrc; }
            set { _moneyTypeSrc = value; }
        }

        string _moneyTypeDest;
        /// <summary>
        /// 目标资金币种
        /// </summary>
        public string MoneyTypeDest
        {
            get { return _moneyTypeDest; }
            set { _moneyTypeDest = value; }
        }
        /// <summary>
        /// Pwd is computed on every read rather than cached, so changing Password later changes the
        /// bytes produced. InitParams reads it exactly once, for the password slot.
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
            // FunctionID is a constant with no setter, so every instance reports the same number.
            get { return 8105009; }
        }
        /// <summary>
        /// NoInlining stops the JIT from inlining InitParams, so it keeps its own call frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(Api.Ufx.Comm.IT2Packer packer, Api.Ufx.Comm.IT2DataHandler t2 = null)
        {
            
			// All nine fields are declared before any value is added. Each field's type matches
			// the C# type of its property: int goes to TYPE_INT, char to TYPE_CHAR, string to
			// TYPE_STRING, and the byte array Pwd to TYPE_RAW. The last two arguments are the same
			// for every field.
			packer.AddField("op_branch_no", Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("operator_no", Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("op_station", Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("password", Api.Ufx.Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("password_type", Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("user_token", Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("money_type_src", Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("money_type_dest", Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);

			// AddValue takes no field name, so each value lands in the field at the same position.
			// This list must follow the AddField order exactly. Swapping two lines, for example
			// OperatorNo and OpStation, would put the operator code into op_station.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OperatorNo);
			packer.AddValue(OpStation);
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
			packer.AddValue(MoneyTypeSrc);
			packer.AddValue(MoneyTypeDest);
        }
    }
}
