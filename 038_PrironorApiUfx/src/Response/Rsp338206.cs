/*
 * Holds the reply to a contract option exercise entrust request and fills itself from a T2
 * unpacker. It carries a smaller field set than Rsp338205 and adds ConfirmId. A caller constructs
 * it, calls Parser, then reads the properties. Parser copies each field by its wire key, such as
 * "confirm_id", into the property of matching type, and leaves RequestID unassigned.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 合约期权行权委托
    /// </summary>

    public class Rsp338206 : IApiRsp
    {

        /// <summary>
        /// 请求编号
        /// </summary>
        
        public int RequestID
        {
            // Parser leaves this unchanged, so it holds 0 unless the caller assigns it.
            get;
            set;
        }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo
        {
            get;
            set;
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get;
            set;
        }

        /// <summary>
        /// 委托编号
        /// </summary>
        public int ExerciseNo
        {
            get;
            set;
        }

        /// <summary>
        /// 委托场合
        /// </summary>
        public string EntrustOccasion
        {
            get;
            set;
        }

        /// <summary>
        /// 委托识别号
        /// </summary>
        public string ExerciseReference
        {
            get;
            set;
        }

        /// <summary>
        /// 会话编号
        /// </summary>
        public int SessionNo
        {
            get;
            set;
        }

        /// <summary>
        /// 委托状态
        /// </summary>
        public char EntrustStatus
        {
            get;
            set;
        }

        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount
        {
            get;
            set;
        }

        /// <summary>
        /// 确认代码
        /// </summary>
        public string ConfirmId
        {
            // Of the two reply types here, only this one carries ConfirmId. It is read from
            // "confirm_id" as a string, with an empty string as the second argument.
            get;
            set;
        }

        /// <summary>
        /// 市场类型
        /// </summary>
        public string FutuExchType
        {
            get;
            set;
        }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string FutuCode
        {
            get;
            set;
        }

        /// <summary>
        /// 回报停止标志
        /// </summary>
        public char ExecReportType
        {
            get;
            set;
        }

        /// <summary>
        /// Reads twelve properties from unPacker by key, in the order they are declared, using
        /// GetInt, GetStr or GetChar to match each type. Char flags get a space as the second
        /// argument, which differs from the '\0' held by an object that was never parsed.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The error code and text are read first. The remaining fields are read whatever value
            // ErrorNo holds.
            this.ErrorNo         = unPacker.GetInt("error_no", 0);
            this.ErrorInfo       = unPacker.GetStr("error_info", "");
            this.ExerciseNo      = unPacker.GetInt("exercise_no", 0);
            this.EntrustOccasion = unPacker.GetStr("entrust_occasion", "");
            this.ExerciseReference = unPacker.GetStr("exercise_reference", "");
            this.SessionNo       = unPacker.GetInt("session_no", 0);
            this.EntrustStatus   = unPacker.GetChar("entrust_status", ' ');
            this.FundAccount     = unPacker.GetStr("fund_account", "");
            this.ConfirmId       = unPacker.GetStr("confirm_id", "");
            this.FutuExchType    = unPacker.GetStr("futu_exch_type", "");
            this.FutuCode        = unPacker.GetStr("futu_code", "");
            this.ExecReportType  = unPacker.GetChar("exec_report_type", ' ');
        }
    }
}
