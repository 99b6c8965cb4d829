/*
 * Holds the error number and error text reported with reply rows by RequestHelper2; ErrorNo starts
 * at 0 and ErrorInfo starts null until set.
 */
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Impl
{
    public class RspInfo
    {
        int nErrorNo = 0;
        string sErrorInfo;

        public int ErrorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return nErrorNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { nErrorNo = value; }
        }
        public string ErrorInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return sErrorInfo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { sErrorInfo = value; }
        }
    }
}
