/*
 * Collects the inputs for request 8020021 and writes them into a T2 packer as one row. Callers set
 * the public properties and then pass a packer to InitParams. InitParams declares ten columns with
 * AddField and then adds ten values with AddValue in the same order, so a value's position in the
 * second list links it to its column. The password stays as plain text in Password until Pwd is
 * read during packing, which passes it through Tool.PwdString2Byte and Crypto.EncodeExCSharp.
 * RequestID is stored but never written to the packer.
 */
using A83qES85rpywKVsjn0;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
	/// <summary>
	/// Implements IApiReq, where FunctionID gives the request number and InitParams fills the
	/// packer. An instance reused for several calls sends whatever values were set last.
	/// </summary>
	public class Req8020021:IApiReq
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
            // InitParams never reads this value, so it stays with the object and is not part of
            // the packed row.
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
            // Packed first, into the first TYPE_INT column declared in InitParams.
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
            // Packed second, into a TYPE_CHAR column. If it is never set, the value sent is the
            // char default, '\0'.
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
                // Computed again on every read from the current Password. This means a change to
                // Password after it was set still changes what InitParams sends. The plain-text
                // Password is never added to the packer itself.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        public int FunctionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Constant request number. It is the only thing that differs from Req8020023,
                // whose columns and values are packed in the same order.
                return 8020021;
            }
        }

        /// <summary>
        /// Declares all columns before adding any value. If either the AddField list or the
        /// AddValue list is reordered without the other, a value lands under the wrong column name
        /// and type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer,IT2DataHandler t2=null)
        {
            // Each column name comes from aa3ZUEpaWbDgcMjtef.zgnUYztRHj2 with its own numeric key,
            // and every column takes the same trailing arguments, 16000000 and 4. The types run
            // INT, CHAR, STRING, INT, STRING, CHAR, RAW, STRING, INT, STRING.
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780),T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858),T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078),T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906),T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2080),T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23808),T2PackerFieldType.TYPE_CHAR,16000000,4);
			// This is the only TYPE_RAW column, and it receives the byte array returned by Pwd.
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838),T2PackerFieldType.TYPE_RAW,16000000,4);
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502),T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23956),T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758),T2PackerFieldType.TYPE_STRING,16000000,4);
			// Values follow the column order: OpBranchNo, OpEntrustWay and OpStation fill columns
			// one to three.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			// BranchNo fills the second TYPE_INT column, and OperatorNo fills the string column
			// after it.
			packer.AddValue(BranchNo);
			packer.AddValue(OperatorNo);
			// Here PasswordType comes before the encoded password, matching the CHAR-then-RAW
			// column order above.
			packer.AddValue(PasswordType);
			// Reading Pwd at this point runs the encoding while the packer is being filled.
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			// RequestNum and PositionStr end the row, filling the last INT column and the last
			// STRING column.
			packer.AddValue(RequestNum);
			packer.AddValue(PositionStr);
		}
    }
}
