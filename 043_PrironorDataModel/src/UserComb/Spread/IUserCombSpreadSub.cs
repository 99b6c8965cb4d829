/*
 * Interface with no access modifier, so it is internal, that computes a spread value from an
 * RspQryBusiness record.
 */
using Prironor.DataModel.Rsponse;

namespace Prironor.DataModel.UserComb.Spread
{
    interface IUserCombSpreadSub
    {
        double Calculate(RspQryBusiness rqb);
    }
}
