/*
 * Rsp338203 holds one response record of the futures arbitrage information query and fills itself
 * from a T2 unpacker. Parser copies each named field of the unpacker's current record into the
 * matching property, using getters typed by the property's type: int, string or double. Each value
 * is read independently of the others, so the order of the assignments does not matter.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 期货套利信息查询
    /// </summary>
    public class Rsp338203 : IApiRsp
    {
        /// <summary>
        /// 请求序列号
        /// </summary>
        /// <remarks>长度=9</remarks>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误号
        /// </summary>
        /// <remarks>长度=18，服务后台非空即有错误</remarks>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        /// <remarks>长度=80，可复制的ASCII码</remarks>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 套利品种代码
        /// </summary>
        /// <remarks>长度=10</remarks>
        public string ArbitCode { get; set; }

        /// <summary>
        /// 交易所分类
        /// </summary>
        /// <remarks>长度=3</remarks>
        public string FutuExchType { get; set; }

        /// <summary>
        /// 套利代码
        /// </summary>
        /// <remarks>长度=30</remarks>
        public string Arbicode { get; set; }

        /// <summary>
        /// 构成数
        /// </summary>
        /// <remarks>长度=80</remarks>
        public string LegNum { get; set; }

        /// <summary>
        /// 期货申报价格变动单位
        /// </summary>
        /// <remarks>长度=13</remarks>
        public double FutuPriceStep { get; set; }

        /// <summary>
        /// 涨停价格
        /// </summary>
        /// <remarks>长度=13</remarks>
        public double HighLimitPrice { get; set; }

        /// <summary>
        /// 跌停价格
        /// </summary>
        /// <remarks>长度=13</remarks>
        public double LowLimitPrice { get; set; }

        /// <summary>
        /// 最大限价申报数量
        /// </summary>
        /// <remarks>长度=15</remarks>
        public int MaxLimitAmount { get; set; }

        /// <summary>
        /// 最小限价申报数量
        /// </summary>
        /// <remarks>长度=15</remarks>
        public int MinLimitAmount { get; set; }

        /// <summary>
        /// 上限价
        /// </summary>
        /// <remarks>长度=13</remarks>
        public double UplimitedPrice { get; set; }

        /// <summary>
        /// 下限价
        /// </summary>
        /// <remarks>长度=13</remarks>
        public double DownlimitedPrice { get; set; }

        #region IApiRsp 成员

        /// <summary>
        /// Each getter is called with the field name and a fallback value: 0 for numbers and an
        /// empty string for text.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("cErrorNo", 0);
            ErrorInfo = unPacker.GetStr("sTextInfo", "");
            ArbitCode = unPacker.GetStr("sArbitrageCode", "");
            FutuExchType = unPacker.GetStr("sExchType", "");
            // Arbicode is a different field from ArbitCode. ArbitCode is read from
            // "sArbitrageCode" and Arbicode from "sArbicode", with lengths 10 and 30, so keep the
            // two lines apart when editing.
            Arbicode = unPacker.GetStr("sArbicode", "");
            // LegNum is read with GetStr and stored as text, unconverted, even though it holds a
            // count.
            LegNum = unPacker.GetStr("sLegNum", "");
            // The price step property takes its value from the field named "dbFutuPriceChange",
            // not from a field named after the property.
            FutuPriceStep = unPacker.GetDouble("dbFutuPriceChange", 0);
            HighLimitPrice = unPacker.GetDouble("dbHighLimitPrice", 0);
            LowLimitPrice = unPacker.GetDouble("dbLowLimitPrice", 0);
            // The maximum and minimum limit amounts are read as int, so their fallback is 0.
            MaxLimitAmount = unPacker.GetInt("lMaxLimitAmount", 0);
            MinLimitAmount = unPacker.GetInt("lMinLimitAmount", 0);
            UplimitedPrice = unPacker.GetDouble("dbUplimitedPrice", 0);
            DownlimitedPrice = unPacker.GetDouble("dbDownlimitedPrice", 0);
        }

        #endregion
    }
}
