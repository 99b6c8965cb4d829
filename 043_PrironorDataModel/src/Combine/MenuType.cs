namespace Prironor.DataModel.Combine
{
  /// <summary>
  /// 菜单类型
  /// </summary>
  public enum MenuType
  {
    /// <summary>
    /// Values start at 1, so default(MenuType) is 0 and matches no member.
    /// </summary>
    Account = 1,  //账户
    Trade = 2,    //交易
    Qurry = 3,    //查询
    Strategy = 4, //策略
    Analysis = 5, //分析
    System = 6    //系统
  }
}
