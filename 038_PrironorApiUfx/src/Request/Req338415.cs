/*
 * Packs the request for function 338415 by declaring four named fields on a T2 packer and then
 * filling them, in the same order, with OpEntrustWay, OpStation, FundAccount and ArType from this
 * object.
 */
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 期权交易端业务员审核功能
    /// </summary>
    public class Req338415 : Prironor.Api.Ufx.T2Conn.IApiReq
    {

        /// <summary>
        /// 唯一业务请求号
        /// </summary>
        public int RequestID { set; get; }


        /// <summary>
        /// 操作方式
        /// </summary>
        public char OpEntrustWay { set; get; }


        /// <summary>
        /// 操作站点
        /// </summary>
        public string OpStation { set; get; }


        /// <summary>
        /// 资金帐号
        /// </summary>
        public string FundAccount { set; get; }


        /// <summary>
        /// 审核类型
        /// </summary>
        public char ArType { set; get; }

        public Req338415()
        {
        }

        /// <summary>
        /// Fixed constant matching the class name.
        /// </summary>
        public int FunctionID { get { return 338415; } }

        /// <summary>
        /// <para>初始化交易参数 </para>
        /// </summary>
        /// <param name="packer">IT2Packer 对象</param>
        public void InitParams(Prironor.Api.Ufx.Comm.IT2Packer packer, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
        {
            // Declarations pair with values by position, so the two chars OpEntrustWay and ArType
            // sit under the two TYPE_CHAR fields, and the strings under TYPE_STRING.
            packer.AddField("18858", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("11078", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("928", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("17708", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // A new field needs both its declaration and its value at the same index.
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(FundAccount);
            packer.AddValue(ArType);
        }
    }
}
