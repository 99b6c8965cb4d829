/*
 * Holds one reply record as flat properties: ErrorNo, ErrorInfo, InitDate, SysStatus, CurrDate and
 * CurrTime, all filled by Parser from an IT2UnPacker. A caller creates the instance, whose
 * constructor sets no property, and then calls Parser with the unpacker. RequestID is left to the
 * caller. Each property is a plain get and set over its own private field, with
 * MethodImplOptions.NoInlining so the JIT never inlines the accessor.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Response
{
	public class Rsp330000 : IApiRsp
	{
		/// <summary>
		/// Parser never assigns RequestID, so it keeps what the caller set, or 0 on a new instance.
		/// </summary>
		private int requestId;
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
		private int errorNo;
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
		private string errorInfo;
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
		/// <summary>
		/// InitDate, CurrDate and CurrTime stay plain ints, exactly as GetInt returns them; nothing
		/// here turns them into a date or time type.
		/// </summary>
		private int initDate;
		public int InitDate
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.initDate;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.initDate = value;
			}
		}
		private char sysStatus;
		public char SysStatus
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.sysStatus;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.sysStatus = value;
			}
		}
		private int currDate;
		public int CurrDate
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.currDate;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.currDate = value;
			}
		}
		private int currTime;
		public int CurrTime
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.currTime;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.currTime = value;
			}
		}
		/// <summary>
		/// Makes one unpacker read per property, with the key from zgnUYztRHj2 for that number and
		/// a second argument of the matching type: 0 for ints, "" for ErrorInfo and a space for
		/// SysStatus. A second call on the same instance overwrites all six values.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			this.ErrorNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0);
			this.ErrorInfo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), "");
			this.InitDate = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(884), 0);
			this.SysStatus = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5710), ' ');
			this.CurrDate = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3508), 0);
			this.CurrTime = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3594), 0);
		}
		/// <summary>
		/// Sets no field, so before Parser runs the ints are 0, ErrorInfo is null and SysStatus is
		/// '\0' rather than the space Parser passes.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Rsp330000()
		{
			sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
		}
	}
}
