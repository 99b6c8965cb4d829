/*
 * Turns a SystemType value into the BusiType of its business family through one extension method,
 * so callers can write systemType.SystemType2BusiType(). The switch groups several system values
 * under each business type and sends any value it does not list to BusiType.BusiUnknow.
 */
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 扩展方法
    /// </summary>
    public static class ExTool
    {
        /// <summary>
        /// 系统类型转换为业务类型
        /// </summary>
        /// <param name="systemType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BusiType SystemType2BusiType(this SystemType systemType)
        {
            // Each group of case labels falls through to a single return, so putting a new system
            // type into a family only means adding its label to that group.
            switch (systemType)
            {
                //PBoxWin系统
                case SystemType.SysPbox:
                    return BusiType.BusiPBox;

                //期货系统
                case SystemType.SysUfxFutu:     //新期货系统
                case SystemType.SysSpeedFutu:   //速达
                case SystemType.SysCtpFutu:     //CTP
                case SystemType.SysGatewayFutu: //柜台网关
                case SystemType.SysCtp2miniFutu: //CTP2mini接口
                case SystemType.SysUFT4Futu:     //UFTT4期货
                case SystemType.SysNSQFutu:     //NSQ网关
                case SystemType.SysRohon:       //融航
                    return BusiType.BusiFutu;

                //期权系统
                case SystemType.SysSpeedSopt:   //以前只有速达期权
                case SystemType.SysKCBPOpt:     //KCBP
                case SystemType.SysUfxOpt:      //新融航期权系统
                case SystemType.SysUFT4Opt:     //UFTT4期权
                case SystemType.SysGatewayOpt:  //柜台网关
                case SystemType.SysNSQOpt:     //NSQ期权
                    return BusiType.BusiSopt;

                //证券系统
                case SystemType.SysUfxSecu:     //合规达
                case SystemType.SysGatewaySecu: //柜台网关
                case SystemType.SysSpeedSecu:   //速达证券
                case SystemType.SysNSQSecu:     //NSQ证券
                    return BusiType.BusiSecu;

                //五级指标
                case SystemType.SysVelmeNia:
                    return BusiType.BusiVelmeNia;
                case SystemType.SysKSG:
                    // SysKSG is the only value here that maps to BusiGold.
                    return BusiType.BusiGold;
                default:
                    // Any SystemType value without a case label ends up here instead of throwing.
                    return BusiType.BusiUnknow;
            }
        }
    }
}
