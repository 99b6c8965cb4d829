/*
 * Holds one reply record linking an operator to an account group and its trading account, plus a
 * position string. Parser copies five string fields from the T2 unpacker, each falling back to an
 * empty string. RequestID, ErrorNo and ErrorInfo are not assigned by it.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// Reply type for request 8020021, filled by Parser.
    /// </summary>
    public class Rsp8020021 : IApiRsp
    {
        /// <summary>
        /// 请求编号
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
        /// 操作员代码
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 账户组代码
        /// </summary>
        public string AccountGroupCode { get; set; }
        /// <summary>
        /// 账户组名称
        /// </summary>
        public string AccountGroupName { get; set; }
        /// <summary>
        /// 资金账号
        /// </summary>
        public string TraderAccount { get; set; }
        /// <summary>
        /// 头寸字符串
        /// </summary>
        public string PositionStr { get; set; }
        
        /// <summary>
        /// Each getter is given an empty-string fallback, so after Parser runs every string
        /// property set here holds a value from the reply or "".
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            OperatorNo = unPacker.GetStr("OperatorNo", "");
            AccountGroupCode = unPacker.GetStr("AccountGroupCode", "");
            AccountGroupName = unPacker.GetStr("AccountGroupName", "");
            TraderAccount = unPacker.GetStr("TraderAccount", "");
            PositionStr = unPacker.GetStr("PositionStr", "");
        }
    }
}
