/*
 * Holds the reply to a sale request and fills it from a T2 unpacker. Parser reads each reply field
 * by its key: integer fields through GetInt and text fields through GetStr. A property's type
 * therefore has to match the getter used for its key. The instance gets its reply values only from
 * one Parser call, while RequestID is left for other code to set.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;


namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 销售申请
    /// </summary>
    public class Rsp6111004 : IApiRsp
    {
        

        /// <summary>
        /// Parser never assigns this, so it holds only what other code puts in it.
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误代码，0代表成功<br/>
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 交易单元<br/>
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 委托参考号<br/>
        /// </summary>
        public string EntrustReference { get; set; }

        /// <summary>
        /// 会话编号<br/>
        /// </summary>
        public int SessionNo { get; set; }

        /// <summary>
        /// 证券代码<br/>
        /// </summary>
        public string StockCode { get; set; }

        /// <summary>
        /// 委托时间<br/>
        /// </summary>
        public int EntrustTime { get; set; }

        /// <summary>
        /// 委派号<br/>
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 批次号<br/>
        /// </summary>
        public int BatchNo { get; set; }

        /// <summary>
        /// 委托方向<br/>
        /// </summary>
        public string EntrustCode { get; set; }
        /// <summary>
        /// 交易所类型<br/>
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 应答数据
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The error fields are read first, but every other field is still read whatever
            // ErrorNo is, so on a failed reply those properties hold whatever the unpacker returns
            // for their keys.
            this.ErrorNo = unPacker.GetInt("error_no");
            this.ErrorInfo = unPacker.GetStr("error_info");
            this.EntrustNo = unPacker.GetInt("entrust_no");
            this.BatchNo = unPacker.GetInt("batch_no");
            this.EntrustCode = unPacker.GetStr("entrust_code");
            this.TradeUnit = unPacker.GetStr("trade_unit");
            this.EntrustReference = unPacker.GetStr("entrust_reference");
            this.SessionNo = unPacker.GetInt("session_no");
            this.StockCode = unPacker.GetStr("stock_code");
            this.ExchangeType = unPacker.GetStr("exchange_type");
            // Stored as a plain int with no conversion, so callers have to interpret its encoding
            // themselves.
            this.EntrustTime = unPacker.GetInt("entrust_time");
            


        }
    }
}
