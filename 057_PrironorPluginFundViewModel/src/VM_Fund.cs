namespace Prironor.Plugin.Fund.ViewModel
{

    #region 枚举 OperType

    /// <summary>
    /// 资金调拨条件, 业务类型
    /// </summary>
    public enum OperType
    {
        /// <summary>
        /// 未知状态
        /// </summary>
        UnKnow = -1,
        /// <summary>
        /// 出金
        /// </summary>
        OutBalance = 1,
        /// <summary>
        /// 出金已录，待执行
        /// </summary>
        WaitOutBalance = 2,
        /// <summary>
        /// 出金执行查询
        /// </summary>
        QryOutBalance = 3,

        /// <summary>
        /// 入金
        /// </summary>
        InBalance = 4,
        /// <summary>
        /// 入金已录，待执行
        /// </summary>
        WaitInBalance = 5,
        /// <summary>
        /// 入金执行查询
        /// </summary>
        QryInBalance = 6,        
    }

    #endregion

    #region 枚举　TransferType

    /// <summary>
    /// 单张资金调拨业务类型
    /// </summary>
    public enum TransferType
    {
        /// <summary>
        /// Values run without gaps from 49 to 54.
        /// </summary>
        Futu2Option = 49,        
        Option2Futu = 50,
        RollIn = 51,
        RollOut = 52,
        SpeedTradingIn = 53,
        SpeedTradingOut = 54

    }
    #endregion

    

    #region 枚举　FundTranferType

    /// <summary>
    /// 资金调拨功能类型
    /// </summary>
    public enum FundTranferType
    {
       
        /// <summary>
        /// These values differ from the same-named TransferType members (53, 54), so convert by
        /// name, not by casting the number.
        /// </summary>
        SpeedTradingIn = 48,
        SpeedTradingOut = 49,

    }

    /// <summary>
    /// 转仓类型类型
    /// </summary>
    public enum MultiTranferType
    {

        /// <summary>
        /// RollIn and RollOut here are 48 and 49, while TransferType uses 51 and 52 and
        /// FundTranferType reuses 48 and 49 for speed trading. A value is only meaningful alongside
        /// its enum type.
        /// </summary>
        RollIn = 48,
        RollOut = 49,

    }

    #endregion

    
}
