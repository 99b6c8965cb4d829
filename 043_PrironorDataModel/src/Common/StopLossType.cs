/*
 * Stop-loss and take-profit modes with explicit codes 0 to 6 and display text in Description.
 * Codes 1 to 3 are the limit variants and 4 to 6 the specified-price ones. Within each group the
 * order is both, then profit only, then loss only.
 */
using System.ComponentModel;

namespace Prironor.DataModel.Common
{
  public enum StopLossType
  {
    [Description("不设置")]
    None = 0,//不设置止损
    [Description("限价止损止盈")]
    LimitProfitAndLoss = 1,  //限价止损止盈
    [Description("限价止盈")]
    LimitProfit = 2,      //限价止盈
    [Description("限价止损")]
    LimitLoss = 3,        //限价止损
    [Description("指定价止损止盈")]
    SpecifiedProfitAndLoss = 4, //指定价止损止盈
    [Description("指定价止盈")]
    SpecifiedProfit = 5,         //指定价止盈
    [Description("指定价止损")]
    SpecifiedLoss = 6          //指定价止损
  }
}
