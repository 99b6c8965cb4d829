namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 可行权合约数量查询
    /// </summary>
    public class ReqQueryExerciseVolumeField
    {
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }
        /// <summary>
        /// 即将调期替换的合约
        /// </summary>
        public string InstrumentID { get; set; }
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
	}
}
