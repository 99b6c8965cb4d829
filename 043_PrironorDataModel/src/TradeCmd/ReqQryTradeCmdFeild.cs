
/*
 * Request fields for querying one-click order commands, narrowed by strategy and command ID; the
 * fields match ReqQryTradeCmdOrderFeild one for one.
 */
namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// 查询一键下单指令请求字段
    /// </summary>
    public class ReqQryTradeCmdFeild
    {
        public string UserID;
        public string Operator;
        public string BrokerId;
        public char AccessPlatType;
        public string FundAccount;
        public string PassWord; 
        public string StrategyID;
        public string CmdID;
        public int ReqNum;
        public string PositionStr;
        /// <summary>
        /// On a new instance ErrorNo is 0 and ErrorInfo is null.
        /// </summary>
        public int ErrorNo;
        public string ErrorInfo;
    }
}
