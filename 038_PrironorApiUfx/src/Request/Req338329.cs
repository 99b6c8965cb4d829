/*
 * Describes one request to function 338329, which carries operator details, a futures exchange
 * type, an arbitrage code and paging fields. InitParams declares seven fields on the given packer
 * and then adds the matching values in the same order. Unlike 338328, it sends no password, client
 * or account fields.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    public class Req338329 : IApiReq
    {
        public int RequestID { get; set; }
        /// <summary>
        /// 操作分支机构
        /// </summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        /// 0-未知,1-柜台委托,2-外部委托,3-internet委托,4-营业部委托,5-电话委托,6-银行转帐,7-磁盘委托,8-约定委托   工作站插0-未知
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 节点IP地址MAC 等
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 期货交易所类型
        /// </summary>
        public string FutuExchType { get; set; }

        /// <summary>
        /// 套利代码
        /// </summary>
        public string ArbitCode { get; set; }

        /// <summary>
        /// 请求数量
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// Constant function number for this request, independent of any property values.
        /// </summary>
        public int FunctionID { get { return 338329; } }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Here the field list starts with op_branch_no, while in 338328 it starts with
            // op_entrust_way; the value list below follows this order.
            packer.AddField("op_branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_exch_type", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("arbit_code", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The wire name stays reqeust_num, the same as in 338328.
            packer.AddField("reqeust_num", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Seven values for seven fields, matching in order and type; change both lists
            // together when editing either.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(FutuExchType);
            packer.AddValue(ArbitCode);
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);

        }
    }
}
