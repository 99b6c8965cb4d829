/*
 * Holds one reply record and fills it from a T2 unpacker. Parser looks up every property except
 * RequestID by a fixed key and passes an empty string, 0 or a space as the default for that
 * lookup. Callers read the properties after Parser returns.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Response.Cmd
{
    public class Rsp338513 : IApiRsp
    {
        private int _requestId;
        private int _errorNo;
        private string _errorInfo;
        private string _userId;
        private string _tradeAddress;
        private string _operatorId;
        private string _accountId;
        private string _cmdId;
        private string _strategyType;
        private string _prodAccount;
        private string _combiNo;
        private string _traderId;
        private char _cmdStatus;
        /// <summary>
        /// RequestID is the only property Parser leaves untouched; it stays 0 unless a caller sets
        /// it.
        /// </summary>
        public int RequestID { get => _requestId; set => _requestId = value; }
        public int ErrorNo { get => _errorNo; set => _errorNo = value; }
        public string ErrorInfo { get => _errorInfo; set => _errorInfo = value; }
        public string UserID { get => _userId; set => _userId = value; }
        public string TradeAddress { get => _tradeAddress; set => _tradeAddress = value; }
        public string OperatorID { get => _operatorId; set => _operatorId = value; }
        public string AccountID { get => _accountId; set => _accountId = value; }
        public string CmdId { get => _cmdId; set => _cmdId = value; }
        public string StrategyType { get => _strategyType; set => _strategyType = value; }
        public string ProdAccount { get => _prodAccount; set => _prodAccount = value; }
        public string CombiNo { get => _combiNo; set => _combiNo = value; }
        public string TraderId { get => _traderId; set => _traderId = value; }
        public char CmdStatus { get => _cmdStatus; set => _cmdStatus = value; }
        /// <summary>
        /// Each call overwrites twelve of the thirteen properties from the unpacker's current
        /// record, so the same object can be refilled.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt("ua_error_no", 0);
            this.ErrorInfo = unPacker.GetStr("ua_error_info", "");
            this.UserID = unPacker.GetStr("ua_user_id", "");
            this.TradeAddress = unPacker.GetStr("ua_trade_address", "");
            this.OperatorID = unPacker.GetStr("ua_operator_id", "");
            this.AccountID = unPacker.GetStr("ua_account_id", "");
            this.CmdId = unPacker.GetStr("ua_cmd_id", "");
            this.StrategyType = unPacker.GetStr("ua_strategy_type", "");
            // These two keys have no ua_ prefix, unlike the rest; a lookup only matches the exact
            // key string.
            this.ProdAccount = unPacker.GetStr("prod_account", "");
            this.CombiNo = unPacker.GetStr("combi_no", "");
            this.TraderId = unPacker.GetStr("ua_trader_id", "");
            // CmdStatus comes from ua_cmd_run_status, the same key Rsp338512 maps to CmdRunStatus,
            // with a space as the default.
            this.CmdStatus = unPacker.GetChar("ua_cmd_run_status", ' ');
        }
    }
}
