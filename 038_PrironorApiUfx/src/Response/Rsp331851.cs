/*
 * Holds one decoded reply. Parser reads an error number, an error text and a single-character flag
 * from an IT2UnPacker by key and stores them through the public properties. Each key comes from a
 * zgnUYztRHj2 call with a fixed numeric argument. RequestID is not read by Parser and is left for
 * the caller to assign.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Response
{
	public class Rsp331851 : Prironor.Api.Ufx.T2Conn.IApiRsp
	{
		/// <summary>
		/// Parser does not write this field, so it keeps whatever is set through RequestID, or 0 if
		/// nothing is.
		/// </summary>
		private int requestId;

		private int errorNo;

		private string errorInfo;

		private char billFlag;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// Keys 832 and 852 are read the same way in the other response classes, so each of
			// them exposes the same ErrorNo and ErrorInfo pair.
			ErrorNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0);
			ErrorInfo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), "");
			// The default argument here is a space, not the '0' that TransferDirection in
			// Rsp332200 uses, so the two flags fall back to different characters.
			BillFlag = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(10762), ' ');
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Rsp331851()
		{
			sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
		}

		public int RequestID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.requestId;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.requestId = value;
			}
		}

		public int ErrorNo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.errorNo;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.errorNo = value;
			}
		}

		public string ErrorInfo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.errorInfo;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.errorInfo = value;
			}
		}

		public char BillFlag
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.billFlag;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.billFlag = value;
			}
		}
	}
}
