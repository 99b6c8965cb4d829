/*
 * Fills a response object for the futures order-fill query 8020009 from a T2 unpacker, copying
 * each field by its T2 key into a typed property. Parser reads from whatever record the unpacker
 * is on and does not move the unpacker itself. RequestID, ErrorNo and ErrorInfo make up the
 * message header, and Parser never assigns them.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    // VELMENIA: 8020009-期货委托成交金额查询

    public class Rsp8020009 : IApiRsp
    {
        // 消息头
        public int RequestID { get; set; }
        /// <summary>
        /// Because Parser leaves the header alone, ErrorNo stays 0 and ErrorInfo stays null unless
        /// some other code sets them.
        /// </summary>
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }

        // 响应参数
        public string TraderAccount { get; set; }
        public string TraderId { get; set; }
        public string ProdAccount { get; set; }
        public int EntrustNo { get; set; }
        public string PtEntrustReference { get; set; }
        public int PtSessionNo { get; set; }
        public int BusinessSerialNo { get; set; }
        public string ExchangeType { get; set; }
        public string FutuCode { get; set; }
        public string MoneyType { get; set; }
        /// <summary>
        /// The char codes fall back to a space, not '\0', so a test for an unset code must compare
        /// with ' '.
        /// </summary>
        public char FuturesDirection { get; set; }
        public char EntrustBs { get; set; }
        public char HedgeType { get; set; }
        /// <summary>
        /// Price and money amounts are doubles, so sums of them carry binary rounding, and a
        /// missing value reads as 0.
        /// </summary>
        public double FutuBusinessPrice { get; set; }
        public char EntrustType { get; set; }
        public int BusinessTime { get; set; }
        public int BusinessAmount { get; set; }
        public double BusinessFare { get; set; }
        public string BusinessId { get; set; }
        public double BusinessMargin { get; set; }
        public double BusinessBalance { get; set; }
        public string PtcombiNo { get; set; }
        /// <summary>
        /// The dates are plain ints, and Parser does no conversion, so a missing date reads as 0.
        /// </summary>
        public int JoinInitDate { get; set; }
        public int BusinessDate { get; set; }
        public int InitDate { get; set; }
        public int SerialNo { get; set; }
        public int ClearDate { get; set; }
        public string PositionStr { get; set; }

        /// <summary>
        /// Each read passes a T2 key and a fallback: "" for strings, 0 for int and double, ' ' for
        /// char. The compiler cannot check the key strings against the server's field names, so a
        /// mistyped key goes unnoticed at build time.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.TraderAccount = unPacker.GetStr("T2_TRADERACCOUNT", "");
            this.TraderId = unPacker.GetStr("T2_TRADERID", "");
            this.ProdAccount = unPacker.GetStr("T2_PRODUCTACCOUNT", "");
            this.EntrustNo = unPacker.GetInt("T2_ENTRUSTNO", 0);
            this.PtEntrustReference = unPacker.GetStr("T2_PTENTRUSTREFERENCE", "");
            this.PtSessionNo = unPacker.GetInt("T2_PTSESSIONNO", 0);
            this.BusinessSerialNo = unPacker.GetInt("T2_BUSINESSSERIALNO", 0);
            this.ExchangeType = unPacker.GetStr("T2_EXCHANGETYPE", "");
            this.FutuCode = unPacker.GetStr("T2_FUTUCODE", "");
            this.MoneyType = unPacker.GetStr("T2_MONEYTYPE", "");
            this.FuturesDirection = unPacker.GetChar("T2_FUTURESDIRECTION", ' ');
            this.EntrustBs = unPacker.GetChar("T2_ENTRUSTBS", ' ');
            this.HedgeType = unPacker.GetChar("T2_HEDGETYPE", ' ');
            this.FutuBusinessPrice = unPacker.GetDouble("T2_FUTUBUSINESSPRICE", 0);
            this.EntrustType = unPacker.GetChar("T2_ENTRUSTTYPE", ' ');
            this.BusinessTime = unPacker.GetInt("T2_BUSINESSTIME", 0);
            this.BusinessAmount = unPacker.GetInt("T2_BUSINESSAMOUNT", 0);
            this.BusinessFare = unPacker.GetDouble("T2_BUSINESSFARE", 0);
            this.BusinessId = unPacker.GetStr("T2_BUSINESSID", "");
            this.BusinessMargin = unPacker.GetDouble("T2_BUSINESSMARGIN", 0);
            this.BusinessBalance = unPacker.GetDouble("T2_BUSINESSBALANCE", 0);
            this.PtcombiNo = unPacker.GetStr("T2_PTCOMBINO", "");
            // The date keys T2_JIND, T2_BDATE, T2_IND and T2_CDATE don't follow the property
            // names, so renaming a property must leave these strings unchanged.
            this.JoinInitDate = unPacker.GetInt("T2_JIND", 0);
            this.BusinessDate = unPacker.GetInt("T2_BDATE", 0);
            this.InitDate = unPacker.GetInt("T2_IND", 0);
            this.SerialNo = unPacker.GetInt("T2_SERIALNO", 0);
            this.ClearDate = unPacker.GetInt("T2_CDATE", 0);
            this.PositionStr = unPacker.GetStr("T2_POSITIONSTR", "");
        }
    }
}
