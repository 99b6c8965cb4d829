namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 期权类型
    /// </summary>
    public enum OptionsType
    {
        Call = 'C', //看涨
        Put = 'P' //看跌
    }
}
