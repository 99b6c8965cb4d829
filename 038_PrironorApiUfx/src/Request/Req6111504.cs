/*
 * Builds the parameter set for request function 6111504 and writes it into a T2 packer. Callers
 * fill the public properties and then call InitParams, which declares fifteen named fields and
 * appends a value for each, in matching order. As with the 6111503 request, the password goes out
 * as encoded bytes computed by the Pwd getter. This request adds a password type sent alongside
 * it, an entrust number and a sort direction.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
	public class Req6111504 : IApiReq
	{
		/// <summary>
		/// Recomputed from Password on each access by converting the string to bytes with
		/// Tool.PwdString2Byte and passing the result to Crypto.EncodeExCSharp. It has no setter.
		/// </summary>
		public byte[] Pwd
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
			}
		}

		public int RequestID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public int OpBranchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public char OpEntrustWay
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public string OpStation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public int BranchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public char PasswordType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public string Password
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public string UserToken
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public string PtinvestAccount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public string TradeUnit
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public string StockCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public char SortDirection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public int EntrustNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public string PositionStr
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public int RequestNum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public string OperatorNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

        /// <summary>
        /// Constant identifier for this request, equal to the number in the class name.
        /// </summary>
        public int FunctionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 6111504;
            }
        }

        /// <summary>
        /// Unlike the 6111503 request, t2 has no default value here, so callers that use this class
        /// type directly must pass it. All fields are declared before any value is added, because
        /// values are matched to fields by position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2)
		{
			packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("ptinvestaccount", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// This raw field carries the encoded bytes from Pwd. The password_type char declared
			// right after it is a separate field, filled from PasswordType.
			packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// entrust_no is packed as an int and sort_direction as a single char.
			packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
		    // Order must match the field declarations exactly. For example, the ninth value,
		    // PasswordType, lands in password_type only because it is the ninth field declared
		    // above.
		    packer.AddValue(OpBranchNo);
		    packer.AddValue(OpEntrustWay);
		    packer.AddValue(OpStation);
		    packer.AddValue(PtinvestAccount);
		    packer.AddValue(BranchNo);
		    packer.AddValue(TradeUnit);
		    packer.AddValue(OperatorNo);
		    // Reading Pwd triggers the encoding of Password at this point.
		    packer.AddValue(Pwd);
		    packer.AddValue(PasswordType);
		    packer.AddValue(StockCode);
		    packer.AddValue(UserToken);
		    packer.AddValue(EntrustNo);
		    packer.AddValue(SortDirection);
		    packer.AddValue(RequestNum);
		    packer.AddValue(PositionStr);
		}
	}
}
