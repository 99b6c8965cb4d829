/*
 * Exception that carries a string error number alongside its message, and can optionally wrap an
 * inner exception. When the parameterless constructor is used, ErrorNo stays null. Every
 * constructor and the ErrorNo accessors are marked NoInlining.
 */
using System;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.T2Conn
{
    /// <summary>
    /// Ufx2的接口错误
    /// </summary>
    [Serializable]
    public class HsPboxException : Exception
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HsPboxException() : base() { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HsPboxException(string errorNo, string message) : base(message) { ErrorNo = errorNo; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HsPboxException(string errorNo, string message, Exception innerException) : base(message, innerException) { ErrorNo = errorNo; }

        public string ErrorNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }
}
