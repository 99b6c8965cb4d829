using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 组合阈值查询
    /// </summary>
    public class Rsp8302400 : IApiRsp
    {
        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 监控阈值
        /// </summary>
        public string DimId { get; set; }

        /// <summary>
        /// 阈值
        /// </summary>
        public double ThresholdValue { get; set; }

        /// <summary>
        /// 预警水平
        /// </summary>
        public double RiskWarnValue { get; set; }

        /// <summary>
        /// 解包
        /// </summary>
        /// <param name="unPacker"></param>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // This parser reads error_no and error_info from the reply body, so these overwrite
            // any values set before Parser ran. A missing error_no reads as 0.
            ErrorNo = unPacker.GetInt("error_no", 0);                   //                                                             错误代码
            ErrorInfo = unPacker.GetStr("error_info", "");              //                                                             错误信息
            DimId = unPacker.GetStr("dim_id", "");                      //                                                             监控阈值
            // Both levels default to 0.00, so a missing column reads as a zero threshold or
            // warning level. A real zero cannot be told apart from an absent value.
            ThresholdValue = unPacker.GetDouble("threshold_value", 0.00);//                                                             阈值
            RiskWarnValue = unPacker.GetDouble("risk_warn_value", 0.00);//                                                             预警水平
        }
    }
}
