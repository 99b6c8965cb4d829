/*
 * Carries the fields of the Rsp6111001 response as plain properties and fills them from a T2
 * unpacker. Parser reads error_no and error_info, then five result fields by their wire names,
 * storing each through its property setter. RequestID is never read from the unpacker, so it keeps
 * whatever value was last assigned to it.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Response
{
    public class Rsp6111001 : IApiRsp
    {
        private int _RequestID;

        private int _ErrorNo;

        private string _ErrorInfo;

        /// <summary>
        /// Before Parser runs, int fields are 0 and string fields null by C# defaults.
        /// </summary>
        private int _EnableAmount;

        private int _StoreUnit;

        private int _HighAmount;

        private int _EnableBuyAmount;

        /// <summary>
        /// Unlike StoreUnit and the other counts, this is held as a string and read with GetStr
        /// rather than GetInt.
        /// </summary>
        private string _TradeUnit;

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

        public int EnableAmount
        {
            get { return _EnableAmount; }
            set { _EnableAmount = value; }
        }

        public int StoreUnit
        {
            get { return _StoreUnit; }
            set { _StoreUnit = value; }
        }

        public int HighAmount
        {
            get { return _HighAmount; }
            set { _HighAmount = value; }
        }

        public int EnableBuyAmount
        {
            get { return _EnableBuyAmount; }
            set { _EnableBuyAmount = value; }
        }

        public string TradeUnit
        {
            get { return _TradeUnit; }
            set { _TradeUnit = value; }
        }

        /// <summary>
        /// Each call overwrites the seven properties it reads, with ErrorNo and ErrorInfo first,
        /// and leaves RequestID untouched. The error pair does not stop the later reads, so all
        /// five result fields are assigned even when ErrorNo is nonzero.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no",0);
            ErrorInfo = unPacker.GetStr("error_info","");
            EnableAmount = unPacker.GetInt("enable_amount",0);
            StoreUnit = unPacker.GetInt("store_unit",0);
            HighAmount = unPacker.GetInt("high_amount",0);
            EnableBuyAmount = unPacker.GetInt("enable_buy_amount",0);
            TradeUnit = unPacker.GetStr("trade_unit","");
        }
    }
}
