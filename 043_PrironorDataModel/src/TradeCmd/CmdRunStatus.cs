/*
 * Char-coded run state; Running is '0' (48), so the default value 0 matches no member.
 */
namespace Prironor.DataModel.TradeCmd
{
  public enum CmdRunStatus
  {
    Running = '0',
    Pause='1',
    Stoped='2'
  }
}
