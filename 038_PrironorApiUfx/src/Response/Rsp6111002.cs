/*
 * Carries the fields of the Rsp6111002 response and fills them from a T2 unpacker. The class holds
 * fifteen values behind plain get/set properties with no checks, so any value, including a null
 * string, is stored as given. Parser reads the error pair and eight result fields by their wire
 * names and stores each through its setter. Properties it does not assign, RequestID among them,
 * keep whatever value they had before the call.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp6111002 : IApiRsp
    {
        private int _RequestID;

        private int _ErrorNo;

        private string _ErrorInfo;

        /// <summary>
        /// InitDate and EntrustTime are held as ints and read with GetInt, unlike string
        /// identifiers such as EntrustReference and CombiNo.
        /// </summary>
        private int _InitDate;

        private int _DirectNo;

        private int _EntrustNo;

        /// <summary>
        /// Until Parser assigns them, string fields are null and int fields 0 by C# defaults.
        /// </summary>
        private string _EntrustReference;

        private int _SessionNo;

        private int _BatchNo;

        private int _EntrustTime;

        private string _CombiNo;

        private int _ReportNo;

        private string _SeatNo;

        private string _OrderId;

        private string _OrigOrderId;

        public int RequestID
        {
            get { return _RequestID; }
            set { _RequestID = value; }
        }

        public int ErrorNo
        {
            get { return _ErrorNo; }
            set { _ErrorNo = value; }
        }

        public string ErrorInfo
        {
            get { return _ErrorInfo; }
            set { _ErrorInfo = value; }
        }

        public int InitDate
        {
            get { return _InitDate; }
            set { _InitDate = value; }
        }

        public int DirectNo
        {
            get { return _DirectNo; }
            set { _DirectNo = value; }
        }

        public int EntrustNo
        {
            get { return _EntrustNo; }
            set { _EntrustNo = value; }
        }

        public string EntrustReference
        {
            get { return _EntrustReference; }
            set { _EntrustReference = value; }
        }

        public int SessionNo
        {
            get { return _SessionNo; }
            set { _SessionNo = value; }
        }

        public int BatchNo
        {
            get { return _BatchNo; }
            set { _BatchNo = value; }
        }

        public int EntrustTime
        {
            get { return _EntrustTime; }
            set { _EntrustTime = value; }
        }

        public string CombiNo
        {
            get { return _CombiNo; }
            set { _CombiNo = value; }
        }

        public int ReportNo
        {
            get { return _ReportNo; }
            set { _ReportNo = value; }
        }

        public string SeatNo
        {
            get { return _SeatNo; }
            set { _SeatNo = value; }
        }

        public string OrderId
        {
            get { return _OrderId; }
            set { _OrderId = value; }
        }

        public string OrigOrderId
        {
            get { return _OrigOrderId; }
            set { _OrigOrderId = value; }
        }

        /// <summary>
        /// Reads fields in a fixed order, error_no and error_info first, and assigns each through
        /// its property. Calling it again on another unpacker overwrites these ten values.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The error pair is stored first but does not halt the later reads, so the result
            // fields are assigned even when ErrorNo is nonzero.
            ErrorNo = unPacker.GetInt("error_no",0);
            ErrorInfo = unPacker.GetStr("error_info","");
            InitDate = unPacker.GetInt("init_date",0);
            DirectNo = unPacker.GetInt("direct_no",0);
            EntrustNo = unPacker.GetInt("entrust_no",0);
            EntrustReference = unPacker.GetStr("entrust_reference","");
            SessionNo = unPacker.GetInt("session_no",0);
            BatchNo = unPacker.GetInt("batch_no",0);
            EntrustTime = unPacker.GetInt("entrust_time",0);
            CombiNo = unPacker.GetStr("combi_no","");

        }
    }
}
