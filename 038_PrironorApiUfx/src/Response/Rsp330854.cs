/*
 * Fills a futures quote response from the fields of a T2 unpacker. The constructor creates the bid
 * and offer lists, and Parser copies the scalar fields before appending five depth levels to each
 * list. Only the first level of each side holds data, taken from the best bid or best ask. Parser
 * appends rather than replaces, so each call on the same instance adds five more entries to each
 * list.
 */
using System.Collections.Generic;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 期货行情请求响应
    /// </summary>
    public class Rsp330854 : IApiRsp
    {
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 错误ID，0-表示成功
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 客户请求Request ID 唯一
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 内部品种代码
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string ArbitCode { get; set; }
        /// <summary>
        /// 最高买入价格
        /// </summary>
        public double HighBuyPrice { get; set; }
        /// <summary>
        /// 最高买入量
        /// </summary>
        public double HighBuyAmount { get; set; }
        /// <summary>
        /// 总买入量
        /// </summary>
        public long TotalBuyAmount { get; set; }
        /// <summary>
        /// 最低卖出价格
        /// </summary>
        public double LowSellPrice { get; set; }
        /// <summary>
        /// 最低卖出量
        /// </summary>
        public double LowSellAmount { get; set; }
        /// <summary>
        /// 总卖出量
        /// </summary>
        public long TotalSellAmount { get; set; }
        /// <summary>
        /// 最高价
        /// </summary>
        public double FutuHighPrice { get; set; }
        /// <summary>
        /// 最低价
        /// </summary>
        public double FutuLowPrice { get; set; }
        /// <summary>
        /// 涨停价
        /// </summary>
        public double UplimitedPrice { get; set; }
        /// <summary>
        /// 跌停价
        /// </summary>
        public double DownlimitedPrice { get; set; }
        /// <summary>
        /// 五档买盘
        /// </summary>
        public List<UfxFiveRangeHQ> BidGrd;
        /// <summary>
        /// 五档卖盘
        /// </summary>
        public List<UfxFiveRangeHQ> OfferGrp;

        /// <summary>
        /// 接收回包
        /// </summary>
        /// <param name="unPacker">解包对象</param>
        /// <param name="t2">T2实例，保留参数</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            //统一调用当前应答包完成实体类的填充工作
            ErrorNo = unPacker.GetInt("error_no", 0);
            // Each read passes a fallback value as its second argument: an empty string for text
            // fields and 0 for numbers.
            ErrorInfo = unPacker.GetStr("error_info", "");
            ArbitCode = unPacker.GetStr("arbit_code", "");
            FutuExchType = unPacker.GetStr("futu_exch_type", "");
            HighBuyPrice = unPacker.GetDouble("high_buy_price", 0);
            // The best-bid volume is read as an int and widened to double, so a value such as 12
            // is stored as 12.0.
            HighBuyAmount = unPacker.GetInt("high_buy_amount", 0);
            // Both totals are read through GetInt and then widened to long, so they hold only what
            // fits an int.
            TotalSellAmount = unPacker.GetInt("total_sell_amount", 0);
            LowSellPrice = unPacker.GetDouble("low_sell_price", 0);
            LowSellAmount = unPacker.GetInt("low_sell_amount", 0);
            TotalBuyAmount = unPacker.GetInt("total_buy_amount", 0);
            FutuHighPrice = unPacker.GetDouble("futu_high_price", 0);
            FutuLowPrice = unPacker.GetDouble("futu_low_price", 0);
            UplimitedPrice = unPacker.GetDouble("uplimited_price", 0);
            DownlimitedPrice = unPacker.GetDouble("downlimited_price", 0);
            //五档行情设置成5个
            UfxFiveRangeHQ mUfxFiveRangeHQ = new UfxFiveRangeHQ();
            // Level one on the bid side takes the best bid price and volume read above.
            mUfxFiveRangeHQ.EntrustPx = HighBuyPrice;
            // The cast from double to uint drops any fractional part, so 12.0 becomes a count of
            // 12.
            mUfxFiveRangeHQ.EntrustCount = (uint)HighBuyAmount;
            BidGrd.Add(mUfxFiveRangeHQ);
            // These four default entries pad the bid list to five levels, so index 0 is the only
            // level with data.
            BidGrd.Add(new UfxFiveRangeHQ());
            BidGrd.Add(new UfxFiveRangeHQ());
            BidGrd.Add(new UfxFiveRangeHQ());
            BidGrd.Add(new UfxFiveRangeHQ());

            // A new object is needed here. Reusing the bid entry would overwrite the bid's price
            // and count, because the list holds that same object.
            mUfxFiveRangeHQ = new UfxFiveRangeHQ();
            mUfxFiveRangeHQ.EntrustPx = LowSellPrice;
            mUfxFiveRangeHQ.EntrustCount = (uint)LowSellAmount;
            OfferGrp.Add(mUfxFiveRangeHQ);
            OfferGrp.Add(new UfxFiveRangeHQ());
            OfferGrp.Add(new UfxFiveRangeHQ());
            OfferGrp.Add(new UfxFiveRangeHQ());
            OfferGrp.Add(new UfxFiveRangeHQ());
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public Rsp330854()
        {
            // The lists are created here because Parser calls Add on them without checking for
            // null.
            BidGrd = new List<UfxFiveRangeHQ>();
            OfferGrp = new List<UfxFiveRangeHQ>();
        }
    };
}
