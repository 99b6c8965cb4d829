namespace Prironor.DataModel.UserCondition
{
    /// <summary>
    /// Settings for one iceberg order: the total EntrustAmount, plus MaxAmount and MinAmount, the
    /// large and small slice sizes in lots. The class only holds these values and checks none of
    /// them, including how the two slice sizes relate to each other or to the total.
    /// </summary>
    public class UserIcebergEntrust
    {
        /// <summary>
        /// 是否使用CommandServer
        /// </summary>
        public bool IsCmdServer { get; set; }

        /// <summary>
        /// 交易编码
        /// </summary>
        public string EntrustCode { get; set; }

        /// <summary>
        /// 市场代码
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 交易密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 买卖标记: 'B'买;'S'卖
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 投保标记:'1'投机;'2'套保
        /// </summary>
        public char HedgeFlag { get; set; }

        /// <summary>
        /// 开平标记:'0'开仓;'1'平仓;'3'平今
        /// </summary>
        public char EntrustKp { get; set; }

        /// <summary>
        /// 委托数量
        /// </summary>
        public double EntrustAmount { get; set; }

        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice { get; set; }

        /// <summary>
        /// 策略编号为150字节的字符串, 用于区分不同的策略
        /// </summary>
        public string StrategyNo { get; set; }

        /// <summary>
        /// 户代码
        /// </summary>
        public string ProductNo { get; set; }

        /// <summary>
        /// 交易员代码
        /// </summary>
        public string TraderId { get; set; }

        /// <summary>
        /// 冰山单大数量(张)
        /// </summary>
        public double MaxAmount { get; set; }

        /// <summary>
        /// 冰山单小数量(张)
        /// </summary>
        public double MinAmount { get; set; }

        /// <summary>
        /// 平仓互换标识:0-非上期所平仓互换单;1-%上期所平仓单;2-%上期所互换单
        /// </summary>
        public char SwapOrderFlag { get; set; }        
    }
}
