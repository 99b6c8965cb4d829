namespace Prironor.DataModel.Common
{
  public enum BusiType
  {
    /// <summary>
    /// BusiUnknow is 0, so an unset value reads as unknown.
    /// </summary>
    BusiUnknow = 0,
    BusiPBox = 1,//PBox
    BusiSecu = 2,//证券期权
    BusiFutu = 3,//期货
    BusiSopt = 4,//股票期权
    BusiFopt = 5,//期货期权
    BusiVelmeNia = 6,//做市商
    BusiGold = 7,//贵金属
    BusiCustom = 8//自定义接口
  }
}
