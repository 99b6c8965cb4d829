/*
 * Spread formula over up to twelve prices, each defaulting to 0. Calculate(5, 3) therefore passes
 * p3 to p12 as zero.
 */
using Prironor.DataModel;
using Prironor.DataModel.UserComb;

namespace Prironor.DataModel.UserComb.Spread
{
  public interface IUserCombSpreadCalc
  {
    double Calculate(double p1 = 0, double p2 = 0, double p3 = 0, double p4 = 0, double p5 = 0, double p6 = 0, double p7 = 0, double p8 = 0, double p9 = 0, double p10 = 0, double p11 = 0, double p12 = 0);
  }
}
