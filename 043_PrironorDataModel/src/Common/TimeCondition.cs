namespace Prironor.DataModel.Common
{
    public enum TimeCondition
    {
        /// <summary>
        /// The codes skip '2', and Gfd is '3' (51).
        /// </summary>
        Fok = '1', //立即全部成交否则撤销
        Gfd = '3', //当日有效
        Gtc = '4', //撤单前有效
        Gtd = '5', //指定日期前有效
    }
}
