/*
 * Price choice for an order, with display text in Description attributes; LastPx is 0, which makes
 * it the default.
 */
using System.ComponentModel;

namespace Prironor.DataModel.Common
{
  public enum PriceType
  {
    [Description("最新价")]
    LastPx,
    [Description("对手价")]
    RivalPx,
    [Description("排队价")]
    ListPx,
    [Description("指定价")]
    LimitPrice,
    [Description("市价")]
    Market
  }
}
