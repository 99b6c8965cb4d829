/*
 * Holds the parameters of one request with function number 8020014 and writes them into a T2
 * packer. A caller sets the properties, then calls InitParams, which first declares eighteen typed
 * fields and then appends eighteen values in the same order, so the nth value fills the nth field.
 * Password itself is never packed; the encoded bytes from Pwd are sent in its place.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.VELMENIA.Request
{
	public class Req8020014 : IApiReq
	{

		/// <summary>
		/// Not written by InitParams, so it never reaches the packed field list.
		/// </summary>
		public int RequestID
		{
			get;
			set;
		}

		public int OpBranchNo
		{
			get;
			set;
		}

		public char OpEntrustWay
		{
			get;
			set;
		}

		public string OpStation
		{
			get;
			set;
		}

		public string OperatorNo
		{
			get;
			set;
		}

		public string Password
		{
			get;
			set;
		}

		/// <summary>
		/// Computed anew on each read: Password goes through Tool.PwdString2Byte and the result
		/// through Crypto.EncodeExCSharp, so a change to Password shows up in the next read.
		/// </summary>
		public byte[] Pwd
		{
			get
			{
				return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
			}
		}

		public string UserToken
		{
			get;
			set;
		}

		public int BranchNo
		{
			get;
			set;
		}

		public string TraderAccount
		{
			get;
			set;
		}

		public string TraderId
		{
			get;
			set;
		}

		public char OperatorKind
		{
			get;
			set;
		}

		public string ExchangeType
		{
			get;
			set;
		}

		public string FutuCode
		{
			get;
			set;
		}

		public char EntrustBs
		{
			get;
			set;
		}

		public char SortDirection
		{
			get;
			set;
		}

		public char QueryMode
		{
			get;
			set;
		}

		public int RequestNum
		{
			get;
			set;
		}

		public char HedgeFlag
		{
			get;
			set;
		}

		public string PositionStr
		{
			get;
			set;
		}

		/// <summary>
		/// Fixed and equal to the number in the class name, so one instance always stands for this
		/// one function.
		/// </summary>
		public int FunctionID
		{
			get
			{
				return 8020014;
			}
		}

		/// <summary>
		/// All field declarations must come before any value, because values are matched to fields
		/// by position.
		/// </summary>
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Each field's type must match its value below: int properties go to TYPE_INT, char to
			// TYPE_CHAR, string to TYPE_STRING, and the byte array to TYPE_RAW.
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2080), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22970), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2436), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24014), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1004), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3234), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1206), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23982), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24110), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23956), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24134), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// To insert a field, add its AddField and its AddValue at the same position in both
			// lists, or every later value lands in the wrong field.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(OperatorNo);
			// The fifth value is the byte array and fills the fifth field, the only one declared
			// TYPE_RAW.
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			packer.AddValue(BranchNo);
			packer.AddValue(TraderAccount);
			packer.AddValue(TraderId);
			packer.AddValue(OperatorKind);
			packer.AddValue(ExchangeType);
			packer.AddValue(FutuCode);
			packer.AddValue(EntrustBs);
			packer.AddValue(SortDirection);
			packer.AddValue(QueryMode);
			packer.AddValue(RequestNum);
			packer.AddValue(HedgeFlag);
			packer.AddValue(PositionStr);
		}

		/// <summary>
		/// Properties start at their type defaults: 0 for ints, '\0' for chars, and null for
		/// strings until set.
		/// </summary>
		public Req8020014()
		{
		}

	}
}
