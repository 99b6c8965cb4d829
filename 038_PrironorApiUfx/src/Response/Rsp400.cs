using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 400 证券行情查询应答（五档）
    /// </summary>
    public class Rsp400 : IApiRsp
    {
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { get; set; }
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName { get; set; }
        /// <summary>
        /// 最新价
        /// </summary>
        public double LastPrice { get; set; }
        /// <summary>
        /// 开盘价
        /// </summary>
        public double OpenPrice { get; set; }
        /// <summary>
        /// 昨收价
        /// </summary>
        public double ClosePrice { get; set; }
        /// <summary>
        /// 最高价
        /// </summary>
        public double HighPrice { get; set; }
        /// <summary>
        /// 最低价
        /// </summary>
        public double LowPrice { get; set; }
        /// <summary>
        /// 成交金额
        /// </summary>
        public double BusinessBalance { get; set; }
        /// <summary>
        /// 成交数量
        /// </summary>
        public double BusinessAmount { get; set; }
        /// <summary>
        /// 买1价
        /// </summary>
        public double BuyPrice1 { get; set; }
        /// <summary>
        /// 买1量
        /// </summary>
        public double BuyAmount1 { get; set; }
        /// <summary>
        /// 买2价
        /// </summary>
        public double BuyPrice2 { get; set; }
        /// <summary>
        /// 买2量
        /// </summary>
        public double BuyAmount2 { get; set; }
        /// <summary>
        /// 买3价
        /// </summary>
        public double BuyPrice3 { get; set; }
        /// <summary>
        /// 买3量
        /// </summary>
        public double BuyAmount3 { get; set; }
        /// <summary>
        /// 买4价
        /// </summary>
        public double BuyPrice4 { get; set; }
        /// <summary>
        /// 买4量
        /// </summary>
        public double BuyAmount4 { get; set; }
        /// <summary>
        /// 买5价
        /// </summary>
        public double BuyPrice5 { get; set; }
        /// <summary>
        /// 买5量
        /// </summary>
        public double BuyAmount5 { get; set; }
        /// <summary>
        /// 卖1价
        /// </summary>
        public double SalePrice1 { get; set; }
        /// <summary>
        /// 卖1量
        /// </summary>
        public double SaleAmount1 { get; set; }
        /// <summary>
        /// 卖2价
        /// </summary>
        public double SalePrice2 { get; set; }
        /// <summary>
        /// 卖2量
        /// </summary>
        public double SaleAmount2 { get; set; }
        /// <summary>
        /// 卖3价
        /// </summary>
        public double SalePrice3 { get; set; }
        /// <summary>
        /// 卖3量
        /// </summary>
        public double SaleAmount3 { get; set; }
        /// <summary>
        /// 卖4价
        /// </summary>
        public double SalePrice4 { get; set; }
        /// <summary>
        /// 卖4量
        /// </summary>
        public double SaleAmount4 { get; set; }
        /// <summary>
        /// 卖5价
        /// </summary>
        public double SalePrice5 { get; set; }
        /// <summary>
        /// 卖5量
        /// </summary>
        public double SaleAmount5 { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            StockCode = unPacker.GetStr("stock_code", "");
            StockName = unPacker.GetStr("stock_name", "");
            LastPrice = unPacker.GetDouble("last_price", 0);
            OpenPrice = unPacker.GetDouble("open_price", 0);
            ClosePrice = unPacker.GetDouble("close_price", 0);
            HighPrice = unPacker.GetDouble("high_price", 0);
            LowPrice = unPacker.GetDouble("low_price", 0);
            BusinessBalance = unPacker.GetDouble("business_balance", 0);
            BusinessAmount = unPacker.GetDouble("business_amount", 0);
            BuyPrice1 = unPacker.GetDouble("buy_price1", 0);
            BuyAmount1 = unPacker.GetDouble("buy_amount1", 0);
            BuyPrice2 = unPacker.GetDouble("buy_price2", 0);
            BuyAmount2 = unPacker.GetDouble("buy_amount2", 0);
            BuyPrice3 = unPacker.GetDouble("buy_price3", 0);
            BuyAmount3 = unPacker.GetDouble("buy_amount3", 0);
            BuyPrice4 = unPacker.GetDouble("buy_price4", 0);
            BuyAmount4 = unPacker.GetDouble("buy_amount4", 0);
            BuyPrice5 = unPacker.GetDouble("buy_price5", 0);
            BuyAmount5 = unPacker.GetDouble("buy_amount5", 0);
            SalePrice1 = unPacker.GetDouble("sale_price1", 0);
            SaleAmount1 = unPacker.GetDouble("sale_amount1", 0);
            SalePrice2 = unPacker.GetDouble("sale_price2", 0);
            SaleAmount2 = unPacker.GetDouble("sale_amount2", 0);
            SalePrice3 = unPacker.GetDouble("sale_price3", 0);
            SaleAmount3 = unPacker.GetDouble("sale_amount3", 0);
            SalePrice4 = unPacker.GetDouble("sale_price4", 0);
            SaleAmount4 = unPacker.GetDouble("sale_amount4", 0);
            SalePrice5 = unPacker.GetDouble("sale_price5", 0);
            SaleAmount5 = unPacker.GetDouble("sale_amount5", 0);
        }
    }
}
