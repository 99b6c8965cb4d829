using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 查询期货合约
    /// </summary>
    public class FuturesContractResponse : IApiRsp
    {
        /// <summary>
        /// t2返回的请求序号,
        /// 设置为MtApiSetHostRequestID()的要求序号.
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        ///错误信息 
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 市场
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 商品最小报价单位
        /// </summary>
        public char FutuReportUnit { get; set; }
        /// <summary>
        /// 商品价格基准单位
        /// </summary>
        public char PriceUnit { get; set; }
        /// <summary>
        /// 商品状态
        /// </summary>
        public char StopFlag { get; set; }
        /// <summary>
        /// 每手每数
        /// </summary>
        public int AmountPerHand { get; set; }
        /// <summary>
        /// 商品买开保证金(每手)
        /// </summary>
        public double OpenUnit { get; set; }
        /// <summary>
        /// This property is filled from the "dropunit" field, as OpenUnit is from "openunit".
        /// </summary>
        public double DropUnit { get; set; }
        /// <summary>
        /// 商品市价指令每笔最大下单量
        /// </summary>
        public int MaxMarketAmount { get; set; }
        /// <summary>
        /// 商品限价指令每笔最大下单量
        /// </summary>
        public int MaxLimitedAmount { get; set; }
        /// <summary>
        /// 商品市价指令每笔最小下单量
        /// </summary>
        public int MinMarketAmount { get; set; }
        /// <summary>
        /// 商品限价指令每笔最小下单量
        /// </summary>
        public int MinLimitedAmount { get; set; }
        /// <summary>
        /// 商品的价格波动单位
        /// </summary>
        public double FutuPriceStep { get; set; }
        /// <summary>
        /// 商品代码类型
        /// </summary>
        public string FutucodeType { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string FutuName { get; set; }
        /// <summary>
        /// 期货到期日
        /// </summary>
        public int ExpireDate { get; set; }
        /// <summary>
        /// 期货的交割起始日
        /// </summary>
        public int StartDeliverDate { get; set; }
        /// <summary>
        /// 期货的交割截止日
        /// </summary>
        public int EndDeliverDate { get; set; }
        /// <summary>
        /// 建议持仓手数
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 期货上市日
        /// </summary>
        public int MarketDate { get; set; }

        /// <summary>
        /// 将t2返回的结果集转成响应对象
        /// </summary>
        /// <param name="unPacker"></param>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Each field is read by name, and a missing field takes the given default: an empty
            // string, a space for chars, or 0 for numbers.
            FutuCode = unPacker.GetStr("futucode", "");
            ExchangeType = unPacker.GetStr("exchangetype", "");
            MoneyType = unPacker.GetStr("moneytype", "");
            // Unit and status values are single characters; a space means the field was absent.
            FutuReportUnit = unPacker.GetChar("futureportunit", ' ');
            PriceUnit = unPacker.GetChar("priceunit", ' ');
            StopFlag = unPacker.GetChar("stopflag", ' ');
            // Size limits default to 0 when absent, so a zero does not tell a real limit apart
            // from a missing field.
            AmountPerHand = unPacker.GetInt("amountperhand", 0);
            OpenUnit = unPacker.GetDouble("openunit", 0);
            DropUnit = unPacker.GetDouble("dropunit", 0);
            MaxMarketAmount = unPacker.GetInt("maxmarketamount", 0);
            MaxLimitedAmount = unPacker.GetInt("maxlimitedamount", 0);
            MinMarketAmount = unPacker.GetInt("minmarketamount", 0);
            MinLimitedAmount = unPacker.GetInt("minlimitedamount", 0);
            FutuPriceStep = unPacker.GetDouble("futupricestep", 0);
            FutucodeType = unPacker.GetStr("futucodetype", "");
            FutuName = unPacker.GetStr("futuname", "");
            // Dates are kept as integers as sent, with 0 when the field is not present.
            ExpireDate = unPacker.GetInt("expiredate", 0);
            StartDeliverDate = unPacker.GetInt("startdeliverdate", 0);
            EndDeliverDate = unPacker.GetInt("enddeliverdate", 0);
            PositionStr = unPacker.GetStr("positionstr", "");
            MarketDate = unPacker.GetInt("marketdate", 0);
        }
    }
}
