namespace Prironor.DataModel.Common
{
  public enum HedgeModelType
  {
    /// <summary>
    /// The codes skip '3', and Covered is '4' (52).
    /// </summary>
    None = '0',
    Hedge = '1',
    HedgeArbitrage = '2',
    Covered = '4',
    /// <summary>
    /// 行情对应交易品种: 期权, ETF, 标的证券, 认购权证
    /// </summary>
    Option,
    ETF,
    Instrument,
    CallWarrant,
    /// <summary>
    /// 条件单合约的套保业务类型: 期货, 保证金(自主报价/询价), SP期权
    /// </summary>
    Futures,
    Margin,
    SPOptions
  }
}
