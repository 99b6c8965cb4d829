using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 查询最大可委托数量
    /// </summary>
    public class Rsp8105000 : IApiRsp
    {
        /// <summary>
        /// int 请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// int 错误号
        /// </summary>    
        public int ErrorNo { get; set; }
        /// <summary>
        /// string 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// int 证券可用数量
        /// </summary>
        public int EnableAmount { get; set; }
        /// <summary>
        /// int 最大可委托数量
        /// </summary>
        public int MaxEntrustAmount { get; set; }

        /// <summary>
        /// Reads the two quantities from the current row; error fields are left to the caller and
        /// t2 is ignored. The available amount is read under the key "enableamount", without an
        /// underscore.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            EnableAmount = unPacker.GetInt("enableamount", 0);
            MaxEntrustAmount = unPacker.GetInt("max_entrust_amount", 0);
        }
    }
}
