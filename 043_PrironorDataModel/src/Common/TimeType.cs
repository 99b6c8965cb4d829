/*
 * Validity span, Today (0) or Forever (1), each with Description text for display.
 */
using System.ComponentModel;

namespace Prironor.DataModel.Common
{
  public enum TimeType
  {
    [Description("当天有效")]
    Today // 当天有效
    , [Description("永久有效")]
    Forever//永久有效
  }
}
