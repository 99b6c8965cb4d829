/*
 * Holds the reply to a sale cancellation and fills it from a T2 unpacker. Parser reads each field
 * by key, integers with GetInt and text with GetStr. Besides the cancel entry's own number, it
 * carries the original entrust number, so a caller can link the reply to the entry it targets.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;


namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 销售撤销返回
    /// </summary>
    public class Rsp6111005 : IApiRsp
    {
        /// <summary>
        /// Parser leaves this unset, so it holds only what other code assigns.
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }
        
        /// <summary>
        /// 会话编号
        /// </summary>
        public int SessionNo { get; set; }
        /// <summary>
        /// 错误代码，0代表成功<br/>
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }


        /// <summary>
        /// 当前委托编号<br/>
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 原委托编号<br/>
        /// </summary>
        public int OldEntrustNo { get; set; }
        /// <summary>
        /// 委托参考号
        /// </summary>
        public string EntrustReference { get; set; }
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }

        
        /// <summary>
        /// 应答数据
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt("error_no");
            this.ErrorInfo = unPacker.GetStr("error_info");
            this.EntrustNo = unPacker.GetInt("entrust_no");
            // The two numbers are kept apart: EntrustNo belongs to the cancel entry itself and
            // OldEntrustNo to the original one, so swapping them would point at the wrong entry.
            this.OldEntrustNo = unPacker.GetInt("old_entrust_no");
            this.EntrustReference = unPacker.GetStr("entrust_reference");
            this.SessionNo = unPacker.GetInt("session_no");
            this.ExchangeType = unPacker.GetStr("exchange_type");
            this.TradeUnit = unPacker.GetStr("trade_unit");
            


        }
    }
}
