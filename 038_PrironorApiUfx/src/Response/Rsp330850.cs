/*
 * Fills a market-snapshot query response from a UFX unpacker. It reads the error fields, the
 * inherited snapshot fields and bid and offer depth, field by field. Each side's depth comes from
 * the best price and amount followed by four numbered levels. The update time is read last, and a
 * failure there is ignored.
 */
using System;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 查询返回0为成功
    /// </summary>
    public class Rsp330850 : UfxRspQryHQSnapshot, IApiRsp
    {
        private string errorInfo;		//Field: 101,错误原因
        private int errorNo;		//Field: 102,错误编码
        /// <summary>
        /// Parser never assigns this, so it keeps whatever value the caller sets through RequestID.
        /// </summary>
        private int requestId;			//Field: 25000,本地请求号

        /// <summary>
        /// 101,错误原因
        /// </summary>
        public string ErrorInfo
        {
            get { return errorInfo; }
            set { errorInfo = value; }
        }

        /// <summary>
        /// 102,错误编码
        /// </summary>
        public int ErrorNo
        {
            get { return errorNo; }
            set { errorNo = value; }
        }

        /// <summary>
        /// 25000,本地请求号
        /// </summary>
        public int RequestID
        {
            get { return requestId; }
            set { requestId = value; }
        }

        /// <summary>
        /// UFX解包函数
        /// </summary>
        /// <param name="unPacker">解包器</param>
        /// <param name="t2">数据处理器</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The error fields are read first, but Parser does not branch on ErrorNo, so every
            // snapshot field is read whatever the error code is.
            ErrorNo = unPacker.GetInt("error_no");//错误编码
            ErrorInfo = unPacker.GetStr("error_info");//错误原因
            ExchangeType = unPacker.GetStr("exchange_type");//交易所类型
            // GetChar returns a single character, so HqTypeCode always ends up as a one-character
            // string.
            HqTypeCode = unPacker.GetChar("hq_type_code").ToString();//行情类型代码
            CodeType = unPacker.GetStr("code_type");//代码类型
            Code = unPacker.GetStr("code");//代码
            CodeName = unPacker.GetStr("code_name");//代码名称
            UpPx = unPacker.GetDouble("up_px");//涨停板价[P(9,4)]
            DownPx = unPacker.GetDouble("down_px");//跌停板价 [P(9,4)]
            PrevSettlement = unPacker.GetDouble("prev_settlement");// 昨日结算价[P(9,4)]
            Settlement = unPacker.GetDouble("settlement");// 今日结算价[P(9,4)]
            OpenPx = unPacker.GetDouble("open_px");// 今开盘价[P(9,4)]
            LastPx = unPacker.GetDouble("last_px");// 最新价[P(9,4)]
            BuyPx = unPacker.GetDouble("buy_px");// 买入委托价[P(9,4)]
            BuyAmount = unPacker.GetInt("buy_amount");// 买入委托数量
            TotalBidqty = unPacker.GetInt("total_bidqty");// 当前买入委托总量
            SalePx = unPacker.GetDouble("sale_px"); // 卖出委托价[P(9,4)]
            SaleAmount = unPacker.GetInt("sale_amount");// 卖出委托数量
            TotalOfferqty = unPacker.GetInt("total_offerqty"); // 当前卖出委托总量
            HighPx = unPacker.GetDouble("high_px"); // 最高价[P(9,4)]
            LowPx = unPacker.GetDouble("low_px"); // 最低价[P(9,4)]
            AvgPx = unPacker.GetDouble("avg_px"); // 均价[P(9,4)]
            ChangeDirection = unPacker.GetDouble("change_direction"); // 涨跌[P(9,4)]
            BusinessAmount = unPacker.GetInt("business_amount"); // 成交数量
            HoldAmount = unPacker.GetInt("hold_amount"); // 持仓量
            PreOpenInterest = unPacker.GetInt("pre_open_interest"); // 昨日持仓量
            BusinessBalance = unPacker.GetDouble("business_balance");// 成交金额[P(14,4)]
            PreClosePx = unPacker.GetDouble("pre_close_px"); // 昨收盘价[P(9,4)]
            ClosePx = unPacker.GetDouble("close_px"); // 今时收市价[P(9,4)]
            // The best bid level is rebuilt from BuyPx and BuyAmount, which were just read from
            // buy_px and buy_amount. When BidGrd starts empty, this entry sits at position 0 and
            // buy_px1 through buy_px4 land at positions 1 to 4.
            var fhRawBid = new UfxFiveRangeHQ() { EntrustPx = this.BuyPx, EntrustCount = (uint)this.BuyAmount };
            // Parser does not clear BidGrd first, so a second call on the same object adds five
            // more entries after the existing ones.
            this.BidGrd.Add(fhRawBid);
            //买盘
            this.BidGrd.Add(ParseRange(unPacker, "buy_px1", "buy_amount1"));
            this.BidGrd.Add(ParseRange(unPacker, "buy_px2", "buy_amount2"));
            this.BidGrd.Add(ParseRange(unPacker, "buy_px3", "buy_amount3"));
            this.BidGrd.Add(ParseRange(unPacker, "buy_px4", "buy_amount4"));
            //卖盘
            var fhRawSale = new UfxFiveRangeHQ() { EntrustPx = this.SalePx, EntrustCount = (uint)this.SaleAmount };
            this.OfferGrp.Add(fhRawSale);
            this.OfferGrp.Add(ParseRange(unPacker, "sale_px1", "sale_amount1"));
            this.OfferGrp.Add(ParseRange(unPacker, "sale_px2", "sale_amount2"));
            this.OfferGrp.Add(ParseRange(unPacker, "sale_px3", "sale_amount3"));
            this.OfferGrp.Add(ParseRange(unPacker, "sale_px4", "sale_amount4"));
            // update_time is read inside a try, so any exception while reading it is swallowed.
            // UpdateTime then keeps its previous value, and every field read above stays set.
            try
            {
                this.UpdateTime = unPacker.GetInt("update_time"); //更新时间
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Builds one depth level from a pair of field names. For example, "buy_px2" and
        /// "buy_amount2" give an entry with that price and the amount cast to uint.
        /// </summary>
        private UfxFiveRangeHQ ParseRange(IT2UnPacker unPacker, string pxField, string amountField)
        {
            return new UfxFiveRangeHQ()
            {
                EntrustPx = unPacker.GetDouble(pxField),
                EntrustCount = (uint)unPacker.GetInt(amountField)
            };
        }
    }
}
