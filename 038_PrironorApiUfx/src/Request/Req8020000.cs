/*
 * Builds the request for function 8020000 and writes it into a T2 packer. The caller sets the
 * public properties, then InitParams declares eleven named, typed fields and appends their values
 * in the same order. The password is never packed as text: the raw "password" field gets the
 * encoded bytes from Pwd. RequestID is not written by InitParams.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    public class Req8020000 : IApiReq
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
        /// 输入内容为：资金账户、客户密码 
        /// </summary>
        public char InputContent { get; set; }
        /// <summary>
        /// 资金账号或客户名称或证件号码或客户代码 
        /// </summary>
        public string AccountContent { get; set; }
        /// <summary>
        /// 密码类型：0–资金帐户密码 1--证券帐户密码 
        /// </summary>
        public char PasswordType { get; set; }
        /// <summary>
        /// 密码 
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 用户认证的MD5摘要 
        /// </summary>
        public string AuthKey { get; set; }
        /// <summary>
        /// 授权机器绑定号 
        /// </summary>
        public string AuthBindStation { get; set; }
        /// <summary>
        /// 产品类型：32- ipad 空或其他值-其他机器 
        /// </summary>
        public char AuthProductType { get; set; }
        //模拟字段 ==========================================================================
        public byte[] Pwd
        {
            // Recomputed on every read: Tool.PwdString2Byte turns Password into bytes, and
            // Crypto.EncodeExCSharp encodes them, so a later change to Password changes what gets
            // packed.
            get { return Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(this.Password)); }
        }
        /// <summary>
        /// 功能ID 
        /// </summary>
        public int FunctionID
        {
            // Fixed, read-only function number for this request type.
            get { return 8020000; }
        }

        /// <summary>
        /// 初始化打包参数
        /// </summary>
        /// <param name="packer"></param>
        /// <param name="t2"></param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Every field passes the same two trailing arguments; only the name and type differ.
            // This declaration order fixes the field order that the AddValue calls below must
            // follow.
            packer.AddField("opbranch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("input_content", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // The AccountContent property is packed under the field name "content".
            packer.AddField("content", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // Raw type because the value supplied is the encoded byte array from Pwd, not the
            // Password string.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("auth_key", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("auth_bindstation", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("auth_product_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);

            // Values go in one per declared field, in declaration order. Adding or removing a
            // field needs a matching change in both lists, or values land in the wrong fields.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.InputContent);
            packer.AddValue(this.AccountContent);
            packer.AddValue(this.PasswordType);
            // Reading Pwd encodes Password at this point.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.AuthKey);
            packer.AddValue(this.AuthBindStation);
            packer.AddValue(this.AuthProductType);

        }
    }
}
