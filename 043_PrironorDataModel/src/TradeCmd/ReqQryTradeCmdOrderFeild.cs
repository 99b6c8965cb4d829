
/*
 * Request fields for querying the orders under one-click commands, with the same fields as
 * ReqQryTradeCmdFeild, so one can be filled by copying the other field by field.
 */
namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// 查询一键下单指令合并
    /// </summary>
    public class ReqQryTradeCmdOrderFeild
    {
        public string UserID;
        public string  Operator;
        public string  BrokerId;
        public char  AccessPlatType;
        public string  FundAccount;
        public string  PassWord; 
        public string  StrategyID;
        public string  CmdID;
        public int  ReqNum;
        public string PositionStr;
        public int ErrorNo;
        public string ErrorInfo;
    }
}
