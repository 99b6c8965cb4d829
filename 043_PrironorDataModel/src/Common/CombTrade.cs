namespace Prironor.DataModel.Common
{
    /// <summary>
    /// One trade fill; the open and close fields are filled according to Kp.
    /// </summary>
    public class CombTrade
    {

        /// <summary>
        /// 成交流水代码
        /// </summary>
        public string BussinessId { get; set; }
        /// <summary>
        /// 真实开仓量
        /// </summary>
        public int OpenAmount { get; set; }
        /// <summary>
        /// 真实平仓量
        /// </summary>
        public int CloseAmount { get; set; }
        /// <summary>
        /// 开仓价
        /// </summary>
        public double OpenPrice { get; set; }
        /// <summary>
        /// 平仓价格
        /// </summary>
        public double ClosePrice { get; set; }
        /// <summary>
        /// 平仓盈亏
        /// </summary>
        public double ClosePL { get; set; }
        /// <summary>
        /// 开平
        /// </summary>
        public char Kp { get; set; }
    }
}
