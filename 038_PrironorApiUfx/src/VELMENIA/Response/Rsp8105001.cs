using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 组合资金调拨-反查可取金额
    /// </summary>
    public class Rsp8105001 : IApiRsp
    {
        #region 响应数据定义

        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 可取金额
        /// </summary>
        public int EnableAmount { get; set; }

        /// <summary>
        /// 最大委托金额
        /// </summary>
        public int MaxEntrustAmount { get; set; }

        #endregion

        #region 实现IApiRsp接口

        /// <summary>
        /// 解析包
        /// </summary>
        /// <param name="unPacker">解包器</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Both amounts are read as int, so any fractional part the message carries is not
            // kept. A missing field gives 0, which looks the same as nothing being available.
            this.EnableAmount = unPacker.GetInt("ENABLE_AMOUNT", 0);
            this.MaxEntrustAmount = unPacker.GetInt("MAX_ENTRUST_AMOUNT", 0);
        }

        #endregion
    }
}
