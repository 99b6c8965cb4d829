/*
 * Pairs an error number, kept as a string, with a Token payload; both properties store whatever
 * they are given without checks.
 */
using System.Runtime.CompilerServices;



namespace QUABERIX.Adapter.Communication.http
{
    public class TokenJson
    {
        private string errorNumber;

        /// <summary>
        /// Null until assigned, so reading Data.access_token on a fresh instance throws
        /// NullReferenceException.
        /// </summary>
        private Token data;
        
        public string Err_no
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return errorNumber;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                errorNumber = value;
            }
        }
        
        public Token Data
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return data;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                data = value;
            }
        }

        /// <summary>
        /// No defaults are set, so Err_no and Data both start null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TokenJson()
        {
            Kuee3iJt2fIa1oqNJi.JeDSVrYdP7NBLAHlqY.m3brwQBz4eP7Z();
        }
    }
}
