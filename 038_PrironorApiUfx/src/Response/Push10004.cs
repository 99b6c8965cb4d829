/*
 * Parses a snapshot quote that arrives as one delimited string under the "Message" field into a
 * UfxRspQryHQSnapshot. The string is split on the \x01 character into positional fields, padded to
 * a fixed length, and each field is read by its fixed index, so the field order of the message is
 * the contract. Numbers go through TryParse, so blank or malformed fields become 0 instead of
 * throwing. After the scalar fields, five bid levels and five offer levels are appended to the
 * snapshot, with the first level on each side built from the top-of-book price and amount.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 查询标的证券快照
    /// </summary>
    public class Push10004 : IApiRsp
    {
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// t2返回的请求序号,
        /// 设置为MtApiSetHostRequestID()的要求序号.
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 行情快照
        /// </summary>
        public UfxRspQryHQSnapshot Quota { get; private set; }

        /// <summary>
        /// 将t2返回的结果集转成响应对象
        /// </summary>
        /// <param name="unPacker"></param>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // If "Message" is absent, the default "" splits into a single empty field, and after
            // padding every value below becomes 0 or an empty string.
            string quoteInfoStr = unPacker.GetStr("Message", "");
            List<string> quoteInfo = new List<string>(quoteInfoStr.Split('\x01'));
            int value = 0;
            double valDouble = 0;
            UfxFiveRangeHQ ufxFiveRange = null;
            // Padding to 98 entries keeps every fixed index read below, up to 67, inside the list
            // when a message is short. Example: a 30-field message gets 68 empty entries appended,
            // so indices 60 to 67 parse as 0.
            if (quoteInfo.Count < 98)
            {
                for (int i = quoteInfo.Count; i < 98; i++)
                {
                    quoteInfo.Add("");
                }
            }

            Quota = new UfxRspQryHQSnapshot();

            // TryParse sets its out variable to 0 whenever it fails, so a bad field never carries
            // over the number from the previous field. Example: "abc" at index 10 gives a
            // BuyAmount of 0, not the earlier value.
            int.TryParse(quoteInfo[0], out value);
            this.Quota.DataTimestamp = (uint)value;
            int.TryParse(quoteInfo[1], out value);
            this.Quota.UpdateTime = value;
            this.Quota.ExchangeType = quoteInfo[2];
            // FirstOrDefault takes the first character of the field, or '\0' when the field is
            // empty.
            this.Quota.ProductType = quoteInfo[3].FirstOrDefault();
            this.Quota.Code = quoteInfo[4];
            double.TryParse(quoteInfo[5], out valDouble);
            this.Quota.PrevSettlement = valDouble;
            double.TryParse(quoteInfo[6], out valDouble);
            this.Quota.PreClosePx = valDouble;
            double.TryParse(quoteInfo[7], out valDouble);
            this.Quota.OpenPx = valDouble;
            double.TryParse(quoteInfo[8], out valDouble);
            this.Quota.LastPx = valDouble;
            double.TryParse(quoteInfo[9], out valDouble);
            this.Quota.BuyPx = valDouble;
            int.TryParse(quoteInfo[10], out value);
            this.Quota.BuyAmount = value;
            double.TryParse(quoteInfo[11], out valDouble);
            this.Quota.SalePx = valDouble;
            int.TryParse(quoteInfo[12], out value);
            this.Quota.SaleAmount = value;
            double.TryParse(quoteInfo[13], out valDouble);
            this.Quota.HighPx = valDouble;
            double.TryParse(quoteInfo[14], out valDouble);
            this.Quota.LowPx = valDouble;
            double.TryParse(quoteInfo[15], out valDouble);
            this.Quota.UpPx = valDouble;
            double.TryParse(quoteInfo[16], out valDouble);
            this.Quota.DownPx = valDouble;
            double.TryParse(quoteInfo[17], out valDouble);
            this.Quota.AvgPx = valDouble;
            int.TryParse(quoteInfo[18], out value);
            this.Quota.BusinessAmount = value;
            double.TryParse(quoteInfo[19], out valDouble);
            this.Quota.BusinessBalance = valDouble;
            double.TryParse(quoteInfo[20], out valDouble);
            this.Quota.ClosePx = valDouble;
            double.TryParse(quoteInfo[21], out valDouble);
            this.Quota.Settlement = valDouble;
            // With PreClosePx at 0, from an empty or bad field, this divides by zero and yields
            // infinity or NaN instead of throwing. Example: last 10, previous close 8 gives 0.25.
            this.Quota.PxChangeRate = Math.Round((this.Quota.LastPx - this.Quota.PreClosePx) / this.Quota.PreClosePx, 2);

            // 买卖5档
            //构造买入委托档位            
            ufxFiveRange = new UfxFiveRangeHQ();
            // The first bid level reuses BuyPx and BuyAmount, parsed from indices 9 and 10, so it
            // needs no extra fields. The other four bid levels come from the price and count pairs
            // at indices 22 to 29.
            ufxFiveRange.EntrustPx = this.Quota.BuyPx;
            ufxFiveRange.EntrustCount = (uint)this.Quota.BuyAmount;
            // TotalEntrustAmount holds only this level's own count and is not summed across the
            // levels before it.
            ufxFiveRange.TotalEntrustAmount = ufxFiveRange.EntrustCount;
            this.Quota.BidGrd.Add(ufxFiveRange);

            // Levels are appended in field order, so BidGrd index 0 is the top-of-book entry and
            // index 1 comes from fields 22 and 23.
            ufxFiveRange = new UfxFiveRangeHQ();
            double.TryParse(quoteInfo[22], out valDouble);
            ufxFiveRange.EntrustPx = valDouble;
            int.TryParse(quoteInfo[23], out value);
            ufxFiveRange.EntrustCount = (uint)value;
            ufxFiveRange.TotalEntrustAmount = ufxFiveRange.EntrustCount;
            this.Quota.BidGrd.Add(ufxFiveRange);

            ufxFiveRange = new UfxFiveRangeHQ();
            double.TryParse(quoteInfo[24], out valDouble);
            ufxFiveRange.EntrustPx = valDouble;
            int.TryParse(quoteInfo[25], out value);
            ufxFiveRange.EntrustCount = (uint)value;
            ufxFiveRange.TotalEntrustAmount = ufxFiveRange.EntrustCount;
            this.Quota.BidGrd.Add(ufxFiveRange);

            ufxFiveRange = new UfxFiveRangeHQ();
            double.TryParse(quoteInfo[26], out valDouble);
            ufxFiveRange.EntrustPx = valDouble;
            int.TryParse(quoteInfo[27], out value);
            ufxFiveRange.EntrustCount = (uint)value;
            ufxFiveRange.TotalEntrustAmount = ufxFiveRange.EntrustCount;
            this.Quota.BidGrd.Add(ufxFiveRange);

            ufxFiveRange = new UfxFiveRangeHQ();
            double.TryParse(quoteInfo[28], out valDouble);
            ufxFiveRange.EntrustPx = valDouble;
            int.TryParse(quoteInfo[29], out value);
            ufxFiveRange.EntrustCount = (uint)value;
            ufxFiveRange.TotalEntrustAmount = ufxFiveRange.EntrustCount;
            this.Quota.BidGrd.Add(ufxFiveRange);

            //构造卖出委托档位            
            ufxFiveRange = new UfxFiveRangeHQ();
            // The offer side works like the bid side. Level one comes from SalePx and SaleAmount,
            // parsed from indices 11 and 12, and the remaining levels come from the pairs at
            // indices 60 to 67.
            ufxFiveRange.EntrustPx = this.Quota.SalePx;
            ufxFiveRange.EntrustCount = (uint)this.Quota.SaleAmount;
            ufxFiveRange.TotalEntrustAmount = ufxFiveRange.EntrustCount;
            this.Quota.OfferGrp.Add(ufxFiveRange);

            // Each pair is read price first, then count. Example: fields "10.5" and "300" give
            // EntrustPx 10.5 with EntrustCount and TotalEntrustAmount both 300.
            ufxFiveRange = new UfxFiveRangeHQ();
            double.TryParse(quoteInfo[60], out valDouble);
            ufxFiveRange.EntrustPx = valDouble;
            int.TryParse(quoteInfo[61], out value);
            ufxFiveRange.EntrustCount = (uint)value;
            ufxFiveRange.TotalEntrustAmount = ufxFiveRange.EntrustCount;
            this.Quota.OfferGrp.Add(ufxFiveRange);

            ufxFiveRange = new UfxFiveRangeHQ();
            double.TryParse(quoteInfo[62], out valDouble);
            ufxFiveRange.EntrustPx = valDouble;
            int.TryParse(quoteInfo[63], out value);
            ufxFiveRange.EntrustCount = (uint)value;
            ufxFiveRange.TotalEntrustAmount = ufxFiveRange.EntrustCount;
            this.Quota.OfferGrp.Add(ufxFiveRange);

            ufxFiveRange = new UfxFiveRangeHQ();
            double.TryParse(quoteInfo[64], out valDouble);
            ufxFiveRange.EntrustPx = valDouble;
            int.TryParse(quoteInfo[65], out value);
            ufxFiveRange.EntrustCount = (uint)value;
            ufxFiveRange.TotalEntrustAmount = ufxFiveRange.EntrustCount;
            this.Quota.OfferGrp.Add(ufxFiveRange);

            // The last offer level uses indices 66 and 67, the highest positions this parser
            // reads. Any fields after them are left unread.
            ufxFiveRange = new UfxFiveRangeHQ();
            double.TryParse(quoteInfo[66], out valDouble);
            ufxFiveRange.EntrustPx = valDouble;
            int.TryParse(quoteInfo[67], out value);
            ufxFiveRange.EntrustCount = (uint)value;
            ufxFiveRange.TotalEntrustAmount = ufxFiveRange.EntrustCount;
            this.Quota.OfferGrp.Add(ufxFiveRange);
        }
    }
}
