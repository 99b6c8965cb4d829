/*
 * Wraps a native SDK registration answer as a managed result, copying the user name and password
 * and deriving the error flag from the result code.
 */
using System;
using Alnonex.H5.SDK;

namespace Registration
{
    /// <summary>
    /// 注册返回信息
    /// </summary>
    internal class RegisterResult : AnsweredResult, IRegisterAnsInfo
    {
        public RegisterResult(h5sdkCSharp.CH5RegisterAnsInfo c)
        {
            if (c == null)
            {
                throw new ArgumentNullException();
            }

            UserName = c.GetUserName();
            Password = c.GetPassword();
            // The flag is set only for a non-empty code other than "0": "0" or "" gives false, "2"
            // gives true.
            HasError = !string.IsNullOrEmpty(c.GetResult()) && (c.GetResult() != "0");
            Error = c.GetError();
        }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get;
            protected set;
        }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password
        {
            get;
            protected set;
        }
    }
}
