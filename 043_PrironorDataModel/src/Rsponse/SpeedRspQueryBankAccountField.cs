/*
 * Holds the reply to a bank account query: three text values about the account and bank, plus the
 * request ID, error number and error message that the other reply classes here also carry. Every
 * member is a private field behind a get/set property that stores and returns the value unchanged,
 * with no validation. The object is filled by whoever builds it and can be read afterwards in any
 * order. It declares both IRequest and IRspErrorInfo.
 */
using System.Runtime.CompilerServices;
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class SpeedRspQueryBankAccountField : IRequest, IRspErrorInfo
    {
        //入金银行帐号
        private string bankAccountID = null;

        //入银行的编码
        private string bankID = null;

        //银行名称
        private string bankName = null;

        //请求ID
        private int requestID = 0;

        //错误代码
        private int errorNo = 0;

        //错误信息
        private string errorInfo = null;
        public string BankAccountID
        {
            // NoInlining tells the JIT not to inline this accessor, so each read and write of a
            // property in these classes remains a real method call.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.bankAccountID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Null or empty strings are stored as given; no field here checks its input.
                this.bankAccountID = value;
            }
        }

        public string BankID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.bankID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.bankID = value;
            }
        }

        public string BankName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.bankName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.bankName = value;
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
        /// The three strings start null and the three ints start at 0 until set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SpeedRspQueryBankAccountField()
        {

        }
    }
}
