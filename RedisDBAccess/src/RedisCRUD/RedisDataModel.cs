namespace RedisDBAccess.RedisCRUD
{
    /// <summary>
    /// One option of the history quotes stored per minute in Redis
    /// (option_history_quotation_{underlying}_{date}:{minute}); every field is text.
    /// </summary>
    public class RedisDataModel
    {
        /// <summary>
        /// 行权价
        /// </summary>
        public string strike_price { get; set; }

        /// <summary>
        /// "C" 认购, else 认沽
        /// </summary>
        public string option_type { get; set; }

        /// <summary>
        /// 隐含波动率
        /// </summary>
        public string sigma { get; set; }

        /// <summary>
        /// 标的价格
        /// </summary>
        public string stock_price { get; set; }
    }
}
