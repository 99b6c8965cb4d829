/*
 * Builds the request for function 330000 by declaring three operator fields on the supplied packer
 * and then appending their values in the same order, so each value lines up with the field
 * declared at the same position.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 330000-客户登录校验
    /// </summary>
    public class Req330000 : IApiReq
    {
        /// <summary>
        /// 系统ID
        /// </summary>
        public int RequestID { get; set; }

        public int OpBranchNo { get; set; }

        public char OpEntrustWay { get; set; }

        public string OpStation { get; set; }

        /// <summary>
        /// 获取功能号
        /// </summary>
        public int FunctionID
        {
            get { return 330000;}
        }

        /// <summary>
        /// 设置请求参数
        /// </summary>
        /// <param name="packer">打解包实现接口</param>
        /// <param name="t2">调用动态库接口</param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // All field declarations come first, and the AddValue calls below must follow in this
            // exact order, because values are matched to fields by position.
            packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
            packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR,16000000,4);
            packer.AddField("op_station",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddValue(OpBranchNo);//营业部
            packer.AddValue(OpEntrustWay);//委托方式
            packer.AddValue(OpStation);//委托工作站
        }
    }
}
