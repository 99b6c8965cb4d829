/*
 * Extension method that builds a user key as the text form of the user's AccountID.
 */
using System.Security;
using System.Security.Cryptography;
using QUABERIX.Common.Models;

namespace Prironor.DataModel.Common
{
    public static class UserBaseEx
    {
        public static string GetUserKey(this UserBase user)
        {
            return string.Format("{0}", user.AccountID);
        }
    }
}
