/*
 * Collects the inputs for request 8020023 and writes them into a T2 packer as one row of ten
 * columns. The properties, column keys, column types and packing order match Req8020021 exactly,
 * and only FunctionID differs. Callers fill the properties and then call InitParams, which
 * declares all columns before appending values in the same order. Pwd produces the encoded
 * password from Password when it is read, and RequestID is not packed.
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
	/// Implements IApiReq. Each property is a plain field wrapper, and all of them except RequestID
	/// feed InitParams.
	/// </summary>
	public class Req8020023:IApiReq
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
        /// 营业部代码
        /// </summary>
        private int _branchNo;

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
        /// 请求数量
        /// </summary>
        private int _requestNum;

        /// <summary>
        /// 定位串
        /// </summary>
        private string _positionStr;

        /// <summary>
        /// 请求序号
        /// </summary>
        public int RequestID
        {
            // Stays on the object only, because InitParams does not pack it.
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
            // Sent as the first value, into the first TYPE_INT column.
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
        /// 营业部代码
        /// </summary>
        public int BranchNo
        {
            // Sent fourth, into the second TYPE_INT column.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _branchNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _branchNo = value;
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
            // Never packed directly. Only its encoded form from Pwd is sent.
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
            // Packed sixth, into the CHAR column declared just before the RAW password column.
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
        /// 请求数量
        /// </summary>
        public int RequestNum
        {
            // Packed into the third TYPE_INT column, just before PositionStr.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _requestNum;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _requestNum = value;
            }
        }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _positionStr;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _positionStr = value;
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
                // Re-encoded from the current Password on every read. If Password changes before
                // InitParams runs, the bytes sent change with it.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        public int FunctionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Constant request number. It is the only value here that differs from Req8020021.
                return 8020023;
            }
        }

        /// <summary>
        /// If a column is added, moved or removed, the matching AddValue call must change at the
        /// same position. Otherwise values shift into columns of the wrong type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer,IT2DataHandler t2=null)
        {
            // Column names come from aa3ZUEpaWbDgcMjtef.zgnUYztRHj2 with one key each, and every
            // column takes the trailing arguments 16000000 and 4. The types are INT, CHAR, STRING,
            // INT, STRING, CHAR, RAW, STRING, INT, STRING.
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780),T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858),T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078),T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906),T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2080),T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23808),T2PackerFieldType.TYPE_CHAR,16000000,4);
			// This RAW column receives the bytes from Pwd, the only non-scalar value in the row.
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838),T2PackerFieldType.TYPE_RAW,16000000,4);
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502),T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23956),T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758),T2PackerFieldType.TYPE_STRING,16000000,4);
			// The first five values, OpBranchNo through OperatorNo, fill the first five columns in
			// order.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(OperatorNo);
			// PasswordType is sent before Pwd, matching the CHAR-then-RAW order of the
			// declarations.
			packer.AddValue(PasswordType);
			packer.AddValue(Pwd);
			// UserToken, RequestNum and PositionStr fill the last three columns.
			packer.AddValue(UserToken);
			packer.AddValue(RequestNum);
			packer.AddValue(PositionStr);
		}
    }
}
