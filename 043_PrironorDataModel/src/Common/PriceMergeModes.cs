/*
 * Says how two prices are combined, stored as the operator character: '-' is 45 and '/' is 47.
 */
using System.ComponentModel;

namespace Prironor.DataModel.Common
{
  public enum PriceMergeModes
  {
    [Description("－")]
    Subtraction = '-',
    [Description("÷")]
    Division = '/'
  }
}
