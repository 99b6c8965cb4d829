/*
 * Carries the reply to a password update, which holds only the request ID, error number and error
 * message, each a private field behind an unchecked get/set property. It declares both IRequest
 * and IRspErrorInfo.
 */
using System.Runtime.CompilerServices;
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class SpeedRspUserPasswordUpdateField : IRequest, IRspErrorInfo
    {

		//请求ID
		private int requestID = 0;


		//错误代码
		private int errorNo = 0;

		//错误信息
		private string errorInfo = null;

		//错误属性相关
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
        /// Both ints start at 0 and ErrorInfo at null until set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SpeedRspUserPasswordUpdateField()
		{

		}
	}
}
