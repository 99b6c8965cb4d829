/*
 * Holds the reply giving the maximum amount that can be entrusted and fills four fields from a T2
 * unpacker in Parser. RequestID, ErrorNo and ErrorInfo are not read there.
 */
using System;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 最大可委托数量 响应数据
    /// </summary>
    public class Rsp8105005 : IApiRsp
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
        /// 错误描述
        /// </summary>
        public String ErrorInfo { get; set; }		

        /// <summary>
        /// 套利合约代码
        /// </summary>
        public String ArbitCode { get; set; }		
        /// <summary>
        /// 当前数量
        /// </summary>
        public int CurrentAmount { get; set; }		
        /// <summary>
        /// 可用数量
        /// </summary>
        public int EnableAmount { get; set; }		
        /// <summary>
        /// 最大可委托数量
        /// </summary>
        public int MaxEntrustAmount { get; set; }		

        #region IApiRsp 成员

        /// <summary>
        /// Reads arbit_code as text with an empty-string default, and reads the three amounts as
        /// integers with 0 as their default.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ArbitCode = unPacker.GetStr("arbit_code", "");
            CurrentAmount = unPacker.GetInt("current_amount", 0);
            EnableAmount = unPacker.GetInt("enable_amount", 0);
            // MaxEntrustAmount is taken straight from the reply and is not computed from
            // CurrentAmount or EnableAmount.
            MaxEntrustAmount = unPacker.GetInt("max_entrust_amount", 0);
        }

        #endregion
    }
}
