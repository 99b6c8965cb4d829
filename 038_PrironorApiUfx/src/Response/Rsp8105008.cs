/*
 * Holds one response record: entrust number, exchange type, contract code, entrust status,
 * external references, session number and entrust time. Parser fills these fields from a T2
 * unpacker, reading each one by its field name and passing a default value as the second argument.
 * Parser does not set RequestID, ErrorNo or ErrorInfo, so they keep whatever value they were given
 * elsewhere.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8105008 : IApiRsp
    {
        //类成员和方法
        #region property
        private int _RequestID;
        /// <summary>
        /// Parser never assigns this or the two error properties below, so they stay at 0 or null
        /// unless set from outside.
        /// </summary>
        public int RequestID { get { return _RequestID; } set { _RequestID = value; } }//请求编号
        private int _ErrorNo;
        public int ErrorNo { get { return _ErrorNo; } set { _ErrorNo = value; } }//错误号
        private string _ErrorInfo;
        public string ErrorInfo { get { return _ErrorInfo; } set { _ErrorInfo = value; } }//错误信息
        private int _EntrustNo;
        public int EntrustNo { get { return _EntrustNo; } set { _EntrustNo = value; } } //委托编号
        private string _ExchangeType;
        public string ExchangeType { get { return _ExchangeType; } set { _ExchangeType = value; } }//交易所类别
        private string _FutuCode;
        public string FutuCode { get { return _FutuCode; } set { _FutuCode = value; } } //合约代码
        private char _EntrustStatus;
        public char EntrustStatus { get { return _EntrustStatus; } set { _EntrustStatus = value; } } //委托状态
        private string _PtEntrustReference;
        public string PtEntrustReference { get { return _PtEntrustReference; } set { _PtEntrustReference = value; } }//外围委托参考
        private int _PtSessionNo;
        public int PtSessionNo { get { return _PtSessionNo; } set { _PtSessionNo = value; } }//外围系统节点编号
        private string _WithdrawReference;
        public string WithdrawReference { get { return _WithdrawReference; } set { _WithdrawReference = value; } }//撤单参考
        private int _EntrustTime;
        public int EntrustTime { get { return _EntrustTime; } set { _EntrustTime = value; } }//委托时间
        #endregion

        /// <summary>
        /// Copies eight fields from the unpacker into the matching properties, in no order that
        /// matters. Each name string must match the field name exactly. The defaults are 0 for
        /// ints, an empty string for strings and a space for the status char.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.EntrustNo = unPacker.GetInt("entrust_no", 0);
            this.ExchangeType = unPacker.GetStr("exchange_type", "");
            this.FutuCode = unPacker.GetStr("futu_code", "");
            // A char cannot be empty, so a space is used as the default here instead of the empty
            // string used for the string fields.
            this.EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            this.PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
            this.PtSessionNo = unPacker.GetInt("pt_session_no", 0);
            this.WithdrawReference = unPacker.GetStr("withdraw_reference", "");
            this.EntrustTime = unPacker.GetInt("entrust_time", 0);
        }


    }
}
