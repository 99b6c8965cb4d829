/*
 * Carries the parts of an access-token response: the token type, the access and refresh tokens, a
 * lifetime and a scope. Each lowercase underscore-named property just reads or writes one private
 * field with no checks, so null strings and any integer are kept as given.
 */
using System.Runtime.CompilerServices;



namespace QUABERIX.Adapter.Communication.http
{
    public class Token
    {
        private string tokenType;

        private string accessToken;

        /// <summary>
        /// Stays 0 until set; nothing here turns it into an expiry time.
        /// </summary>
        private int expiresIn;

        private string refreshToken;

        private string tokenScope;
        
        /// <summary>
        /// The property names match the keys of the token response, so renaming one could stop a
        /// name-based JSON mapping from filling it.
        /// </summary>
        public string token_type
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return tokenType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                tokenType = value;
            }
        }
        
        public string access_token
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return accessToken;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                accessToken = value;
            }
        }
        
        public int expires_in
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return expiresIn;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                expiresIn = value;
            }
        }
        
        public string refresh_token
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return refreshToken;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                refreshToken = value;
            }
        }
        
        public string scope
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return tokenScope;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                tokenScope = value;
            }
        }

        /// <summary>
        /// Fields start as null and 0; the only work done here is the same parameterless static
        /// call the other constructors in this document make.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Token()
        {
            Kuee3iJt2fIa1oqNJi.JeDSVrYdP7NBLAHlqY.m3brwQBz4eP7Z();
        }
    }
}
