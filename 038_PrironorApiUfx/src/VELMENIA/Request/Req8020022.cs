/*
 * Collects the inputs for request 8020022 and writes them into a T2 packer as one row of eight
 * columns. Callers set the properties and then call InitParams. InitParams declares every column
 * with AddField first and then appends the values with AddValue in matching order. The password is
 * encoded from Password only when Pwd is read inside InitParams, and RequestID is kept on the
 * object but not packed.
 */
using A83qES85rpywKVsjn0;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
	/// <summary>
	/// Implements IApiReq. Unlike Req8020021 and Req8020023, it has no BranchNo, RequestNum or
	/// PositionStr, and it carries FutuCode instead.
	/// </summary>
	public class Req8020022:IApiReq
    {

        /// <summary>
        /// 请求序号
        /// </summary>
        private int _requestId;

        /// <summary>
        /// 操作席位所属机构
        /// </summary>
        private int _opBranchNo;

        /// <summary>
        /// 委托方式
        /// </summary>
        private char _opEntrustWay;

        /// <summary>
        /// 站点地址
        /// </summary>
        private string _opStation;

        /// <summary>
        /// 操作员代码
        /// </summary>
        private string _operatorNo;

        /// <summary>
        /// 操作员密码
        /// </summary>
        private string _password;

        /// <summary>
        /// 密码类别
        /// </summary>
        private char _passwordType;

        /// <summary>
        /// 操作员token
        /// </summary>
        private string _userToken;

        /// <summary>
        /// 合约代码
        /// </summary>
        private string _futuCode;

        /// <summary>
        /// 请求序号
        /// </summary>
        public int RequestID
        {
            // InitParams does not read this value, so it never reaches the packer.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _requestId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _requestId = value;
            }
        }

        /// <summary>
        /// 操作席位所属机构
        /// </summary>
        public int OpBranchNo
        {
            // Packed first, into the only TYPE_INT column of this request.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _opBranchNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _opBranchNo = value;
            }
        }

        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay
        {
            // Packed into a TYPE_CHAR column. It is '\0' if the caller never sets it.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _opEntrustWay;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _opEntrustWay = value;
            }
        }

        /// <summary>
        /// 站点地址
        /// </summary>
        public string OpStation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _opStation;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _opStation = value;
            }
        }

        /// <summary>
        /// 操作员代码
        /// </summary>
        public string OperatorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _operatorNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _operatorNo = value;
            }
        }

        /// <summary>
        /// 操作员密码
        /// </summary>
		public string Password
        {
            // Stored as plain text and sent only in encoded form through Pwd.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _password;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _password = value;
            }
        }

        /// <summary>
        /// 密码类别
        /// </summary>
		public char PasswordType
        {
            // Packed after the encoded password, the opposite order from Req8020021.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _passwordType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _passwordType = value;
            }
        }

        /// <summary>
        /// 操作员token
        /// </summary>
        public string UserToken
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _userToken;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _userToken = value;
            }
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string FutuCode
        {
            // Packed last, into the final STRING column, which is declared with key 3234.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _futuCode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _futuCode = value;
            }
        }

        /// <summary>
        /// 加密后的密码字节数组
        /// </summary>
		public byte[] Pwd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Encoded again from the current Password on each read, first through
                // Tool.PwdString2Byte and then Crypto.EncodeExCSharp.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        public int FunctionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Constant request number for this request type.
                return 8020022;
            }
        }

        /// <summary>
        /// The eight AddField calls must stay aligned with the eight AddValue calls. The packer
        /// receives values by position, not by name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer,IT2DataHandler t2=null)
        {
            // Column types in order: INT, CHAR, STRING, STRING, RAW, CHAR, STRING, STRING. Every
            // column uses the same trailing arguments, 16000000 and 4.
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780),T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858),T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078),T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2080),T2PackerFieldType.TYPE_STRING,16000000,4);
			// Unlike Req8020021, the RAW column for the encoded password is declared before the
			// CHAR column for the password type.
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838),T2PackerFieldType.TYPE_RAW,16000000,4);
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23808),T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502),T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3234),T2PackerFieldType.TYPE_STRING,16000000,4);
			// OpBranchNo, OpEntrustWay and OpStation fill the first three columns. OperatorNo
			// follows directly because this request has no branch column.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(OperatorNo);
			// Pwd goes before PasswordType so that each lands in its RAW and CHAR column
			// respectively.
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			// UserToken and FutuCode fill the last two STRING columns.
			packer.AddValue(UserToken);
			packer.AddValue(FutuCode);
		}
    }
}
