using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 请求 指定证券沪市账户命令(112028)
    /// </summary>
    /// <remarks>
    /// 查询指定证券在沪市证券账户，通过获取查询返回中的股东账号，该股东账号可用于下单
    /// </remarks>
    public class Req112028 : IApiReq
    {
        /// <summary>
        /// 请求ID
        /// </summary>
        /// <remarks>
        /// 请求ID会在回调接口中原样返回，用于匹配请求/返回
        /// </remarks>
        public int RequestID { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        /// <remarks>
        /// 交易市场代码
        /// </remarks>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 证券代码
        /// </summary>
        /// <remarks>
        /// 股票代码
        /// </remarks>
        public string StockCode { get; set; }
        /// <summary>
        /// 证券类别
        /// </summary>
        /// <remarks>
        /// 证券类别
        /// </remarks>
        public string StockType { get; set; }
        /// <summary>
        /// 操作标志
        /// </summary>
        /// <remarks>
        /// 固定为1
        /// </remarks>
        public int ActionIn { get; set; }
        /// <summary>
        /// 操作分支机构代码
        /// </summary>
        public int OpBranchNo { get; set; }
        /// <summary>
        /// 操作方式
        /// </summary>
        public char OpEntrustWay { get; set; }
        /// <summary>
        /// 站点地址
        /// </summary>
        public string OpStation { get; set; }
        /// <summary>
        /// 查询类别
        /// </summary>
        public char QueryType { get; set; }
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 请求行数
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 功能号
        /// </summary>
        /// <remarks>
        /// 固定设值为: 112028
        /// </remarks>
        public int FunctionID { get { return 112028; } }

        /// <summary>
        /// 数据封包
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The four declared fields are matched to the four AddValue calls below by position,
            // so both blocks must keep the same order.
            packer.AddField("I1004", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("I1114", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("I1138", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // I6048 is declared as a string field, and it receives the int ActionIn below.
            packer.AddField("I6048", T2PackerFieldType.TYPE_STRING, 16000000, 4);


            // Only these four values are sent. The other properties (branch, entrust way, station,
            // query type, position string, row count) are never written to the packer.
            packer.AddValue(ExchangeType);
            packer.AddValue(StockCode);
            packer.AddValue(StockType);
            // ActionIn is documented as fixed at 1 but is not set here. An unassigned value packs
            // as 0.
            packer.AddValue(ActionIn);
        }
    }
}
