/*
 * Holds the reply to the 369804 request, and Parser fills every property except RequestID from an
 * IT2UnPacker. Parser reads each field by its wire name in a fixed order: error text and number
 * first, then module code, market, security code and name, quantity and type.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    // <summary>
    // 功能名 : 资金化余额查询
    // </summary>
    public class Rsp369804 : IApiRsp
    {
        /// <summary>
        /// Request number. Parser leaves it untouched, so it keeps whatever value the caller
        /// assigned.
        /// </summary>
        private int requestID;
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get { return requestID; } set { requestID = value; } }   
        private int errorNo;
        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get { return errorNo; } set { errorNo = value; } }   
        private string errorInfo;
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get { return errorInfo; } set { errorInfo = value; } } 
        private string modelCode;
        /// <summary>
        /// 模块代码
        /// </summary>
        public string ModelCode { get { return modelCode; } set { modelCode = value; } }    
        private string exchangeType;
        /// <summary>
        /// 挂牌市场
        /// </summary>
        public string ExchangeType { get { return exchangeType; } set { exchangeType = value; } }    
        private string stockCode;
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { get { return stockCode; } set { stockCode = value; } }    
        private string stockName;
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName { get { return stockName; } set { stockName = value; } }    
        /// <summary>
        /// Quantity is typed double here, unlike the int Amount of the 369803 reply.
        /// </summary>
        private double amount;
        /// <summary>
        /// 可用数量
        /// </summary>
        public double Amount { get { return amount; } set { amount = value; } }    
        private char powerType;
        /// <summary>
        /// 动力类型
        /// </summary>
        public char PowerType { get { return powerType; } set { powerType = value; } } 

    /// <summary>
    /// native消息解析
    /// </summary>
    /// <param name="unPacker">UFX ISV解包器</param>
    /// <param name="t2">附加数据，如字典等</param>
    public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
    {
        // Each read passes a fallback argument with the field name: an empty string for text
        // fields, 0 for numbers and a space for the char field.
        ErrorInfo = unPacker.GetStr("error_info", "");
        ErrorNo = unPacker.GetInt("error_no", 0);
        ModelCode = unPacker.GetStr("model_code", "");
        ExchangeType = unPacker.GetStr("exchange_type", "");
        StockCode = unPacker.GetStr("stock_code", "");
        StockName = unPacker.GetStr("stock_name", "");
        // amount is read through GetInt with 0 as its fallback, and the result is converted to
        // double when it is assigned to Amount.
        Amount = unPacker.GetInt("amount", 0);
        // power_type is read as one char rather than a string, with a space as its fallback
        // argument.
        PowerType = unPacker.GetChar("power_type", ' ');
    }

    }
}
