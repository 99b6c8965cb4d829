/*
 * Holds one 333002 reply as get/set properties and fills most of them from a T2 unpacker. Parser
 * reads the error code and text, then the date, entrust, batch and report numbers, seat, time and
 * both order ids by field name, with 0 or an empty string passed as the fallback for each read.
 * DirectNo, EntrustReference, SessionNo, CombiNo and RequestID are not assigned by Parser, so they
 * hold 0 or null unless a caller sets them. Every property has a public setter, so a caller can
 * also fill or overwrite any value after parsing.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
namespace Prironor.Api.Ufx.Response
{
    ///<summary>
    /// Rsp333002
    /// 
    ///</summary>
    public class Rsp333002 : IApiRsp
    {
        /// <summary>
        /// Backing fields, one per property; the ints start at 0 and the strings at null until
        /// assigned.
        /// </summary>
        private int requestId;
        private int errorNo;
        private string errorInfo;
        /// <summary>
        /// initDate and entrustTime are kept as raw integers from the unpacker; no date or time
        /// conversion happens in this class.
        /// </summary>
        private int initDate;
        private int directNo;
        private int entrustNo;
        private string entrustReference;
        private int sessionNo;
        private int batchNo;
        private int entrustTime;
        private string combiNo;
        private int reportNo;
        private string seatNo;
        private string orderId;
        private string origOrderId;
        /// <summary>
        /// ûôÓ│
        /// </summary>
        public int RequestID
        {
            // RequestID is never set by Parser, so it keeps the value a caller gives it, or 0.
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
        /// þø┤ÞÉÑÕÅÀÚâ¿ÕêåÕÅùõ╗ÿþáüõ¢┐þö¿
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
        /// Þ┐×µÄÑ№╝îþÖ╗ÕÀ¢µùÂÞ┐öÕø×
        /// </summary>
        public int SessionNo
        {
            get { return sessionNo; }
            set { sessionNo = value; }
        }

        /// <summary>
        /// µë╣µ¼íÕÅÀ
        /// </summary>
        public int BatchNo
        {
            get { return batchNo; }
            set { batchNo = value; }
        }

        /// <summary>
        /// ÕºöµëÿÕæ¢õ╗µùÂÚù┤
        /// </summary>
        public int EntrustTime
        {
            get { return entrustTime; }
            set { entrustTime = value; }
        }

        /// <summary>
        /// þ╗äÕÉêþ¼öÕÅÀ
        /// </summary>
        public string CombiNo
        {
            get { return combiNo; }
            set { combiNo = value; }
        }

        /// <summary>
        /// ÕÅæµèÑþ¼öµò░
        /// </summary>
        public int ReportNo
        {
            get { return reportNo; }
            set { reportNo = value; }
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
        /// ÞºúÚØúµô¼Õ║öÕÅéµò░
        /// </summary>
        /// <param name="unPacker">UnPacker</param>
        /// <param name="t2">IT2DataHandler</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Error code and text are read first, but nothing branches on them, so a nonzero
            // ErrorNo does not stop the remaining fields from being filled.
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            InitDate = unPacker.GetInt("init_date", 0);
            EntrustNo = unPacker.GetInt("entrust_no", 0);
            BatchNo = unPacker.GetInt("batch_no", 0);
            ReportNo = unPacker.GetInt("report_no", 0);
            // SeatNo, OrderId and OrigOrderId get an empty string passed as fallback, while
            // CombiNo and EntrustReference, never read here, remain null unless set.
            SeatNo = unPacker.GetStr("seat_no", "");
            EntrustTime = unPacker.GetInt("entrust_time", 0);
            OrderId = unPacker.GetStr("order_id", "");
            OrigOrderId = unPacker.GetStr("orig_order_id", "");
        }
    }
}
