/*
 * Pairs a name with an AuthContext reference through plain get and set methods.
 */
using App.Auth;

namespace App.Session
{
    internal class SessionHandle
    {
        private string name;
        private AuthContext context;

        public string GetName()
        {
            return name;
        }

        public void SetName(string e)
        {
            name = e;
        }

        public AuthContext GetContext()
        {
            return context;
        }

        /// <summary>
        /// Keeps the reference itself, so later changes to that AuthContext show through
        /// GetContext.
        /// </summary>
        public void SetContext(AuthContext e)
        {
            context = e;
        }
    }
}
