/*
 * Holds one row of a financial futures combined position detail query reply and fills it from a T2
 * unpacker. Parser looks up each value by its field name and passes a fallback of the property's
 * type with each lookup, so the properties are plain copies of the unpacked fields.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 金融期货组合持仓明细查询
    /// </summary>
    public class Rsp6411507 : IApiRsp
    {
        /// <summary>
        /// 请求序号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }
        /// <summary>
        /// 期货交易所代码
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 投保标志
        /// </summary>
        public char HedgeType { get; set; }
        /// <summary>
        /// 开仓保证金比例
        /// </summary>
        public double OpenRatio { get; set; }
        /// <summary>
        /// 开仓保证金
        /// </summary>
        public double OpenMargin { get; set; }
        /// <summary>
        /// Filled from the position_str field; it is an empty string when that lookup returns its
        /// fallback.
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 期货产品类型
        /// </summary>
        public char FutuProductType { get; set; }
        /// <summary>
        /// 期货代码类型
        /// </summary>
        public string FutucodeType { get; set; }
        /// <summary>
        /// Copies named fields from the unpacker's current record into the matching properties; no
        /// read depends on another, so their order carries no meaning.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Integer fallbacks are 0 and string fallbacks are empty, so a field that returns its
            // fallback gives 0 or "" rather than null.
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            TradeUnit = unPacker.GetStr("trade_unit", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            // Single-character flags fall back to a space, so a direction or hedge flag that
            // returns its fallback reads as ' '.
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            HedgeType = unPacker.GetChar("hedge_type", ' ');
            // A 0 here cannot tell a fallback result from a true zero ratio or margin.
            OpenRatio = unPacker.GetDouble("open_ratio", 0);
            OpenMargin = unPacker.GetDouble("open_margin", 0);
            PositionStr = unPacker.GetStr("position_str", "");
        }
    }
}
