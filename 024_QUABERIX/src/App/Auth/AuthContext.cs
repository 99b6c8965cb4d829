/*
 * Holds four string values for one authentication context, each read and written only through its
 * own get and set pair with no checks, so null or empty values are stored as given.
 */
namespace App.Auth
{
    internal class AuthContext
    {
        private string token;
        private string userId;
        private string sessionKey;
        private string region;

        public string GetToken()
        {
            return token;
        }

        /// <summary>
        /// Replaces the token outright; the other three values stay as they were.
        /// </summary>
        public void SetToken(string e)
        {
            token = e;
        }

        public string GetUserId()
        {
            return userId;
        }

        public void SetUserId(string e)
        {
            userId = e;
        }

        public string GetSessionKey()
        {
            return sessionKey;
        }

        public void SetSessionKey(string e)
        {
            sessionKey = e;
        }

        public string GetRegion()
        {
            return region;
        }

        public void SetRegion(string e)
        {
            region = e;
        }
    }
}
