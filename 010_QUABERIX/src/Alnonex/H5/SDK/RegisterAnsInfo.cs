/*
 * Copies the user name, password, result and error from a native register answer at construction,
 * and rejects a null answer.
 */
using System;
using h5sdkCSharp;

namespace Alnonex.H5.SDK
{
    internal class RegisterAnsInfo : AnsweredResult, IRegisterAnsInfo
    {
        public RegisterAnsInfo(CH5RegisterAnsInfo self)
        {
            if (self == null)
            {
                throw new System.ArgumentNullException();
            }
            UserName = self.GetUserName();
            Password = self.GetPassword();
            // Only a non-empty result other than "suc" counts as an error: null or "" gives false,
            // "suc" gives false, and "fail" gives true.
            HasError = !String.IsNullOrEmpty(self.GetResult()) && self.GetResult() != "suc";
            Error = self.GetError();
        }

        public String UserName { get; protected set; }

        public String Password { get; protected set; }
    }
}
