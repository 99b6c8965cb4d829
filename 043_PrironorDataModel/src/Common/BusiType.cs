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
    BusiCustom = 8,//自定义接口
    Credit = 9,//融资融券
    FutuMaster = 10,//期货主席
    FutuSimulator = 11,//期货仿真
    HKMarket = 12,//港股
    HKCOMMDITY = 13,//港交所商品
    ExIndex = 14,//指数
    SpotLeague = 15,//现货联盟
    SpotLeagueBond = 16,//现货联盟债券
    ClientTrading = 17,//客户交易
    TradingUnit = 18,//交易单元
    ColTrading = 19,//合单交易
    ColHKTrading = 20,//合单港股交易
    hedgeOpt = 21,//套保期权
    OftenETF = 22,//常用ETF
    NEEQ_BlockTrading = 23,//股转大宗交易
    LePort = 24,
    O32 = 25,//O32投资管理
    Trader = 26,//交易员
    Strategy = 27,//策略
    Settlement = 28,//结算
    Trade = 29,//交易
    ZYS = 30,//自营
    Futu_Md = 31,
    Futu_Net = 32
  }
}
