using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Operator request 8020001: carries the operator's current password, a user token and a new
    /// password. Fields and values are paired by position.
    /// </summary>
    public class Req8020001 : IApiReq
    {
        /// <summary>
        /// 请求号 
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 操作席位所属营业部 
        /// </summary>
        public int OpBranchNo { get; set; }
        /// <summary>
        /// 委托方式： 03-柜台委托 04-自助委托 09-网上委托 ...（委托方式_说明见下面附表） 
        /// </summary>
        public char OpEntrustWay { get; set; }
        /// <summary>
        /// 操作站点填写的是终端 MAC 地址 
        /// </summary>
        public string OpStation { get; set; }
        /// <summary>
        /// 操作人所属营业部 
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 操作人姓名 
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 密码类型：0，登陆密码 1，交易密码 
        /// </summary>
        public char PasswordType { get; set; }
        /// <summary>
        /// 密码 
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 用户安全令牌 
        /// </summary>
        public string UserToken { get; set; }
        /// <summary>
        /// 新密码（ 修改密码_修改登录密码 推荐使用 9000000） 
        /// </summary>
        public string NewPassword { get; set; }
        //模拟字段 ==========================================================================

        public byte[] Pwd
        {
            // Same conversion as in the login request: the plain Password is turned into bytes and
            // encrypted each time this property is read.
            get { return Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(this.Password)); }
        }
        /// <summary>
        /// 功能ID 
        /// </summary>
        public int FunctionID
        {
            // Function number for this request. It must stay aligned with the nine fields declared
            // in InitParams.
            get { return 8020001; }
        }

        /// <summary>
        /// 初始化打包参数
        /// </summary>
        /// <param name="packer"></param>
        /// <param name="t2"></param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("opbranch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // RAW, matching the encrypted byte array supplied by Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // RAW as well: NewPassword is encrypted in the same way as the current password.
            packer.AddField("new_password", T2PackerFieldType.TYPE_RAW, 16000000, 4);

            // Order must mirror the AddField list above, one value per field, nine in all.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.NewPassword)));

        }
    }
}
