/*
 * Carries a transfer serial number plus the request ID, error number and error message as the
 * result of a bank balance query. Each value is a private field behind a get/set property with no
 * checks, so a caller fills it and others read it in any order. It declares both IRequest and
 * IRspErrorInfo and has the same members as SpeedRspTransferField.
 */
using System.Runtime.CompilerServices;
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class SpeedRspQueryBankBalanceField : IRequest, IRspErrorInfo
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
        /// Any int is accepted, including 0, which is also the value before a setter runs.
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
        /// All three ints start at 0 and ErrorInfo at null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SpeedRspQueryBankBalanceField()
        {

        }
    }
}
