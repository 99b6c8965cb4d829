using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 当前交易员交易权限查询应答
    /// </summary>
    public class Rsp8106007 : IApiRsp
    {
        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 交易员代码
        /// </summary>
        public string TraderId { get; set; }

        /// <summary>
        /// 交易授权 按位对应 
        /// 0-证券自营...15-个人民币外汇买卖
        /// </summary>
        /// <remarks>
        /// 股票自营，保留
        /// 基金自营，保留
        /// 权证自营，保留
        /// 交易所债券一级交易，保留
        /// 交易所债券二级交易，保留
        /// 交易所债券回购交易，保留
        /// 权证经纪，保留
        /// 申报配售授权，保留
        /// 资金拆借自营，保留
        /// 中介余额理财，保留
        /// 授权存款/理财，保留
        /// 授权贷款，保留
        /// 授权自营掉期，保留
        /// 授权自营质押式回购，保留
        /// 授权做市交易，保留
        /// 日内人民币汇率买卖，保留
        /// </remarks>
        public double TradeLimit { get; set; }

        /// <summary>
        /// 功能授权 按位对应 
        /// 0-证券自营...15-员工管理
        /// </summary>
        public double EnableLimit { get; set; }

        /// <summary>
        /// 解包方法
        /// </summary>
        /// <param name="unPacker">数据包</param>
        /// <param name="t2">连接类实例</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Only the trader and rights fields are read here; RequestID, ErrorNo and ErrorInfo
            // are not set by this method. A missing trader_id yields an empty string rather than
            // null.
            this.TraderId = unPacker.GetStr("trader_id", "");
            // The rights come back as a double although the summaries describe them as bit masks,
            // so bits 0 to 15 must be tested after converting to an integer type. A missing field
            // reads as 0, which means no bit is set.
            this.TradeLimit = unPacker.GetDouble("trade_limit", 0d);
            // The wire field is named enabled_limit while the property is EnableLimit, so renaming
            // either side must keep this key unchanged.
            this.EnableLimit = unPacker.GetDouble("enabled_limit", 0d);
        }
    }
}
