using System.Runtime.InteropServices;

namespace OBVITIX
{
    /// <summary>
    /// Fee schedule. Every charge comes as a ratio plus a fixed amount, for long and short, for
    /// opening, closing and closing today's positions, and for exercise. TradeValueRatio pairs with
    /// StockValue, a fixed fee on traded value despite its name.
    /// </summary>
    public class TALBERIARspQryCommissionField
    {
        /// <summary>
        /// 客户账户
        /// </summary>
        public string AccountID { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 产品类型
        /// </summary>
        public char ProductType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }

        /// <summary>
        /// 基础商品代码
        /// </summary>
        public string UnderlyingInstrID { get; set; }

        /// <summary>
        /// 多头开仓手续费率
        /// </summary>
        public double LongOpenCommissionRatio { get; set; }

        /// <summary>
        /// 多头开仓手续费
        /// </summary>
        public double LongOpenCommission { get; set; }

        /// <summary>
        /// 多头平仓手续费率
        /// </summary>
        public double LongCloseCommissionRatio { get; set; }

        /// <summary>
        /// 多头平仓手续费
        /// </summary>
        public double LongCloseCommission { get; set; }

        /// <summary>
        /// 多头平今仓手续费率
        /// </summary>
        public double LongCloseTodayCommissionRatio { get; set; }

        /// <summary>
        /// 多头平今仓手续费
        /// </summary>
        public double LongCloseTodayCommission { get; set; }

        /// <summary>
        /// 空头开仓手续费率
        /// </summary>
        public double ShortOpenCommissionRatio { get; set; }

        /// <summary>
        /// 空头开仓手续费
        /// </summary>
        public double ShortOpenCommission { get; set; }

        /// <summary>
        /// 空头平仓手续费率
        /// </summary>
        public double ShortCloseCommissionRatio { get; set; }

        /// <summary>
        /// 空头平仓手续费
        /// </summary>
        public double ShortCloseCommission { get; set; }

        /// <summary>
        /// 空头平今仓手续费率
        /// </summary>
        public double ShortCloseTodayCommissionRatio { get; set; }

        /// <summary>
        /// 空头平今仓手续费
        /// </summary>
        public double ShortCloseTodayCommission { get; set; }

        /// <summary>
        /// 行权手续费率
        /// </summary>
        public double ExerciseCommissionRatio { get; set; }

        /// <summary>
        /// 行权手续费
        /// </summary>
        public double ExerciseCommission { get; set; }

        /// <summary>
        /// 成交金额手续费率
        /// </summary>
        public double TradeValueRatio { get; set; }

        /// <summary>
        /// 成交金额手续费
        /// </summary>
        public double StockValue { get; set; }

    }
}
