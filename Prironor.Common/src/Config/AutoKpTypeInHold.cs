namespace Prironor.Common.Config
{
    /// <summary>
    /// 有持仓时自动开平的方式
    /// </summary>
    public enum AutoKpTypeInHold
    {
        FullHold, //按全部持仓
        Current, //按当前可平
        AllPositionClose, //全部平仓
        ExceedingCanBeClosed, //超出可平部分开仓
        CoverAll, //全部平仓
        AsInput, //按输入
        SHFE //上期所平今平昨
    }
}
