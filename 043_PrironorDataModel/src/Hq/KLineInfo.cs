/*
 * Holds one K-line (candlestick) bar for a contract: its period type, market and code, trading and
 * quote dates, time, open/high/low/close prices, settlement, open interest, turnover and volume.
 * It also holds the previous-session values, limit prices and averages. Indicator values such as
 * MA or MACD lines are kept in a string-keyed dictionary created by the constructor. Add, Remove
 * and GetIndice all go through the Indices property, so whatever dictionary that property holds is
 * the one they read and write. Every other member is a plain get/set pair over a private field,
 * with no checks on ranges or consistency.
 */
using Prironor.DataModel.Hq.Request;
using System.Collections.Generic;

namespace Prironor.DataModel.Hq
{
    public class KLineInfo
    {
        KLinesType kLineType;
        /// <summary>
        /// 0-1分钟 1-5分钟 2-15分钟 3-30分钟 4-60分钟 5--日k
        /// </summary>
        public KLinesType KLineType
        {
            get { return kLineType; }
            set { kLineType = value; }
        }
        /// <summary>
        /// 交易市场
        /// </summary>
        private string exchangeType;
        public string ExchangeType
        {
            get { return exchangeType; }
            set { exchangeType = value; }
        }
        private string code;
        /// <summary>
        /// 合约代码
        /// </summary>
        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        /// <summary>
        /// 交易日 YYYYMMDD整型数
        /// </summary>
        uint tradingDate;
        /// <summary>
        /// TradingDate and Date use the same YYYYMMDD integer form, so comparing them as numbers
        /// also orders them by date, since the digits run from year down to day.
        /// </summary>
        public uint TradingDate
        {
            get { return tradingDate; }
            set { tradingDate = value; }
        }

        /// <summary>
        /// 行情日期 YYYYMMDD整型数
        /// </summary>
        uint date;
        public uint Date
        {
            get { return date; }
            set { date = value; }
        }
        /// <summary>
        /// 行情时间 HHMMSS整型数
        /// </summary>
        uint time;
        /// <summary>
        /// As an HHMMSS integer, the leading zero of a morning hour is lost: 9:30:00 is stored as
        /// 93000, not 093000, so code that formats it must pad to six digits.
        /// </summary>
        public uint Time
        {
            get { return time; }
            set { time = value; }
        }
        /// <summary>
        /// 开盘价
        /// </summary>
        double openPx;
        public double OpenPx
        {
            get { return openPx; }
            set { openPx = value; }
        }
        /// <summary>
        /// 最高价
        /// </summary>
        double highPx;
        public double HighPx
        {
            get { return highPx; }
            set { highPx = value; }
        }
        /// <summary>
        /// 最低价
        /// </summary>
        double lowPx;
        public double LowPx
        {
            get { return lowPx; }
            set { lowPx = value; }
        }
        /// <summary>
        /// 收盘价
        /// </summary>
        double closePx;
        public double ClosePx
        {
            get { return closePx; }
            set { closePx = value; }
        }
        /// <summary>
        /// 本次结算价
        /// </summary>
        double settlement;
        public double Settlement
        {
            get { return settlement; }
            set { settlement = value; }
        }
        /// <summary>
        /// 持仓量
        /// </summary>
        double openInterest;
        public double OpenInterest
        {
            get { return openInterest; }
            set { openInterest = value; }
        }
        /// <summary>
        /// 成交金额
        /// 注意：可能产生溢出，需要使用double
        /// </summary>
        double businessBalance;
        public double BusinessBalance
        {
            get { return businessBalance; }
            set { businessBalance = value; }
        }
        /// <summary>
        /// 成交量/总手额
        /// </summary>
        double businessAmount;
        public double BusinessAmount
        {
            get { return businessAmount; }
            set { businessAmount = value; }
        }
        /// <summary>
        /// 前收盘价，即昨收价
        /// </summary>
        double preClosePx;
        public double PreClosePx
        {
            get { return preClosePx; }
            set { preClosePx = value; }
        }
        /// <summary>
        /// 上次结算价
        /// </summary>
        double prevSettlement;
        public double PrevSettlement
        {
            get { return prevSettlement; }
            set { prevSettlement = value; }
        }
        /// <summary>
        /// 昨持仓量
        /// </summary>
        double preOpenInterest;
        public double PreOpenInterest
        {
            get { return preOpenInterest; }
            set { preOpenInterest = value; }
        }
        /// <summary>
        /// 涨停板价
        /// </summary>
        double upperLimitPrice;
        public double UpperLimitPrice
        {
            get { return upperLimitPrice; }
            set { upperLimitPrice = value; }
        }
        /// <summary>
        /// 跌停板价
        /// </summary>
        double lowerLimitPrice;
        public double LowerLimitPrice
        {
            get { return lowerLimitPrice; }
            set { lowerLimitPrice = value; }
        }
        /// <summary>
        /// 成交均价
        /// </summary>
        double avgPx;
        public double AvgPx
        {
            get { return avgPx; }
            set { avgPx = value; }
        }
        /// <summary>
        /// 成交加权均价
        /// </summary>
        double wavgPx;
        public double WavgPx
        {
            get { return wavgPx; }
            set { wavgPx = value; }
        }
        /// <summary>
        /// 指数数据
        /// </summary>
        Dictionary<string, float> indices;
        /// <summary>
        /// The public setter replaces the dictionary the indicator methods use; if null is
        /// assigned, Add, Remove and GetIndice throw NullReferenceException until a dictionary is
        /// set again.
        /// </summary>
        public Dictionary<string, float> Indices
        {
            get { return indices; }
            set { indices = value; }
        }
        uint dataTimestamp;
        public uint DataTimestamp
        {
            get { return dataTimestamp; }
            set { dataTimestamp = value; }
        }

        /// <summary>
        /// Creates the empty indicator dictionary so Add, Remove and GetIndice work on a new
        /// instance without any setup.
        /// </summary>
        public KLineInfo()
        {
            Indices = new Dictionary<string,float>();
        }
        /// <summary>
        /// 添加指标期数据，如MA5\MACD的快线\慢线
        /// 相当于给K线图增加曲线，作为指标曲线
        /// </summary>
        /// <param name="key">K线图指标名称：MA5,BOLL,KDJ,MACD,RSI用名称作key</param>
        /// <param name="value">指标数据</param>
        public void Add(string key, float value)
        {
            // Assigning through the indexer inserts a new key or overwrites an existing one,
            // unlike Dictionary.Add, which throws on a duplicate: Add("MA5", 10.5f) then
            // Add("MA5", 11f) leaves 11f. A null key throws ArgumentNullException.
            Indices[key] = value; 
        }
        /// <summary>
        /// 删除期数据
        /// </summary>
        /// <param name="key"></param>
        public void Remove(string key)
        {
            // A key that is not present is ignored, so removing twice or removing an unknown name
            // raises no error.
            if (Indices.ContainsKey(key))
            {
                Indices.Remove(key);
            }
        }
        /// <summary>
        /// 获取指标值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public float GetIndice(string key)
        {
            // A missing key returns 0.0f, so a stored value of zero and an absent indicator look
            // the same to the caller; check Indices.ContainsKey first when the difference matters.
            if(Indices.ContainsKey(key))
            {
                return Indices[key];
            }
            return 0.0f;
        }
    }
}
