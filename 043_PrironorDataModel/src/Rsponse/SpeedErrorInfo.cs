/*
 * Carries an error result as three mutable values, an error number, a request ID and a message,
 * each stored in a private field behind an unchecked get/set property; nothing is computed and the
 * values may be set in any order.
 */
using System.Runtime.CompilerServices;
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
     public class SpeedErrorInfo: IRequest, IRspErrorInfo
     {
    
		//错误属性相关
		 private int errorNo = 0;


		
		 private int requestID = 0;
		
		
		 private string errorInfo = null;
		
		public int ErrorNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.errorNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.errorNo = value;
			}
		}
		
		public int RequestID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.requestID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.requestID = value;
			}
		}
		
		public string ErrorInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.errorInfo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.errorInfo = value;
			}
		}
		
        /// <summary>
        /// New instances read ErrorNo 0, RequestID 0 and ErrorInfo null until a setter runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SpeedErrorInfo()
		{

		}
     }
}
