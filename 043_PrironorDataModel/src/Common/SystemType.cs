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
    SysRohon = 'R',
    SKS = 'K',//金证快速版
    SKSTOC = 'L',//金证期权
    SKSTOF = 'M',//金证期货
    HTS = 'N',//恒生极速版
    GTJAFutures = 'O',//恒生独立版
    HT = 'P',
    FutuHK = 'Q',//香港恒生
    GTYX = 'S',//易讯独立版
    SKSCFFEX = 'T',//金证中期 中金
    SKSCZCE = 'U',//金证中期 郑州
    SKSDCE = 'V',//金证中期 大连
    AlphaFP = 'W',//金证 华东
    AlphaSO = 'X',//金证 上交所
    AlphaSF = 'Y',//金证 深交所
    UFT = 'Z',//UFT4.0
    HF = 'a',
    Core = 'b',
    Guangfa = 'c',
    MidRisk = 'd',
    TDF = 'e',//QUABERIX行情
    // 支持对锁规则设置的柜台
    HUIZEX = 'f',
    HUIZEX_CJ = 'g',
    HUIZEX_QQ = 'h',//期权
    HUIZEX_QQ_CJ = 'i',
    HUIZEX_ZG = 'j',
    HUIZEX_ZG_CJ = 'k',
    HUIZEX_XK_CJ = 'l'
  }
}
