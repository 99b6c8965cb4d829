
/*
 * Returns the result of a command-modify request. It repeats every field of ReqActionTradeCmdFeild
 * except Password, and adds RequestID, ErrorNo and ErrorInfo, a TriggerID, and the command's run
 * and strategy status chars, so a reply can be built by copying the request and filling in those
 * extras.
 */
namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// 修改指令返回信息
    /// </summary>
    public class RspActionTradeCmdFeild
    {
        public int RequestID;
        public int ErrorNo;
        public string ErrorInfo;
        public string UserID;
        public string MTSystemID;
        public string MTBrokerID;
        public string OperatorID;
        public string AccountID;
        public string CmdID;
        public double OrderVolume;
        public double OrderPrice;
        public string StrategyID;
        /// <summary>
        /// 扩展字段长度
        /// </summary>
        public int ExtraParamLen;
        /// <summary>
        /// 扩展字段
        /// </summary>
        public byte[] ExtraParam;
        public string TriggerID;
        /// <summary>
        /// This length sits apart from TriggerExtraParam, and nothing here keeps the two equal, so
        /// set them together.
        /// </summary>
        public int TriggerExtraParamLen;
        public byte[] TriggerExtraParam;
        public char CmdRunStatus;
        public char StrategyStatus;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark;
        /// <summary>
        /// 用来区分同一个策略的不同实例
        /// </summary>
        public string Key;
        /// <summary>
        /// 策略详细配置信息
        /// </summary>
        public string StrategyInfo;
    }
}
