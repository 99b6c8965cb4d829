/*
 * Coded exception for session-level failures that can also record an integer function id; the
 * two-argument constructor leaves FunctionId at 0.
 */
using System.Runtime.CompilerServices;
namespace Alnonex.H5.SDK
{
	public class H5SessionException : H5Exception
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public H5SessionException(int errorNo, string errorInfo) : base(errorNo, errorInfo)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public H5SessionException(int functionId, int errorNo, string errorInfo) : base(errorNo, errorInfo)
		{
			this.FunctionId = functionId;
		}

		public int FunctionId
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ToShortString()
		{
			// Puts the function id, not the type name, in the first slot, so function id 1001
			// gives "1001 ErrorNo:... ErrorInfo:...".
			return string.Format("{0} ErrorNo:{1} ErrorInfo:{2}", this.FunctionId, this.ErrorNo, this.ErrorInfo);
		}

		private int functionId;
	}
}
