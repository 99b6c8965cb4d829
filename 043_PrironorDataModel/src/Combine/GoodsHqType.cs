/*
 * Three commodity quote categories, numbered 0, 1 and 2 by declaration order.
 */
namespace Prironor.DataModel.Combine
{
  public enum GoodsHqType
  {
    橡胶,
    化工,
    钢铁,
  }
}
