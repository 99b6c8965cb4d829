/*
 * Holds one 333017 reply as get/set properties and fills most of them from a T2 unpacker. Parser
 * reads the error code and text, the date, the new and old entrust numbers, the old report number,
 * seat, exchange type, stock code, money type, old entrust status and both order ids by field
 * name, with 0, an empty string or a space passed as fallback. DirectNo, EntrustReference,
 * SessionNo and RequestID are not assigned by Parser and stay 0 or null unless a caller sets them.
 * Parser never branches, so every listed field is read even when ErrorNo is nonzero.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
namespace Prironor.Api.Ufx.Response
{
    ///<summary>
    /// Rsp333017
    /// 
    ///</summary>
    public class Rsp333017 : IApiRsp
    {
        /// <summary>
        /// Backing fields, one per property; ints start at 0, strings at null and entrustStatusOld
        /// at the char '\0' until assigned.
        /// </summary>
        private int requestId;
        private int errorNo;
        private string errorInfo;
        private int initDate;
        private int directNo;
        private int entrustNo;
        private string entrustReference;
        private int sessionNo;
        private int entrustNoOld;
        private string exchangeType;
        private string stockCode;
        private string moneyType;
        /// <summary>
        /// entrustStatusOld is a single char, not a string, so it is read with GetChar rather than
        /// GetStr.
        /// </summary>
        private char entrustStatusOld;
        private int reportNoOld;
        private string orderId;
        private string origOrderId;
        private string seatNo;
        /// <summary>
        /// ûôÓ│
        /// </summary>
        public int RequestID
        {
            get { return requestId; }
            set { requestId = value; }
        }

        /// <summary>
        /// ÚâÜô╗úþáü
        /// </summary>
        public int ErrorNo
        {
            get { return errorNo; }
            set { errorNo = value; }
        }

        /// <summary>
        /// ÚâÜô╗úõ┐íµü»
        /// </summary>
        public string ErrorInfo
        {
            get { return errorInfo; }
            set { errorInfo = value; }
        }

        /// <summary>
        /// óÇèô│╗µùÑµ£ƒ
        /// </summary>
        public int InitDate
        {
            get { return initDate; }
            set { initDate = value; }
        }

        /// <summary>
        /// þø┤ÞÉÑõ╝áÚÇÆµîçõ╗ñ
        /// </summary>
        public int DirectNo
        {
            get { return directNo; }
            set { directNo = value; }
        }

        /// <summary>
        /// ÕÖ¿Õ¡ÿÕÅÀ
        /// </summary>
        public int EntrustNo
        {
            get { return entrustNo; }
            set { entrustNo = value; }
        }

        /// <summary>
        /// ÕÅæÞÀ»ÕÅéÞÇâ
        /// </summary>
        public string EntrustReference
        {
            get { return entrustReference; }
            set { entrustReference = value; }
        }

        /// <summary>
        /// Þ┐×µÄÑ
        /// </summary>
        public int SessionNo
        {
            get { return sessionNo; }
            set { sessionNo = value; }
        }

        /// <summary>
        /// ÕÄƒÕºïÕîûÕÅæþÄ░õ╗úþáü
        /// </summary>
        public int EntrustNoOld
        {
            get { return entrustNoOld; }
            set { entrustNoOld = value; }
        }

        /// <summary>
        /// õ║ñµÿôµëÇÚø╗ÕêÑ
        /// </summary>
        public string ExchangeType
        {
            get { return exchangeType; }
            set { exchangeType = value; }
        }

        /// <summary>
        /// Þé׷źêõ╗úþáü
        /// </summary>
        public string StockCode
        {
            get { return stockCode; }
            set { stockCode = value; }
        }

        /// <summary>
        /// Þ┤ºÕ©üÕêÑ
        /// </summary>
        public string MoneyType
        {
            get { return moneyType; }
            set { moneyType = value; }
        }

        /// <summary>
        /// ÕÄƒÕºïÕîûÕºöµëÿþèÂµÇü
        /// </summary>
        public char EntrustStatusOld
        {
            get { return entrustStatusOld; }
            set { entrustStatusOld = value; }
        }

        /// <summary>
        /// Õƒ║þíÇõ┐íµü» - õ║ñµÿôÕæÿÕÅæÞÀ»
        /// </summary>
        public int ReportNoOld
        {
            get { return reportNoOld; }
            set { reportNoOld = value; }
        }

        /// <summary>
        /// Þ«óÕìòÕÅÀ
        /// </summary>
        public string OrderId
        {
            get { return orderId; }
            set { orderId = value; }
        }

        /// <summary>
        /// ÕÄƒÕºïÕîûÕìòÕÅÀ
        /// </summary>
        public string OrigOrderId
        {
            get { return origOrderId; }
            set { origOrderId = value; }
        }

        /// <summary>
        /// ÕÄ»ÚâÜõ║öþ¿ïÕ║Åþä»õ╗úþáü
        /// </summary>
        public string SeatNo
        {
            get { return seatNo; }
            set { seatNo = value; }
        }
        /// <summary>
        /// ÞºúÚØúµô¼Õ║öÕÅéµò░
        /// </summary>
        /// <param name="unPacker">UnPacker</param>
        /// <param name="t2">IT2DataHandler</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Each assignment overwrites the earlier value, so calling Parser again on the same
            // object replaces every field it reads while leaving the unread ones as they were.
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            InitDate = unPacker.GetInt("init_date", 0);
            EntrustNo = unPacker.GetInt("entrust_no", 0);
            // The _old names go into the Old-suffixed properties: entrust_no_old to EntrustNoOld
            // and report_no_old to ReportNoOld; this class has no plain ReportNo property.
            EntrustNoOld = unPacker.GetInt("entrust_no_old", 0);
            ReportNoOld = unPacker.GetInt("report_no_old", 0);
            SeatNo = unPacker.GetStr("seat_no", "");
            // Exchange type, stock code and money type are kept as strings, each with "" passed as
            // the fallback.
            ExchangeType = unPacker.GetStr("exchange_type", "");
            StockCode = unPacker.GetStr("stock_code", "");
            MoneyType = unPacker.GetStr("money_type", "");
            // The fallback here is a space character, not '\0', so a status set by this call can
            // be told apart from the field's untouched default of '\0'.
            EntrustStatusOld = unPacker.GetChar("entrust_status_old", ' ');
            OrderId = unPacker.GetStr("order_id", "");
            OrigOrderId = unPacker.GetStr("orig_order_id", "");
        }
    }
}
