/*
 * Holds one message record for request 338422: a position string, send date and time, fund
 * account, message type, title and content. Parser fills these seven values by field name from a
 * T2 unpacker under IApiRsp. ErrorNo, ErrorInfo and RequestID are not read by Parser. On a new
 * instance they therefore remain 0, null and 0 unless a caller assigns them.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp338422 : IApiRsp
    {

        private int _RequestID;
        /// <summary>
        /// 请求序列号
        /// </summary>
        public int RequestID
        {
            get { return _RequestID; }
            set { _RequestID = value; }
        }

        private int _ErrorNo;
        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo
        {
            get { return _ErrorNo; }
            set { _ErrorNo = value; }
        }

        private string _ErrorInfo;
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get { return _ErrorInfo; }
            set { _ErrorInfo = value; }
        }

        private string _PositionStr;
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr
        {
            get { return _PositionStr; }
            set { _PositionStr = value; }
        }

        /// <summary>
        /// The date and the time are each kept as a plain int, and no conversion to a date or time
        /// type is done here.
        /// </summary>
        private int _InitDate;
        /// <summary>
        /// 发送日期
        /// </summary>
        public int InitDate
        {
            get { return _InitDate; }
            set { _InitDate = value; }
        }

        private int _UpdateTime;
        /// <summary>
        /// 发送时间
        /// </summary>
        public int UpdateTime
        {
            get { return _UpdateTime; }
            set { _UpdateTime = value; }
        }

        private string _FundAccount;
        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount
        {
            get { return _FundAccount; }
            set { _FundAccount = value; }
        }

        private char _MessageType;
        /// <summary>
        /// 信息类型
        /// </summary>
        public char MessageType
        {
            get { return _MessageType; }
            set { _MessageType = value; }
        }

        private string _MessageTitle;
        /// <summary>
        /// 信息标题
        /// </summary>
        public string MessageTitle
        {
            get { return _MessageTitle; }
            set { _MessageTitle = value; }
        }

        private string _Content;
        /// <summary>
        /// 信息内容
        /// </summary>
        public string Content
        {
            get { return _Content; }
            set { _Content = value; }
        }


        /// <summary>
        /// Reads each field by its wire name. The defaults passed are an empty string for text, 0
        /// for InitDate and UpdateTime, and a space for MessageType.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.PositionStr = unPacker.GetStr("position_str", "");
            this.InitDate = unPacker.GetInt("init_date", 0);
            this.UpdateTime = unPacker.GetInt("update_time", 0);
            this.FundAccount = unPacker.GetStr("fund_account", "");
            // MessageType is a single char with ' ' passed as its default, so code that compares
            // it against type codes should allow for a space.
            this.MessageType = unPacker.GetChar("message_type", ' ');
            this.MessageTitle = unPacker.GetStr("message_title", "");
            // The wire field content maps to the Content property; the text is stored as returned,
            // without trimming or length checks here.
            this.Content = unPacker.GetStr("content", "");
        }
    }
}
