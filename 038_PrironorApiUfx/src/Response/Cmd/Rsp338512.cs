/*
 * Holds one reply record and fills it from a T2 unpacker. Parser looks up each mapped property by
 * its ua_ key and passes 0, an empty string or a space as the default for that lookup. The object
 * is a plain mutable holder: callers read the properties after Parser returns. RequestID, UserID
 * and the extra-parameter pair are never read from the unpacker here.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Response.Cmd
{
    public class Rsp338512 : IApiRsp
    {
        private int _requestId;
        private int _errorNo;
        private string _errorInfo;
        private string _userId;
        private string _strategyType;
        private string _cmdId;
        private string _tradeAddress;
        private string _operatorId;
        private string _accountId;
        private int _orderVolume;
        private double _orderPrice;
        private int _extraParamLen;
        private byte[] _extraParam;
        private char _cmdRunStatus;
        /// <summary>
        /// Parser does not set RequestID, so it stays 0 unless a caller assigns it.
        /// </summary>
        public int RequestID { get => _requestId; set => _requestId = value; }
        public int ErrorNo { get => _errorNo; set => _errorNo = value; }
        public string ErrorInfo { get => _errorInfo; set => _errorInfo = value; }
        /// <summary>
        /// Parser here does not read ua_user_id, unlike Rsp338513, so UserID stays null unless
        /// assigned.
        /// </summary>
        public string UserID { get => _userId; set => _userId = value; }
        public string StrategyType { get => _strategyType; set => _strategyType = value; }
        public string CmdId { get => _cmdId; set => _cmdId = value; }
        public string TradeAddress { get => _tradeAddress; set => _tradeAddress = value; }
        public string OperatorID { get => _operatorId; set => _operatorId = value; }
        public string AccountID { get => _accountId; set => _accountId = value; }
        public int OrderVolume { get => _orderVolume; set => _orderVolume = value; }
        public double OrderPrice { get => _orderPrice; set => _orderPrice = value; }
        /// <summary>
        /// ExtraParamLen and ExtraParam are also left unfilled by Parser; they stay 0 and null
        /// until a caller sets them.
        /// </summary>
        public int ExtraParamLen { get => _extraParamLen; set => _extraParamLen = value; }
        public byte[] ExtraParam { get => _extraParam; set => _extraParam = value; }
        public char CmdRunStatus { get => _cmdRunStatus; set => _cmdRunStatus = value; }
        /// <summary>
        /// Each call overwrites the ten mapped properties from the unpacker's current record, so an
        /// object can be refilled; unmapped properties keep their earlier values.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt("ua_error_no", 0);
            this.ErrorInfo = unPacker.GetStr("ua_error_info", "");
            this.StrategyType = unPacker.GetStr("ua_strategy_type", "");
            this.CmdId = unPacker.GetStr("ua_cmd_id", "");
            this.TradeAddress = unPacker.GetStr("ua_trade_address", "");
            this.OperatorID = unPacker.GetStr("ua_operator_id", "");
            this.AccountID = unPacker.GetStr("ua_account_id", "");
            this.OrderVolume = unPacker.GetInt("ua_order_volume", 0);
            // The literal default 0 converts to the double 0.0.
            this.OrderPrice = unPacker.GetDouble("ua_order_price", 0);
            // The space default differs from the '\0' the field holds before Parser runs, so a
            // parsed status and a never-parsed one can be told apart.
            this.CmdRunStatus = unPacker.GetChar("ua_cmd_run_status", ' ');
        }
    }
}
