namespace Prironor.DataModel.Common
{
  public enum BooksType
  {
    /// <summary>
    /// Member names mix case, and parsing by name is case-sensitive unless told otherwise.
    /// </summary>
    condition,//条件监控
    lossprofit,//损益监控
    PriceMonitor,//价格监控
    New,//新建监控
    BooksTypeCombinationShare//组合共享监控
  }
}
