/*
 * User-manager state: a combined-mode flag, main operator number, account name and ID, password,
 * login status and business type. Every property is both readable and writable.
 */
namespace Prironor.DataModel.Common
{
  public interface IUserMgrBase
  {
    bool IsCombi { get; set; }

    string MainOperatorNo { get; set; }

    string MainAccountName { get; set; }

    string MainAccountID { get; set; }

    string Password { get; set; }

    Prironor.DataModel.Common.UserStatus OprStatus { get; set; }

    Prironor.DataModel.Common.BusiType BusiType { get; set; }
  }
}
