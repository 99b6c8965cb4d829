/*
 * Turns a pushed five-level market quote into a UfxRspQryHQSnapshot. Parser reads the single
 * T2VALUES string, splits it on the character with code 1 and pads it to 46 fields. It then copies
 * fixed field positions into the snapshot's scalar fields and into five bid and five offer levels.
 * The result is kept in a private field and exposed through Quota, which is replaced on each later
 * call. ErrorNo, ErrorInfo and RequestID are never filled by Parser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 行情五档
    /// </summary>
    public class Push33100 : IApiRsp
    {
        public string ErrorInfo { get; set; }

        public int ErrorNo { get; set; }

        public int RequestID { get; set; }

        /// <summary>
        /// Returns the snapshot built by the most recent Parser call on this instance, and null
        /// before the first call.
        /// </summary>
        public UfxRspQryHQSnapshot Quota
        {
            get
            {
                return _UfxHQ;
            }
        }

        private UfxRspQryHQSnapshot _UfxHQ;
        /// <summary>
        /// Field separator inside the T2VALUES string. It is static, so all instances share it, and
        /// it is never changed.
        /// </summary>
        private static char _spilt = (char)1;
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            string strUfx = unPacker.GetStr(T2Const.T2VALUES);
            var values = new List<string>(strUfx.Split(_spilt));
            // Scratch values reused by every TryParse below. A failed parse sets them to zero or
            // '\0' rather than keeping the earlier value, so an unreadable field comes out as 0
            // instead of the previous field's value.
            int no = 0;
            char ch = '0';
            double dou = 0.00;
            // The highest index read is 45. Short messages are padded with "-1" up to 46 entries,
            // and with "0" at the unsigned order-book volume indexes, so indexing never goes out
            // of range. Missing prices and signed amounts therefore come out as -1 rather than 0,
            // and missing order-book volumes as 0.
            if (values.Count < 46)
            {
                for (int i = values.Count; i < 46; i++)
                {
                    values.Add(i == 14 || i == 16 || (i > 30 && i % 2 == 1) ? "0" : "-1");
                }
            }
            _UfxHQ = new UfxRspQryHQSnapshot();
            // char.TryParse succeeds only for a field of exactly one character, so an empty or
            // longer field leaves QuoteType as '\0'.
            char.TryParse(values[0], out ch);
            _UfxHQ.QuoteType = ch;
            int.TryParse(values[2], out no);
            _UfxHQ.UpdateTime = no;
            _UfxHQ.ExchangeType = values[4];
            _UfxHQ.Code = values[6];
            double.TryParse(values[7], out dou);
            _UfxHQ.PrevSettlement = dou;
            double.TryParse(values[8], out dou);
            _UfxHQ.PreClosePx = dou;
            double.TryParse(values[9], out dou);
            // Convert.ToInt32 rounds to the nearest integer with halves going to even, so 2.5
            // gives 2 and 3.5 gives 4. A value outside the int range throws OverflowException.
            _UfxHQ.PreOpenInterest = Convert.ToInt32(dou);
            double.TryParse(values[10], out dou);
            _UfxHQ.PreDelta = dou;
            double.TryParse(values[11], out dou);
            _UfxHQ.OpenPx = dou;
            double.TryParse(values[12], out dou);
            _UfxHQ.LastPx = (dou);
            // Absolute change against the previous close. Last 10.50 and previous close 10.00 give
            // 0.50, and if both fields were padded, -1 minus -1 gives 0.
            _UfxHQ.PxChange = _UfxHQ.LastPx - _UfxHQ.PreClosePx;
            double.TryParse(values[17], out dou);
            _UfxHQ.HighPx = (dou);
            double.TryParse(values[18], out dou);
            _UfxHQ.LowPx = (dou);
            double.TryParse(values[19], out dou);
            _UfxHQ.UpPx = (dou);
            double.TryParse(values[20], out dou);
            _UfxHQ.DownPx = (dou);
            double.TryParse(values[21], out dou);
            _UfxHQ.AvgPx = (dou);
            double.TryParse(values[22], out dou);
            _UfxHQ.ChangeDirection = (dou);
            int.TryParse(values[23], out no);
            _UfxHQ.BusinessAmount = no;
            double.TryParse(values[24], out dou);
            // The cast drops the fraction toward zero, so 1234.9 becomes 1234.
            _UfxHQ.HoldAmount = (long)dou;
            double.TryParse(values[25], out dou);
            _UfxHQ.BusinessBalance = dou;
            double.TryParse(values[26], out dou);
            _UfxHQ.ClosePx = (dou);
            // A fraction rounded to two decimals, not a percentage. Last 10.50 and previous close
            // 10.00 give 0.05. A previous close of 0 gives infinity or NaN.
            _UfxHQ.PxChangeRate = Math.Round((_UfxHQ.LastPx - _UfxHQ.PreClosePx) / _UfxHQ.PreClosePx, 2);
            double.TryParse(values[27], out dou);
            _UfxHQ.Settlement = dou;
            int.TryParse(values[28], out no);
            // DataTimestamp takes UpdateTime from field 2, reinterpreted as an unsigned value.
            _UfxHQ.DataTimestamp = (uint)_UfxHQ.UpdateTime;
            double.TryParse(values[29], out dou);
            _UfxHQ.CurrDelta = dou;
            /////买一档
            var fivetemp = new UfxFiveRangeHQ();
            // Level 1 prices and volumes sit at fields 13 to 16. Levels 2 to 5 run in price and
            // volume pairs from field 30 for bids and from field 38 for offers, so bid level 3 is
            // fields 32 and 33 and offer level 5 is fields 44 and 45.
            double.TryParse(values[13], out dou);//买1价
            fivetemp.EntrustPx = dou;
            int.TryParse(values[14], out no);//买1量
            // Padded volume fields are "0", so this uint cast does not see the -1 padding. An
            // unparsable volume also becomes 0.
            fivetemp.EntrustCount = (uint)no;
            // The best bid is also copied into the flat BuyPx and BuyAmount fields, so callers can
            // read it without indexing the list.
            _UfxHQ.BuyPx = fivetemp.EntrustPx;
            _UfxHQ.BuyAmount = fivetemp.EntrustCount;
            // Bid levels are added in order from 1 to 5, so level 1 is added first.
            _UfxHQ.BidGrd.Add(fivetemp);
            ////买二档
            fivetemp = new UfxFiveRangeHQ();
            double.TryParse(values[30], out dou);//买2价
            fivetemp.EntrustPx = dou;
            int.TryParse(values[31], out no);//买2量
            fivetemp.EntrustCount = (uint)no;
            _UfxHQ.BidGrd.Add(fivetemp);
            ////买三档
            fivetemp = new UfxFiveRangeHQ();
            double.TryParse(values[32], out dou);//买3价
            fivetemp.EntrustPx = dou;
            int.TryParse(values[33], out no);//买3量
            fivetemp.EntrustCount = (uint)no;
            _UfxHQ.BidGrd.Add(fivetemp);
            ////买四档
            fivetemp = new UfxFiveRangeHQ();
            double.TryParse(values[34], out dou);//买4价
            fivetemp.EntrustPx = dou;
            int.TryParse(values[35], out no);//买4量
            fivetemp.EntrustCount = (uint)no;
            _UfxHQ.BidGrd.Add(fivetemp);
            ////买五档
            fivetemp = new UfxFiveRangeHQ();
            double.TryParse(values[36], out dou);//买5价
            fivetemp.EntrustPx = dou;
            int.TryParse(values[37], out no);//买5量
            fivetemp.EntrustCount = (uint)no;
            _UfxHQ.BidGrd.Add(fivetemp);
            ////卖一档
            fivetemp = new UfxFiveRangeHQ();
            double.TryParse(values[15], out dou);//卖1价
            fivetemp.EntrustPx = dou;
            int.TryParse(values[16], out no);//卖1量
            fivetemp.EntrustCount = (uint)no;
            // The best offer is mirrored into SalePx and SaleAmount in the same way as the best
            // bid.
            _UfxHQ.SalePx = fivetemp.EntrustPx;
            _UfxHQ.SaleAmount = fivetemp.EntrustCount;
            _UfxHQ.OfferGrp.Add(fivetemp);
            ////卖二档
            fivetemp = new UfxFiveRangeHQ();
            double.TryParse(values[38], out dou);//卖2价
            fivetemp.EntrustPx = dou;
            int.TryParse(values[39], out no);//卖2量
            fivetemp.EntrustCount = (uint)no;
            _UfxHQ.OfferGrp.Add(fivetemp);
            ////卖三档
            fivetemp = new UfxFiveRangeHQ();
            double.TryParse(values[40], out dou);//卖3价
            fivetemp.EntrustPx = dou;
            int.TryParse(values[41], out no);//卖3量
            fivetemp.EntrustCount = (uint)no;
            _UfxHQ.OfferGrp.Add(fivetemp);
            ////卖四档
            fivetemp = new UfxFiveRangeHQ();
            double.TryParse(values[42], out dou);//卖4价
            fivetemp.EntrustPx = dou;
            int.TryParse(values[43], out no);//卖4量
            fivetemp.EntrustCount = (uint)no;
            _UfxHQ.OfferGrp.Add(fivetemp);
            ////卖五档
            fivetemp = new UfxFiveRangeHQ();
            double.TryParse(values[44], out dou);//卖5价
            fivetemp.EntrustPx = dou;
            int.TryParse(values[45], out no);//卖5量
            fivetemp.EntrustCount = (uint)no;
            // OfferGrp receives its levels in order from 1 to 5, matching the order used for
            // BidGrd.
            _UfxHQ.OfferGrp.Add(fivetemp);

        }
    }
}
