/*
 * Holds the reply to request 331101: Parser copies error_no, error_info and special_flag from an
 * unpacker, by field name, into the properties, and callers read them afterwards. The values only
 * mean something after Parser has run. RequestID is not filled by Parser, so it keeps whatever a
 * caller assigns, 0 by default.
 */
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response {
    public class Rsp331101 : IApiRsp {
        private int requestID;
        private int errorNo;
        private string errorInfo;
        
        /// <summary>
        /// 系统非零初值 (53-防止伪包) <para/>
        /// I(8)8 请求序列号
        /// </summary>
        public int RequestID {
            get {
                return requestID;
            }
            set {
                requestID = value;
            }
        }
        /// <summary>
        /// 系统非零初值 (53-防止伪包) <para/>
        /// I(8)8 错误代码
        /// </summary>
        public int ErrorNo {
            get {
                return errorNo;
            }
            set {
                errorNo = value;
            }
        }
        /// <summary>
        /// 系统非零初值 (53-防止伪包) <para/>
        /// S128 错误信息
        /// </summary>
        public string ErrorInfo {
            get {
                return errorInfo;
            }
            set {
                errorInfo = value;
            }
        }

        /// <summary>
        /// Stays the default char '\0' until Parser assigns it.
        /// </summary>
        private char specialFlag;

        /// <summary>
        /// 1-正常2-风险特殊标志
        /// </summary>
        public char SpecialFlag {
            get {
                return specialFlag;
            }
            set {
                specialFlag = value;
            }
        }

        /// <summary>
        /// Each read passes the field name and a fallback value: 0, an empty string or a space. The
        /// t2 argument is not used by this method.
        /// </summary>
        public void Parser(Comm.IT2UnPacker unPacker, Comm.IT2DataHandler t2 = null) {
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            // The space fallback is neither of the documented flag values 1 and 2.
            SpecialFlag = unPacker.GetChar("special_flag", ' ');
        }
    }
}
