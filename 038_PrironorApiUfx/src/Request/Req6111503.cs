/*
 * Builds the parameter set for request function 6111503 and writes it into a T2 packer. Callers
 * set the public properties, then call InitParams, which declares fourteen named fields and
 * appends one value for each, in the same order. The password is never packed as typed text: the
 * Pwd getter converts Password to bytes and encodes it each time it is read, and that byte array
 * is sent in a raw field.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
	public class Req6111503 : IApiReq
	{
		/// <summary>
		/// Derived on every read from the current Password via Tool.PwdString2Byte and then
		/// Crypto.EncodeExCSharp, so changing Password changes what is packed. There is no setter,
		/// so the encoded bytes cannot be assigned directly.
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

		public string OperatorNo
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

		public int BranchNo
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

		public string ExchangeType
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

		public char QueryMode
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

		public string EnExchangeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

        /// <summary>
        /// Fixed identifier for this request type. It matches the number in the class name.
        /// </summary>
        public int FunctionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 6111503;
            }
        }

        /// <summary>
        /// Has two phases: every AddField call comes before any AddValue call. The packer takes
        /// values by position, so the Nth value belongs to the Nth declared field. The t2 argument
        /// defaults to null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Every field is declared with the same two trailing arguments. Only the name and the
			// type differ from line to line.
			packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("ptinvestaccount", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Declared as TYPE_RAW because the value supplied for it is the byte array from Pwd,
			// not the Password string.
			packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("query_mode", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
		    // This sequence mirrors the field list above item for item. Adding, removing or
		    // reordering a field without the matching change here would shift every later value
		    // into the wrong field.
		    packer.AddValue(OpBranchNo);
		    packer.AddValue(OpEntrustWay);
		    packer.AddValue(OpStation);
		    packer.AddValue(PtinvestAccount);
		    packer.AddValue(BranchNo);
		    packer.AddValue(TradeUnit);
		    packer.AddValue(OperatorNo);
		    // Eighth value, matching the eighth field, password. Reading Pwd here runs the
		    // encoding at pack time.
		    packer.AddValue(Pwd);
		    packer.AddValue(StockCode);
		    packer.AddValue(UserToken);
		    packer.AddValue(QueryMode);
		    packer.AddValue(ExchangeType);
		    packer.AddValue(RequestNum);
		    packer.AddValue(PositionStr);
		}
	}
}
