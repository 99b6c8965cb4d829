using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Paged request for function 331850, which adds a page size and position marker. user_token
    /// goes first in this packet, unlike in 331157, so the two field orders are not
    /// interchangeable.
    /// </summary>
    public class Req331850 : IApiReq
    {
        #region 发送字段
        /// <summary>
        /// 字段类型：int 
        /// 字段名：request_id 
        /// 缩写：-
        /// 描述：request_id
        /// 小数位：0 
        /// 默认值：-
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 字段类型：string 
        /// 字段名：user_token 
        /// 缩写：-
        /// 描述：user_token
        /// 小数位：0 
        /// 默认值：-
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 字段类型：int 
        /// 字段名：op_branch_no 
        /// 缩写：-
        /// 描述：Op Branch No
        /// 小数位：0 
        /// 默认值：0
        /// </summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        /// 字段类型：char 
        /// 字段名：op_entrust_way 
        /// 缩写：-
        /// 描述：操作方式
        /// 小数位：0 
        /// 默认值：0
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 字段类型：string 
        /// 字段名：op_station 
        /// 缩写：-
        /// 描述：站点地址
        /// 小数位：0 
        /// 默认值：-
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 字段类型：int 
        /// 字段名：branch_no 
        /// 缩写：zh
        /// 描述：营业部
        /// 小数位：0 
        /// 默认值：-
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 字段类型：string 
        /// 字段名：client_id 
        /// 缩写：-
        /// 描述：客户代码
        /// 小数位：0 
        /// 默认值：-
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// 字段类型：string 
        /// 字段名：fund_account 
        /// 缩写：-
        /// 描述：资金账号
        /// 小数位：0 
        /// 默认值：-
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 字段类型：raw 
        /// 字段名：pwd 
        /// 缩写：mm
        /// 描述：pwd
        /// 小数位：0 
        /// 默认值：-
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                // Encoded from Password on each read, so Password must be set before packing, and
                // every read produces a new array.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        /// <summary>
        /// 字段类型：int 
        /// 字段名：request_num 
        /// 缩写：-
        /// 描述：申请代码
        /// 小数位：0 
        /// 默认值：-
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 字段类型：string 
        /// 字段名：position_str 
        /// 缩写：-
        /// 描述：position_str
        /// 小数位：0 
        /// 默认值：-
        /// </summary>
        public string PositionStr { get; set; }


        /// <summary>
        /// Plain-text input for Pwd, never packed itself.
        /// </summary>
        public string Password { get; set; }
        #endregion

        #region 构造方法
        /// <summary>
        /// 构造函数
        /// </summary>
        public Req331850()
        {
            // Called once per instance, ahead of any caller assignments.
            Ctrl.VCtrlCmd();
        }
        #endregion

        #region 接口方法
        /// <summary>
        /// 功能号
        /// </summary>
        public int FunctionID
        {
            get
            {
                // Gateway function number. The field list below must match what this function
                // expects.
                return 331850;
            }
        }
        
        /// <summary>
        /// 初始化请求字段
        /// </summary>
        /// <param name="packer">请求包体对象</param>
        /// <param name="t2">客户端核心对象</param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            //后续处理请求字段
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declaration order defines the packet columns. It must stay aligned one-to-one with
            // the AddValue sequence below.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("pwd", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            // request_num and position_str carry the page size and position marker, and they are
            // sent last.
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values are written positionally against the declarations above, starting with
            // user_token. A missing or reordered AddValue misaligns all the fields after it.
            packer.AddValue(UserToken);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            packer.AddValue(Pwd);
            // Sent as declared even when left at 0 or null, because the packer receives every
            // field on each call.
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);

        }
        #endregion
    }


}
