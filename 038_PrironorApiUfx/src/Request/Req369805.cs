/*
 * Builds the request packet for function 369805 from values that callers set on its public
 * properties. The caller assigns the properties and then passes a packer to InitParams, which
 * declares twelve fields and then writes one value per field, taking each value from the matching
 * property. The password is not packed from Password directly. The Pwd getter passes Password
 * through PwdString2Byte and then Crypto.EncodeExCSharp, and the resulting byte array fills a
 * raw-typed field. The properties only store and return their backing fields, with no checks, so
 * every value, null strings included, reaches AddValue unchanged.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    // 佣金调整增加
    public class Req369805:IApiReq
    {
        /// <summary>
        /// MethodImplOptions.NoInlining stops the JIT from inlining this member into its callers.
        /// The same attribute sits on every accessor and method of the class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req369805()
        {
            #region 属性初始化
            #endregion
        }

        /// <summary>
        /// Pwd is computed again on each read and never cached, so it reflects Password at the
        /// moment it is read. InitParams reads it while packing, so Password should hold its final
        /// value before InitParams runs.
        /// </summary>
        public byte[] Pwd { [MethodImpl(MethodImplOptions.NoInlining)] get { return Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Password.PwdString2Byte());}}
        #region 属性变量  请求参数
        /// <summary>
        /// RequestID is kept on the object only. InitParams never writes it into the packer.
        /// </summary>
        private int _requestId;
        /// <summary>
        /// 请求id
        /// </summary>
        public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{return _requestId;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{_requestId = value;}
        }
        private int _opBranchNo;
        /// <summary>
        /// 操作分支机构
        /// </summary>
        public int OpBranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{return _opBranchNo;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{_opBranchNo = value;}
        }
        /// <summary>
        /// This value is packed into a TYPE_CHAR field. If it is never assigned, the default char
        /// '\0' is what gets passed to AddValue.
        /// </summary>
        private char _opEntrustWay;
        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{return _opEntrustWay;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{_opEntrustWay = value;}
        }
        private string _opStation;
        /// <summary>
        /// 站点地址
        /// </summary>
        public string OpStation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{return _opStation;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{_opStation = value;}
        }
        private int _branchNo;
        /// <summary>
        /// 分支机构
        /// </summary>
        public int BranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{return _branchNo;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{_branchNo = value;}
        }
        private string _operatorNo;
        /// <summary>
        /// 操作员代码
        /// </summary>
        public string OperatorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{return _operatorNo;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{_operatorNo = value;}
        }
        /// <summary>
        /// This plain-text value is never packed itself. Only the byte array derived from it
        /// through Pwd goes into the password field.
        /// </summary>
        private string _password;
        /// <summary>
        /// 密码
        /// </summary>
        public string Password
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{return _password;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{_password = value;}
        }
        /// <summary>
        /// Like OpEntrustWay, this is a single char packed as TYPE_CHAR, and it falls back to '\0'
        /// when unset.
        /// </summary>
        private char _passwordType;
        /// <summary>
        /// 密码类型
        /// </summary>
        public char PasswordType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{return _passwordType;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{_passwordType = value;}
        }
        private string _userToken;
        /// <summary>
        /// 用户令牌
        /// </summary>
        public string UserToken
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{return _userToken;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{_userToken = value;}
        }
        private string _modelCode;
        /// <summary>
        /// 适用范围
        /// </summary>
        public string ModelCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{return _modelCode;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{_modelCode = value;}
        }
        private string _exchangeType;
        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{return _exchangeType;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{_exchangeType = value;}
        }
        private string _stockCode;
        /// <summary>
        /// 股票代码
        /// </summary>
        public string StockCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{return _stockCode;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{_stockCode = value;}
        }
        /// <summary>
        /// Amount is packed as TYPE_DOUBLE. Because double is binary floating point, a decimal
        /// amount such as 0.1 is held only approximately.
        /// </summary>
        private double _amount;
        /// <summary>
        /// 金额
        /// </summary>
        public double Amount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{return _amount;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{_amount = value;}
        }
        #endregion
        #region 请求方法
        /// <summary>
        /// 请求功能号
        /// </summary>
        public int FunctionID
        {
            // FunctionID is constant. It returns 369805 whatever the properties hold.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 369805;
            }
        }

        /// <summary>
        /// 初始化参数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer,IT2DataHandler t2 = null)
        {
	        // The whole field layout is declared before any value is added. Every field passes the
	        // same two trailing arguments, 16000000 and 4; only the name and the type change. Each
	        // type here has to agree with the C# type later given to AddValue for the same
	        // position: int, char, string, byte[] or double.
	        packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
	        packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR,16000000,4);
	        packer.AddField("op_station",T2PackerFieldType.TYPE_STRING,16000000,4);
	        packer.AddField("branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
	        packer.AddField("operator_no",T2PackerFieldType.TYPE_STRING,16000000,4);
	        // This field is declared TYPE_RAW because the value written for it is the byte array
	        // from Pwd rather than a string.
	        packer.AddField("password",T2PackerFieldType.TYPE_RAW,16000000,4);
	        packer.AddField("password_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
	        packer.AddField("user_token",T2PackerFieldType.TYPE_STRING,16000000,4);
	        packer.AddField("model_code",T2PackerFieldType.TYPE_STRING,16000000,4);
	        packer.AddField("exchange_type",T2PackerFieldType.TYPE_STRING,16000000,4);
	        packer.AddField("stock_code",T2PackerFieldType.TYPE_STRING,16000000,4);
	        // amount is the last field and the only one this request adds beyond the eleven it
	        // shares with Req369806.
	        packer.AddField("amount",T2PackerFieldType.TYPE_DOUBLE,16000000,4);

	        // Values follow exactly the order and count of the AddField calls, twelve of each.
	        // Adding or removing a field means editing both lists at the same position; otherwise
	        // each later value is paired with the wrong field name.
	        packer.AddValue(OpBranchNo);		// 操作分支机构
	        packer.AddValue(OpEntrustWay);		// 委托方式
	        packer.AddValue(OpStation);		// 站点地址
	        packer.AddValue(BranchNo);		// 分支机构
	        packer.AddValue(OperatorNo);		// 操作员代码
	        // Reading Pwd here runs the PwdString2Byte and EncodeExCSharp conversion at this
	        // point, once for each InitParams call.
	        packer.AddValue(Pwd);		// 密码
	        packer.AddValue(PasswordType);		// 密码类型
	        packer.AddValue(UserToken);		// 用户令牌
	        packer.AddValue(ModelCode);		// 适用范围
	        packer.AddValue(ExchangeType);		// 交易市场
	        packer.AddValue(StockCode);		// 股票代码
	        // The double is written last to match the amount field declared last.
	        packer.AddValue(Amount);		// 金额
        }
        #endregion
    }
}
