namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 初始化指定市场代码请求消息
    /// </summary>
    public class InitMarketCodeRequestMessage
    {
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMessage { set; get; }

        /// <summary>
        /// 错误编号
        /// </summary>
        public int ErrorNo { set; get; }

        /// <summary>
        /// 市场代码
        /// </summary>
		public string MarketCode { set; get; }
    }

}
