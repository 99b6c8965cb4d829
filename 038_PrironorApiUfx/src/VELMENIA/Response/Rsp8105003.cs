/*
 * Holds the reply to a cancel of one named order and fills itself from a T2 unpacker. Parser
 * copies ten result fields, each read by its snake_case key, into the matching properties.
 * RequestID, ErrorNo and ErrorInfo are not read there and keep whatever value they had before the
 * call.
 */
using System;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 指定撤单 响应数据
    /// </summary>
    public class Rsp8105003 : IApiRsp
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
        /// 撤单数量
        /// </summary>
        public int WithdrawAmount { get; set; }		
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
        /// <summary>
        /// 风险提示
        /// </summary>
        public char FundRiskFlag { get; set; }		

        #region IApiRsp 成员

        /// <summary>
        /// Each read passes its own default value: 0 for integers, an empty string for text and a
        /// space for the single-character codes.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            EntrustNo = unPacker.GetInt("entrust_no", 0);
            ExchangeType = unPacker.GetStr("exchange_type", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);
            // EntrustStatus is read as one character, so only a single-character code fits in it,
            // and a space is passed as its default.
            EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
            PtSessionNo = unPacker.GetInt("pt_session_no", 0);
            WithdrawReference = unPacker.GetStr("withdraw_reference", "");
            // EntrustTime keeps the raw integer from entrust_time, with no conversion to a date or
            // time type.
            EntrustTime = unPacker.GetInt("entrust_time", 0);
            // FundRiskFlag follows the same single-character rule as EntrustStatus, with a space
            // as its default.
            FundRiskFlag = unPacker.GetChar("fund_risk_flag", ' ');
        }

        #endregion
    }
}
