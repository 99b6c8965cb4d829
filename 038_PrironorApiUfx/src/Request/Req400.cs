/*
 * Builds the request for function 400 by declaring only the stock code and exchange type fields
 * and then appending their values in that order.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 查询持仓(已取消)
    /// </summary>
    public class Req400 : IApiReq
    {
        /// <summary>
        /// 系统id
        /// </summary>
        public int RequestID { get; set; }

        public string OpStation { get; set; }

        public string StockCode { get; set; }

        public string ExchangeType { get; set; }

        /// <summary>
        /// 获取功能号
        /// </summary>
        public int FunctionID
        {
            get { return 400;}
        }

        /// <summary>
        /// 设置请求参数
        /// </summary>
        /// <param name="packer">打解包实现接口</param>
        /// <param name="t2">调用动态库接口</param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Only these two fields are packed; OpStation and RequestID are held on the object but
            // not sent, and the values below must follow this declaration order.
            packer.AddField("stock_code",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("exchange_type",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddValue(StockCode);//证券代码
            packer.AddValue(ExchangeType);//交易所类别
        }
    }
}
