using System;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Push33102 : IApiRsp
    {
        private static char _itemDelimiter = '\u0001';

        public string ErrorInfo { get; set; }
        public int ErrorNo { get; set; }
        public int RequestID { get; set; }

        //报价信息
        private UfxRspQryHQSnapshot _quota;
        public UfxRspQryHQSnapshot Quota
        {
            get { return _quota; }
        }

        /// <summary>
        /// 响应解析
        /// </summary>
        /// <param name="unPacker"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            string[] st = unPacker.GetStr("out_list", "").Split(_itemDelimiter);
            // Lists shorter than 15 fields are ignored, leaving Quota null on a fresh object or
            // unchanged from an earlier parse. An empty out_list splits into one field and also
            // returns here.
            if (st == null || st.Length < 15) return;

            _quota = new UfxRspQryHQSnapshot();

            _quota.Code = st[0];
            // A 16th field, when present, replaces index 1 as the exchange type; indices 2 and 3
            // are never read.
            _quota.ExchangeType = st.Length >= 16 ? st[15] : st[1];
            char c;
            double px;
            int qty;
            char.TryParse(st[4], out c);
            _quota.WeaveType = c;
            double.TryParse(st[5], out px);
            _quota.BuyPx = px;
            // int.TryParse rejects decimal text, so a volume sent as "5.0" becomes 0. The totals
            // below instead go through double and a cast to long.
            int.TryParse(st[6], out qty);
            _quota.BuyAmount = qty;
            double.TryParse(st[7], out px);
            _quota.TotalBidqty = (long)px;
            double.TryParse(st[8], out px);
            _quota.SalePx = px;
            int.TryParse(st[9], out qty);
            _quota.SaleAmount = qty;
            double.TryParse(st[10], out px);
            _quota.TotalOfferqty = (long)px;
            double.TryParse(st[11], out px);
            _quota.HighPx = px;
            double.TryParse(st[12], out px);
            _quota.LowPx = px;
            double.TryParse(st[13], out px);
            _quota.UpPx = px;
            double.TryParse(st[14], out px);
            _quota.DownPx = px;
        }
    }
}
