using System.ComponentModel;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 条件单触发价格类型
    /// </summary>
    public enum ConditionTriggerTypeEnum
    {
        [Description("最新价")]
        LastPrice,
        [Description("买一价")]
        BuyPrice,
        [Description("卖一价")]
        SalePrice,
        [Description("突破对手价")]
        ExceedOther
    }
}
