/*
 * Holds one candle returned by a range query over one or more contracts. It carries the contract
 * and market, the period and adjustment mode, a full-data flag, the date and timestamp, prices,
 * turnover, volume, open interest and turnover ratio. Every member is a get/set pair over a
 * private field, and no value is checked or converted when it is set.
 */
namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// 请求多个Candle 多个品种返回
    /// </summary>
    public class RspCandleByRange
    {
        private string code;
        private string exchangeType;
        /// <summary>
        /// The period is a raw unsigned number rather than the KLinesType enum that KLineInfo uses,
        /// so any value is accepted and its meaning depends on the party that fills it.
        /// </summary>
        private uint candlePeriod;
        /// <summary>
        /// Only 0 and 1 are described for the mode, but as a uint the field accepts any other value
        /// without error.
        /// </summary>
        private uint candleMode;
        //全量数据标识, 0：全量；1：非 全量。
        private int allDataFlag;
        private uint date;
        //数据时间戳
        private uint dateTimestamp;
        //开盘价
        private double openPx;
        //最高价
        private double highPx;
        //最低价
        private double lowPx;
        //收盘价
        private double closePx;
        //结算价
        private double settlement;
        //成交额
        private long amount;
        //成交量
        private ulong businessAmount;
        //持仓量（对于没有持仓量概念的交易对象，填0）
        private double businessBalance;
        //换手量,有换手量概念（沪深和港股填实际换手量），没有换手量概念的填 0
        private int turnoverRatio;


        //合约代码
        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        //交易市场
        public string ExchangeType
        {
            get { return exchangeType; }
            set { exchangeType = value; }
        }
        //K线时间周期
        public uint CandlePeriod
        {
            get { return candlePeriod; }
            set { candlePeriod = value; }
        }
        //K线模式 0：未复权（默认） 1：后复权
        public uint CandleMode
        {
            get { return candleMode; }
            set { candleMode = value; }
        }
        // 全量数据标识, 0：全量；1：非 全量。
        public int AllDataFlag
        {
            get { return allDataFlag; }
            set { allDataFlag = value; }
        }
        //数据日期
        public uint Date
        {
            get { return date; }
            set { date = value; }
        }
        //数据时间戳
        public uint DateTimestamp
        {
            get { return dateTimestamp; }
            set { dateTimestamp = value; }
        }
        //开盘价
        public double OpenPx
        {
            get { return openPx; }
            set { openPx = value; }
        }
        //最高价
        public double HighPx
        {
            get { return highPx; }
            set { highPx = value; }
        }
        //最低价
        public double LowPx
        {
            get { return lowPx; }
            set { lowPx = value; }
        }
        //收盘价
        public double ClosePx
        {
            get { return closePx; }
            set { closePx = value; }
        }
        //结算价
        public double Settlement
        {
            get { return settlement; }
            set { settlement = value; }
        }
        //成交额
        public long Amount
        {
            // Turnover here is a whole-number long, while KLineInfo keeps turnover as a double. A
            // fractional amount cannot be held in this field, but copying it into KLineInfo
            // converts implicitly.
            get { return amount; }
            set { amount = value; }
        }
        //成交量
        public ulong BusinessAmount
        {
            // As a ulong, volume can never be negative; assigning it to a double, such as
            // KLineInfo.BusinessAmount, converts implicitly but may round values above 2^53.
            get { return businessAmount; }
            set { businessAmount = value; }
        }
        //持仓量（对于没有持仓量概念的交易对象，填0）
        public double BusinessBalance
        {
            get { return businessBalance; }
            set { businessBalance = value; }
        }
        //换手量,有换手量概念（沪深和港股填实际换手量），没有换手量概念的填 0
        public int TurnoverRatio
        {
            // Stored as an int, this value can only hold whole numbers, so a fractional turnover
            // figure must be scaled or rounded before it is assigned.
            get { return turnoverRatio; }
            set { turnoverRatio = value; }
        }
    }
}
