/*
 * Copies the fields of a native SDK login answer into managed properties, and derives the error
 * flag from the answer's result code.
 */
using System;

namespace Alnonex.H5.SDK
{
    public class LoginAnsInfo : AnsweredResult, ILoginAnsInfo
    {
        public LoginAnsInfo(h5sdkCSharp.CH5LoginAnsInfo self)
        {
            if (self == null)
            {
                throw new ArgumentNullException();
            }

            UserName = self.GetUserName();
            Token = self.GetToken();
            AuthId = self.GetAuthId();
            AuthString = self.GetAuthString();
            // A null, empty or "0" result means success; any other code, such as "1", sets
            // HasError.
            HasError = !(string.IsNullOrEmpty(self.GetResult()) || (self.GetResult() == "0"));
            Error = self.GetError();
        }

        public string UserName { get; protected set; }

        public string Token { get; protected set; }

        public string AuthId { get; protected set; }

        public string AuthString { get; protected set; }
    }
}
