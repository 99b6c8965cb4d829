/*
 * Holds the reply to request 331124, which carries an error code and message plus a fund account
 * and a branch number. Parser copies these four fields from the unpacker by name, going through
 * the property setters into the backing fields. RequestID is left to the caller and stays 0 unless
 * it is set.
 */
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response {
    public class Rsp331124 : IApiRsp {
        private int requestID;
        private int errorNo;
        private string errorInfo;
        /// <summary>
        /// Null until Parser assigns it. The doc comment notes that Chinese text in returned data
        /// needs transcoding.
        /// </summary>
        private string fundAccount;
        private int branchNo;
        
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
        /// 需要对返回中文数据转码 <para/>
        /// S25 资金账户
        /// </summary>
        public string FundAccount {
            get {
                return fundAccount;
            }
            set {
                fundAccount = value;
            }
        }

        /// <summary>
        /// I(8)8  分支机构代码
        /// </summary>
        public int BranchNo {
            get {
                return branchNo;
            }
            set {
                branchNo = value;
            }
        }

        /// <summary>
        /// Reads the error fields first, then the account data. The t2 argument is not used here.
        /// </summary>
        public void Parser(Comm.IT2UnPacker unPacker, Comm.IT2DataHandler t2 = null) {
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            FundAccount = unPacker.GetStr("fund_account", "");
            // 0 is the fallback passed to GetInt, so this code alone cannot tell a real branch 0
            // apart from the fallback.
            BranchNo = unPacker.GetInt("branch_no", 0);
        }
    }
}
