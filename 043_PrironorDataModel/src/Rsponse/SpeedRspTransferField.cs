/*
 * Carries the reply to a transfer: a transfer serial number plus the request ID, error number and
 * error message. Each value is a private field behind an unchecked get/set property, so the object
 * only holds what its creator sets. It declares both IRequest and IRspErrorInfo, and its members
 * match SpeedRspQueryBankBalanceField one for one.
 */
using System.Runtime.CompilerServices;
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class SpeedRspTransferField : IRequest, IRspErrorInfo
    {
        //期商方转帐流水号
        private int transferSerialID = 0;

        //请求ID
        private int requestID = 0;

        //错误代码
        private int errorNo = 0;

        //错误信息
        private string errorInfo = null;

        /// <summary>
        /// Plain int with no range check; a value of 0 cannot be told apart from one never set.
        /// </summary>
        public int TransferSerialID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.transferSerialID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.transferSerialID = value;
            }
        }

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
        /// Leaves TransferSerialID, RequestID and ErrorNo at 0 and ErrorInfo at null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SpeedRspTransferField()
        {

        }
    }
}
