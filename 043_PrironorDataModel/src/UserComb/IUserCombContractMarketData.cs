/*
 * Exposes the user combination contract model through GetUserCombContract.
 */
namespace Prironor.DataModel.UserComb
{
  public interface IUserCombContractMarketData
  {
    Prironor.DataModel.Common.UserCombContractModel GetUserCombContract();
  }
}
