namespace Prironor.DataModel.Common
{
  public enum SystemType
  {
    /// <summary>
    /// SysUnknow is the integer 0 while SysPbox is the char '0' (48), so the two never collide.
    /// </summary>
    SysUnknow = 0,
    SysPbox = '0',
    SysSpeedSopt = '1',
    SysUfxFutu = '2',
    SysUfxSecu = '3',
    SysSpeedFutu = '4',
    SysVelmeNia = '5',
    SysCtpFutu = '6',
    SysKCBPOpt = '7',
    SysUfxOpt = '8',
    SysUFT4Opt = '9',
    SysGatewayFutu = 'A',
    SysGatewayOpt = 'B',
    SysGatewaySecu = 'C',
    SysCtp2miniFutu = 'D',
    SysUFT4Futu = 'E',
    SysSpeedSecu = 'F',
    SysNSQFutu = 'G',
    SysNSQOpt = 'H',
    SysNSQSecu = 'I',
    SysKSG = 'J',
    SysRohon = 'R'
  }
}
