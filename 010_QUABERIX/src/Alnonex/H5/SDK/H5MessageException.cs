/*
 * Extends the coded exception with three unsigned identifiers, each 0 when omitted, so a failure
 * can be tied to the message it came from. GroupAdapter.AddRecords fills the business and function
 * ids and passes 0 for the group.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Versioning;
namespace Alnonex.H5.SDK
{
	public class H5MessageException : H5Exception
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public H5MessageException(int errorNo, string errorInfo, uint bizID = 0u, uint funcId = 0u, uint groupId = 0u) : base(errorNo, errorInfo)
		{
			this.BizId = bizID;
			this.FunctionId = funcId;
			this.GroupId = groupId;
		}

		public uint BizId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.bizId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.bizId = value;
			}
		}

		public uint FunctionId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.functionId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.functionId = value;
			}
		}

		public uint GroupId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.groupId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.groupId = value;
			}
		}

		/// <summary>
		/// Uses the short type name instead of the full one. Because this is not an override, a
		/// reference typed as H5Exception still calls the base version.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ToShortString()
		{
			return string.Format("{0} ErrorNo:{1} ErrorInfo:{2}", this.GetType().Name, this.ErrorNo, this.ErrorInfo);
		}

		private uint bizId;

		private uint functionId;

		private uint groupId;
	}
}
