namespace Prironor.DataModel.BusinessException
{
    /// <summary>
    /// 业务提示编号: the name of each member is the key of its display text.
    /// </summary>
    public enum BusinessCode
    {
        Sys_DupSignal,
        Sys__OpenPosition,
        Business_ReverseNoExistHold,
        Business_ReverseHoldBs,
        Business_ReverseHoldhedge,
        Business_ReverseHold,
        Business_ReverseSingal,
        Business_StrategyNoNoHold,
        Business_CodeNoHold,
        Business_StrategyEnableAmount,
        Business_NoHold,
        Business_ErrPararmHold,
        Business_ErrHoldInStrategy,
        Business_ReturnIsNoSendEntrust,
        Businesss_PeiEntrustNoHoldCountErr
    }
}
