namespace Prironor.DataModel.Common
{
  /// <summary>
  /// Chinese identifiers are the ToString text. Implicit values 0 to 14 follow declaration order,
  /// so 买1 is 5 and 卖1 is 10.
  /// </summary>
  public enum OrderType
  {
    /// <summary>
    /// 最新价
    /// </summary>
    最新价
    , /// <summary>
    /// 指定价
    /// </summary>
    指定价
    , /// <summary>
    /// 对手价
    /// </summary>
    对手价
    , /// <summary>
    /// 市价
    /// </summary>
    市价
    , /// <summary>
    /// 排队价
    /// </summary>
    排队价
    , /// <summary>
    /// 买1价
    /// </summary>
    买1
    , /// <summary>
    /// 买2价
    /// </summary>
    买2
    , /// <summary>
    /// 买3价
    /// </summary>
    买3
    , /// <summary>
    /// 买4价
    /// </summary>
    买4
    , /// <summary>
    /// 买5价
    /// </summary>
    买5
    , /// <summary>
    /// 卖1价
    /// </summary>
    卖1
    , /// <summary>
    /// 卖2价
    /// </summary>
    卖2
    , /// <summary>
    /// 卖3价
    /// </summary>
    卖3
    , /// <summary>
    /// 卖4价
    /// </summary>
    卖4
    , /// <summary>
    /// 卖5价
    /// </summary>
    卖5
  }
}
