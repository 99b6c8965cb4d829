/*
 * Carries the fields of the Rsp6111003 response, which pairs current identifiers such as EntrustNo
 * with values suffixed Old (EntrustNoOld, EntrustStatusOld, ReportNoOld), and fills them from a T2
 * unpacker. Seventeen private fields sit behind get/set properties that store values as given,
 * without checks. Parser reads the error pair, the current identifiers, and then entrust_no_old,
 * exchange_type, stock_code, money_type and entrust_status_old by their wire names. Properties it
 * does not assign, RequestID among them, keep whatever value they held before the call.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp6111003 : IApiRsp
    {
        /// <summary>
        /// Before Parser runs, string fields are null and int fields 0 by C# defaults.
        /// </summary>
        private int _RequestID;

        private int _ErrorNo;

        private string _ErrorInfo;

        private int _InitDate;

        private int _DirectNo;

        private int _EntrustNo;

        private string _EntrustReference;

        private int _SessionNo;

        /// <summary>
        /// Held as an int alongside the current EntrustNo; Parser reads entrust_no and
        /// entrust_no_old as two separate fields.
        /// </summary>
        private int _EntrustNoOld;

        /// <summary>
        /// ExchangeType, StockCode and MoneyType are held as strings and read with GetStr.
        /// </summary>
        private string _ExchangeType;

        private string _StockCode;

        private string _MoneyType;

        /// <summary>
        /// The only char field in the class; by C# default it holds '\0' until Parser assigns it.
        /// </summary>
        private char _EntrustStatusOld;

        private int _ReportNoOld;

        private string _OrderId;

        private string _OrigOrderId;

        private string _SeatNo;

        public int RequestID
        {
            get
            {
                return _RequestID;
            }

            set
            {
                _RequestID = value;
            }
        }

        public int ErrorNo
        {
            get
            {
                return _ErrorNo;
            }

            set
            {
                _ErrorNo = value;
            }
        }

        public string ErrorInfo
        {
            get
            {
                return _ErrorInfo;
            }

            set
            {
                _ErrorInfo = value;
            }
        }

        public int InitDate
        {
            get
            {
                return _InitDate;
            }

            set
            {
                _InitDate = value;
            }
        }

        public int DirectNo
        {
            get
            {
                return _DirectNo;
            }

            set
            {
                _DirectNo = value;
            }
        }

        public int EntrustNo
        {
            get
            {
                return _EntrustNo;
            }

            set
            {
                _EntrustNo = value;
            }
        }

        public string EntrustReference
        {
            get
            {
                return _EntrustReference;
            }

            set
            {
                _EntrustReference = value;
            }
        }

        public int SessionNo
        {
            get
            {
                return _SessionNo;
            }

            set
            {
                _SessionNo = value;
            }
        }

        public int EntrustNoOld
        {
            get
            {
                return _EntrustNoOld;
            }

            set
            {
                _EntrustNoOld = value;
            }
        }

        public string ExchangeType
        {
            get
            {
                return _ExchangeType;
            }

            set
            {
                _ExchangeType = value;
            }
        }

        public string StockCode
        {
            get
            {
                return _StockCode;
            }

            set
            {
                _StockCode = value;
            }
        }

        public string MoneyType
        {
            get
            {
                return _MoneyType;
            }

            set
            {
                _MoneyType = value;
            }
        }

        /// <summary>
        /// The setter stores any char, including '\0'; no status value is checked.
        /// </summary>
        public char EntrustStatusOld
        {
            get
            {
                return _EntrustStatusOld;
            }

            set
            {
                _EntrustStatusOld = value;
            }
        }

        public int ReportNoOld
        {
            get
            {
                return _ReportNoOld;
            }

            set
            {
                _ReportNoOld = value;
            }
        }

        public string OrderId
        {
            get
            {
                return _OrderId;
            }

            set
            {
                _OrderId = value;
            }
        }

        public string OrigOrderId
        {
            get
            {
                return _OrigOrderId;
            }

            set
            {
                _OrigOrderId = value;
            }
        }

        public string SeatNo
        {
            get
            {
                return _SeatNo;
            }

            set
            {
                _SeatNo = value;
            }
        }

        /// <summary>
        /// Assigns twelve properties in order, from error_no through entrust_status_old. Each call
        /// on a new unpacker overwrites those twelve and nothing else.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // ErrorNo and ErrorInfo are stored first but do not stop the later reads, so the
            // remaining fields are filled even when ErrorNo is nonzero.
            ErrorNo = unPacker.GetInt("error_no",0);
            ErrorInfo = unPacker.GetStr("error_info","");
            InitDate = unPacker.GetInt("init_date",0);
            DirectNo = unPacker.GetInt("direct_no",0);
            EntrustNo = unPacker.GetInt("entrust_no",0);
            EntrustReference = unPacker.GetStr("entrust_reference","");
            SessionNo = unPacker.GetInt("session_no",0);
            EntrustNoOld = unPacker.GetInt("entrust_no_old",0);
            ExchangeType = unPacker.GetStr("exchange_type","");
            StockCode = unPacker.GetStr("stock_code","");
            MoneyType = unPacker.GetStr("money_type","");
            // Read with GetChar, the only char read in Parser, with a space as the second argument
            // where the string reads pass an empty string.
            EntrustStatusOld = unPacker.GetChar("entrust_status_old",' ');
        }
    }
}
