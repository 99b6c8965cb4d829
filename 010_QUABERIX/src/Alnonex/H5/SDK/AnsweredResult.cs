/*
 * Carries a success-or-failure outcome as an error flag plus a message. Both start as false and
 * null. Any caller can read them, but only this class or a derived one can change them, through
 * the protected setters.
 */
using System.Runtime.CompilerServices;

namespace Alnonex.H5.SDK
{
    public class AnsweredResult : IAnsweredResult
    {
        private bool hasError;
        private string error;
        public bool HasError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return hasError;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                hasError = value;
            }
        }

        public string Error
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return error;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                error = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AnsweredResult()
        {
        }
    }
}
