/*
 * Shared enumerations for the data model. Every member has an explicit integer value, so code that
 * stores, sends or casts these as numbers relies on them, and renumbering a member changes what
 * saved or received values mean. Two of them carry DescriptionAttribute text that reflection-based
 * code can display in place of the member name.
 */
using System;
using System.ComponentModel;


namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 交易类型
    /// </summary>
    public enum BizType
    {
        证券 = 0,
        期货 = 1,
        基金 = 2,
        股票期权 = 3
    }

    /// <summary>
    /// 合约处理类型
    /// </summary>
    public enum InsType
    {
        /// <summary>
        /// The Description text is found by reflecting on the member's field, not from its numeric
        /// value.
        /// </summary>
        [Description("撤单改价")]
        DrawalAndPrice=0,
        [Description("不撤单改价")]
        NoDrawalNoPrice =1,
        [Description("撤单不改价")]
        DrawalAndNoPrice=2,
        [Description("止损")]
        LimitLoss = 3,
        [Description("品种套利")]
        Variety = 4
    }
    /// <summary>
    /// 分析指标类型
    /// </summary>
    [Serializable]
    public enum BasisType
    {
        alpha正向套利=0,
        alpha反向套利=1,
        买卖权正向套利=2,
        买卖权反向套利=3,
        期货价差套利=4,
        自由组合=5 
    }
 

    /// <summary>
    /// 组合状态
    /// </summary>
    public enum CombStatus
    {
        建仓中 = 0,
        建仓存在敞口 = 1,  
        建仓完成 = 2,  
        平仓中 = 3, 
        平仓存在敞口 = 4,  
        平仓完成 = 5,
        敞口调整中 = 6,  
        敞口调整完成 = 7,
        清算完成 = 8, 
        清算指令加载 = 9,
        清算存在敞口 = 10,  
        终止 = 11,
        存在敞口 = 12,
        /// <summary>
        /// NONE is the only negative value here, but a CombStatus field that is never assigned
        /// defaults to 0, which is 建仓中 and not NONE.
        /// </summary>
        NONE = -1
    }

    /// <summary>
    /// 委托状态 (报单状态)
    /// </summary>
    public enum InsStatus
    {
        /// <summary>
        /// Because 未报 is -1, a default InsStatus is 0, which is 已报.
        /// </summary>
        未报 = -1,
        已报 = 0,
        部撤 = 1,
        已撤 = 2,
        部成 = 3,
        完成 = 4,
        清算 = 5,
        待撤 = 6,
        HISTORY = 7,
        Stop = 8,
        Deleted = 9,
        FAILED = 10
    }

    /// <summary>
    /// 组合模型类型 : 包括 主动买，主动卖， 调多， 调空
    /// </summary>
    public enum ModelType
    {
        MainBuy = 0,
        MainSale = 1,
        /// <summary>
        /// Values jump from 1 to 3, so no member has 2, and casting 2 to ModelType yields an
        /// unnamed value that Enum.IsDefined rejects.
        /// </summary>
        LongChgBuy = 3,
        LongChgSale = 4,
        ShortChgBuy = 5,
        ShortChgSale = 6 
    }

    /// <summary>
    /// 组合动作类型 : 包括 建仓，平仓， 调多， 调空
    /// </summary>
    public enum CombAction
    {
        组合建仓 = 0,
        组合平仓 = 1,
        组合调多 = 2,
        组合调空 = 3,
        组合调多空 = 4,
        组合持仓调整=5,
        组合敞口调整 = 6,  
        无动作 = 7
    }

    /// <summary>
    /// 基差类型
    /// </summary>
    public enum MoniBasisType
    {
        [Description("基差")]
        JC= 0,
        [Description("建仓最新")]
        JCZX = 1,
        [Description("建仓对手")]
        JCDS=2,
        [Description("建仓排队")]
        JCPD=3
    }
    /// <summary>
    /// 交易类型
    /// </summary>
    public enum OperateType
    {
        新增 = 0,
        修改= 1,
        调多= 2,
        调空 = 3
    }
    /// <summary>
    /// 交易参数类型,
    /// </summary>
    public enum TradeParam
    {
        StrategyName = 0,       /// 策略名称
        PriorityCode = 1       /// 主动腿代码
    }
}
