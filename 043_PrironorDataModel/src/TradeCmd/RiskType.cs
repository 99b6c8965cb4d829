namespace Prironor.DataModel.TradeCmd
{
  public enum RiskType
  {
    /// <summary>
    /// Normal is '0' (48), so RiskStatus values do not line up with these when cast across.
    /// </summary>
    Normal = '0', //非下单(不为错误）
    Info = '1', //零头明细
    Warning = '2', //风控错误
  }
}
