/*
 * Holds the reply to an option exercise entrust request and fills itself from a T2 unpacker. A
 * caller creates the object, calls Parser with the unpacker for the reply, then reads the
 * properties. Parser reads each field by its wire key, such as "error_no" or "apply_amount", and
 * copies it into the property of matching type. RequestID and EntrustTime are not touched by
 * Parser, so they keep whatever value is assigned to them some other way.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 期权行权建仓委托
    /// </summary>

    public class Rsp338205 : IApiRsp
    {

        /// <summary>
        /// 请求编号
        /// </summary>
        
        public int RequestID
        {
            // Parser never assigns this, so after parsing it is still 0 unless the caller sets it
            // to tie the reply to its request.
            get;
            set;
        }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo
        {
            // Paired with ErrorInfo; Parser reads "error_no" first and "error_info" right after
            // it.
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
            // Like the other char flags here, Parser passes a space as the second argument to
            // GetChar, while an object that was never parsed holds '\0'. A parsed object and an
            // unparsed one can therefore differ in this property.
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
        /// 开平标志
        /// </summary>
        public char PositionFlag
        {
            get;
            set;
        }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char FuturesDirection
        {
            get;
            set;
        }

        /// <summary>
        /// 套保类型
        /// </summary>
        public char HedgeType
        {
            get;
            set;
        }

        /// <summary>
        /// 行权指派标志
        /// </summary>
        public char ApplyFlag
        {
            get;
            set;
        }

        /// <summary>
        /// 行权数量
        /// </summary>
        public int ApplyAmount
        {
            get;
            set;
        }

        /// <summary>
        /// 指派无权标志
        /// </summary>
        public char AutoDropFlag
        {
            get;
            set;
        }

        /// <summary>
        /// 行权预占标志
        /// </summary>
        public char ApplyReserveFlag
        {
            get;
            set;
        }

        /// <summary>
        /// 行权预占期权标志
        /// </summary>
        public char ApplyReserveFoptFlag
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
        /// 回报停止标志
        /// </summary>
        public char ExecReportType
        {
            get;
            set;
        }

        /// <summary>
        /// 委托时间
        /// </summary>
        public int EntrustTime
        {
            // Parser has no read for this property, so it stays 0 after parsing unless it is set
            // some other way.
            get;
            set;
        }

        /// <summary>
        /// Copies fields from unPacker into the properties with one GetInt, GetStr or GetChar call
        /// each, chosen to match the property's type. The second argument of each call is 0, an
        /// empty string or a space.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The error pair is read first. The business fields below are read whatever value
            // ErrorNo holds.
            this.ErrorNo         = unPacker.GetInt("error_no", 0);
            this.ErrorInfo       = unPacker.GetStr("error_info", "");
            this.ExerciseNo      = unPacker.GetInt("exercise_no", 0);
            this.ExerciseReference = unPacker.GetStr("exercise_reference", "");
            this.SessionNo       = unPacker.GetInt("session_no", 0);
            this.EntrustStatus   = unPacker.GetChar("entrust_status", ' ');
            this.FundAccount     = unPacker.GetStr("fund_account", "");
            this.FutuExchType    = unPacker.GetStr("futu_exch_type", "");
            this.FutuCode        = unPacker.GetStr("futu_code", "");
            this.PositionFlag    = unPacker.GetChar("position_flag", ' ');
            this.FuturesDirection = unPacker.GetChar("futures_direction", ' ');
            this.HedgeType       = unPacker.GetChar("hedge_type", ' ');
            this.ApplyFlag       = unPacker.GetChar("apply_flag", ' ');
            this.ApplyAmount     = unPacker.GetInt("apply_amount", 0);
            this.AutoDropFlag    = unPacker.GetChar("auto_drop_flag", ' ');
            this.ApplyReserveFlag = unPacker.GetChar("apply_reserve_flag", ' ');
            // The key "apply_reserve_fopt_flag" differs from the previous key only by "_fopt".
            // Both targets are char, so mixing the two keys up would swap the reserve flags with
            // no type error.
            this.ApplyReserveFoptFlag = unPacker.GetChar("apply_reserve_fopt_flag", ' ');
            this.EntrustOccasion = unPacker.GetStr("entrust_occasion", "");
            this.ExecReportType  = unPacker.GetChar("exec_report_type", ' ');
        }
    }
}
