/*
 * Holds a reply to a batch cancel of named orders and fills it from a T2 unpacker. Parser reads
 * eight fields by key, using the same keys and defaults as the single-cancel reply in Rsp8105003
 * but without withdraw_amount and fund_risk_flag. RequestID, ErrorNo and ErrorInfo are not read
 * there and keep whatever value they had before the call.
 */
using System;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 批量指定撤单响应数据
    /// </summary>
    public class Rsp8105008 : IApiRsp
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
        /// 委托编号
        /// </summary>
        public int EntrustNo { get; set; }		
        /// <summary>
        /// 交易板块
        /// </summary>
        public String ExchangeType { get; set; }		
        /// <summary>
        /// 期货代码
        /// </summary>
        public String FutuCode { get; set; }		
        /// <summary>
        /// 委托状态
        /// </summary>
        public char EntrustStatus { get; set; }		
        /// <summary>
        /// 服务器合同号
        /// </summary>
        public String PtEntrustReference { get; set; }		
        /// <summary>
        /// 委托会话号
        /// </summary>
        public int PtSessionNo { get; set; }		
        /// <summary>
        /// 撤单成交编号
        /// </summary>
        public String WithdrawReference { get; set; }		
        /// <summary>
        /// 委托时间
        /// </summary>
        public int EntrustTime { get; set; }		

        #region IApiRsp 成员

        /// <summary>
        /// Integers default to 0 and text defaults to an empty string, so each property gets its
        /// value from the named key or from that default.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            EntrustNo = unPacker.GetInt("entrust_no", 0);
            ExchangeType = unPacker.GetStr("exchange_type", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            // EntrustStatus is the only char field here and is read with a space as its default.
            EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
            PtSessionNo = unPacker.GetInt("pt_session_no", 0);
            WithdrawReference = unPacker.GetStr("withdraw_reference", "");
            // EntrustTime stays the raw integer read from entrust_time.
            EntrustTime = unPacker.GetInt("entrust_time", 0);
        }

        #endregion
    }
}
