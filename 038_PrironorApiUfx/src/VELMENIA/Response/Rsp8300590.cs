/*
 * Holds the result of a futures compliance check and fills it from a T2 unpacker. Parser copies
 * nine named fields into the matching properties, passing an empty string or a space character as
 * the fallback for each. Parser never sets RequestID, ErrorNo or ErrorInfo, so any values they
 * hold are set outside it. The t2 handler argument is not used.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 期货合规检查的响应
    /// </summary>
    public class Rsp8300590 : IApiRsp
    {
        /// <summary>
        /// 请求ID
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
        /// 资金账户
        /// </summary>
        public string TraderAccount { get; set; }

        /// <summary>
        /// 交易所类别
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 合约号
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        /// 合约类别
        /// </summary>
        public string FutucodeType { get; set; }

        /// <summary>
        /// 风险指标代码
        /// </summary>
        public string FutuRiskId { get; set; }

        /// <summary>
        /// 风控提示选择
        /// </summary>
        public char FutuRiskFlag { get; set; }

        /// <summary>
        /// 风控提示类型
        /// </summary>
        public char FutuRiskType { get; set; }

        /// <summary>
        /// 风控提示内容
        /// </summary>
        public string FutuRiskContent { get; set; }

        /// <summary>
        /// 超过仓位限额
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 解包
        /// </summary>
        /// <param name="unPacker"></param>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The account comes from the fund_account field, whose name differs from the property
            // it fills.
            TraderAccount = unPacker.GetStr("fund_account", "");                    //                                                             资金账户
            ExchangeType = unPacker.GetStr("exchange_type", "");                    //                                                             交易所类别
            // The contract code is read from hs_code, and its type on the next line from
            // market_type, so the property names and field names differ.
            FutuCode = unPacker.GetStr("hs_code", "");                              //                                                             合约号
            FutucodeType = unPacker.GetStr("market_type", "");                      //                                                             合约类别
            // The risk indicator code is taken from the msg_code2 field.
            FutuRiskId = unPacker.GetStr("msg_code2", "");                          //                                                             风险指标代码
            // Both this flag and the type on the next line are single characters, and a space is
            // the fallback passed for each.
            FutuRiskFlag = unPacker.GetChar("futurisk_flag", ' ');                  //                                                             风控提示选择
            FutuRiskType = unPacker.GetChar("futurisk_type", ' ');                  //                                                             风控提示类型
            FutuRiskContent = unPacker.GetStr("futurisk_content", "");              //                                                             风控提示内容
            // Read from position_str and kept as text, with no conversion to a number.
            PositionStr = unPacker.GetStr("position_str", "");                      //                                                             超过仓位限额
        }
    }
}
