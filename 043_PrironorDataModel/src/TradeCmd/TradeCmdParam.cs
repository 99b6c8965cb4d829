
/*
 * Holds the inputs for placing a one-click order command: login identity, account and trader,
 * instrument, side, open/close and hedge flags, amount, price and strategy data. TradeCmd inherits
 * all of it and adds the command ID, status and fill fields. Three byte payloads each come with
 * their own length field, kept apart from the array and not set from it, so writers must fill both
 * together; a new instance has 0 and null.
 */
namespace Prironor.DataModel.TradeCmd
{
    public class TradeCmdParam
    {
        public string UserID;
        public string MTSystemID;
        public string MTBrokerID;
        public string OperatorID;
        public string Password;
        public string AccountID;
        public string ProdAccount;
        public string CombiNo;
        public string TraderId;
        public string ExchangeType;
        public string EntrustCode;
        public string ProductID;
        public char EntrustBs;
        public char EntrustKp;
        public char HedgeType;
        /// <summary>
        /// A double here, but TradeCmd's TradeAmount and CancelAmount are int, so filled and
        /// cancelled counts lose any fraction.
        /// </summary>
        public double EntrustAmount;
        public double EntrustPrice;
        public string Remark;
        /// <summary>
        /// 区分不同策略唯一键
        /// </summary>
        public string StrategyKey;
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
        /// 触发扩展字段长度
        /// </summary>
        public int TriggerExtraParamLen;
        /// <summary>
        /// 扩展字段
        /// </summary>
        public byte[] TriggerExtraParam;
        /// <summary>
        /// 用来区分同一个策略的不同实例
        /// </summary>
        public string Key;
        /// <summary>
        /// 策略详细配置信息
        /// </summary>
        public string StrategyInfo;
        /// <summary>
        /// 扩展字段2长度
        /// </summary>
        public int MessageExtraParamLen;
        /// <summary>
        /// 扩展字段2
        /// </summary>
        public byte[] MessageExtraParam;
    }
}
