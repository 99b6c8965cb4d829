using System;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Log;

namespace Prironor.Api.Ufx.Response
{
    public class Push33105 : IApiRsp
    {
        //期贸所代码
        private string _futuExchType;
        public string FutuExchType
        {
            get { return _futuExchType; }
            set { _futuExchType = value;}
        }

        //交易所状态
        private char _exchStatus;
        public char ExchStatus
        {
            get { return _exchStatus; }
            set { _exchStatus = value; }
        }

        //交易许可标志
        private char _enTradeFlag;
        public char EnTradeFlag
        {
            get { return _enTradeFlag; }
            set { _enTradeFlag = value; }
        }

        //期贸品种类型
        private char _futuProductType;
        public char FutuProductType
        {
            get { return _futuProductType; }
            set { _futuProductType = value; }
        }

        //期货行情代码
        private string _futuCode;
        public string FutuCode
        {
            get { return _futuCode; }
            set { _futuCode = value; }
        }

        //交易标的类型
        private string _futuCodeType;
        public string FutuCodeType
        {
            get { return _futuCodeType; }
            set { _futuCodeType = value; }
        }
        private char _reportFlag;
        public char ReportFlag
        {
            get { return _reportFlag; }
            set { _reportFlag = value; }
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 响应解析
        /// </summary>
        /// <param name="unPacker"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            string[] st = unPacker.GetStr("out_list", "").Split('\u0001');
            // Seven or more fields: the first seven are read by position and any extra fields are
            // ignored.
            if (st != null && st.Length > 6)
            {
                _futuExchType = st[0];
                char c;
                // A field that is not exactly one character leaves '\0'.
                char.TryParse(st[1], out c); _exchStatus = c;
                char.TryParse(st[2], out c); _enTradeFlag = c;
                char.TryParse(st[3], out c); _futuProductType = c;
                _futuCode = st[4];
                char.TryParse(st[5], out c); _futuCodeType = st[5];
                char.TryParse(st[6], out c); _reportFlag = c;
                return;
            }

            // Three to six fields: only exchange type, status and trade flag are read. Product
            // type, code type and report flag get '-' placeholders, and FutuCode keeps whatever
            // value it held before.
            if (st != null && st.Length > 2)
            { 
                _futuExchType = st[0];
                char ch;
                char.TryParse(st[1], out ch);_exchStatus = ch;
                char.TryParse(st[2], out ch); _enTradeFlag = ch;
                _futuProductType = '-';
                _futuCodeType = "-";
                _reportFlag = '-';
                return;
            }
            // Reached with fewer than three fields, including an absent out_list, which splits
            // into one empty field.
            NLogger.LogBusiError("推送33105接收码不匹配", "");
        }
    }
}
