/*
 * Bundles a request number, account, Password and NewPassword strings and a PasswordType char,
 * with no checks.
 */
namespace Prironor.DataModel.Request
{
    public class ReqClientPwdMod
    {
        public int RequestID { get; set; }

        public string FundAccount { get; set; }

        public string Password { get; set; }

        public char PasswordType { get; set; }

        public string NewPassword { get; set; }
    }
}
