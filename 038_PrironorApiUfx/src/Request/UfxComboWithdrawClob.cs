namespace Prironor.Api.Ufx.Request
{
  /// <summary>
  /// 批量组合委托撤单记录
  /// </summary>
  public class UfxComboWithdrawClob
  {
    /// <summary>
    /// 交易单元
    /// </summary>
    public string trade_unit { set; get; }
    /// <summary>
    /// 交易类别
    /// </summary>
    public string exchange_type { set; get; }
    /// <summary>
    /// 委托编号
    /// </summary>
    public int entrust_no { set; get; }
    /// <summary>
    /// 前置机组合委托编号
    /// </summary>
    public string pt_entrust_reference_old { set; get; }
    /// <summary>
    /// 前置机组合委托编号
    /// </summary>
    public string pt_entrust_reference { set; get; }
    
  }
}
