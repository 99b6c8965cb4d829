
namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// 修改一键下单指令所需字段
    /// </summary>
    public class ReqActionTradeCmdFeild
    {
        public string UserID;
        public string MTSystemID;
        public string MTBrokerID;
        public string OperatorID;
        public string Password;
        public string AccountID;
        public string StrategyID;
        public string CmdID;
        /// <summary>
        /// Volume and price are doubles here, matching TradeCmdParam.
        /// </summary>
        public double OrderVolume;
        public double OrderPrice;
        /// <summary>
        /// 扩展字段长度
        /// </summary>
        public int ExtraParamLen;
        /// <summary>
        /// 扩展字段
        /// </summary>
        public byte[] ExtraParam;
        /// <summary>
        /// 触发扩展字段长度
        /// </summary>
        public int TriggerExtraParamLen;
        /// <summary>
        /// 扩展字段
        /// </summary>
        public byte[] TriggerExtraParam;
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
