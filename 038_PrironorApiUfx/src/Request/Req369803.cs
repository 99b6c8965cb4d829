/*
 * Builds the request for function 369803 from an operator's login details plus a module, a
 * permission type and a target operator. InitParams writes it into a T2 packer in two passes.
 * First it declares thirteen named, typed fields. Then it appends thirteen values in the same
 * order. The password never goes out as plain text: the Pwd property encodes it each time it is
 * read, and that byte array is what gets packed. RequestID is not written into the packer.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 加密服务申请
    /// </summary>
    public class Req369803 : IApiReq
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 操作分支机构号
        /// </summary>
        public int OpBranchNo { get; set; }
        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }
        /// <summary>
        /// 站点地址
        /// </summary>
        public string OpStation { get; set; }
        /// <summary>
        /// 分支机构
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 操作员号
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 密码类型
        /// </summary>
        public char PasswordType { get; set; }
        /// <summary>
        /// 用戶令牌
        /// </summary>
        public string UserToken { get; set; }
        /// <summary>
        /// 模块代码
        /// </summary>
        public string ModelCode { get; set; }
        /// <summary>
        /// 模块名称
        /// </summary>
        public string ModelName { get; set; }
        /// <summary>
        /// 对模块操作的权限类型
        /// </summary>
        public char PowerType { get; set; }
        /// <summary>
        /// 申请的操作员号
        /// </summary>
        public string EnOperatorNo { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// Recomputed on every read: the Password text goes through Tool.PwdString2Byte and then
        /// Crypto.EncodeExCSharp. Changing Password therefore changes the next packed value, with
        /// no cached copy to refresh.
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(this.Password)); } }

        public Req369803()
        {
        }

        #region IApiReq 成员

        /// <summary>
        /// A constant that identifies this request type. It is the same number as in the class
        /// name, and the packed fields below are laid out for it.
        /// </summary>
        public int FunctionID
        {
            get { return 369803; }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Every field is declared with the same two numeric arguments. Values added later
            // carry no names, so each AddValue call must line up by position with these
            // declarations.
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // A second branch field. The operator's own BranchNo fills it, while the first
            // branch_no field takes OpBranchNo.
            packer.AddField("branch_no2", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("pwd", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("pwd_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("power_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("model_name", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("model_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("en_operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("memo", T2PackerFieldType.TYPE_STRING, 16000000, 4);


            // 业务字段（有序）
            packer.AddValue(this.OpBranchNo);
            // The values keep the exact order of the declarations above. Inserting or moving a
            // value here without moving its field shifts every later value into the wrong field.
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            // BranchNo is the fourth value, so it lands in branch_no2, not branch_no.
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.OperatorNo);
            // Reading Pwd here runs the encoding. The packer receives raw bytes, matching the
            // TYPE_RAW declaration of "pwd".
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            // PowerType goes before ModelName and ModelCode, following the declaration order
            // power_type, model_name, model_code. This is not the order in which the properties
            // are defined in the class.
            packer.AddValue(this.PowerType);
            packer.AddValue(this.ModelName);
            packer.AddValue(this.ModelCode);
            // Remark fills the field declared as "memo", the last of the thirteen.
            packer.AddValue(this.EnOperatorNo);
            packer.AddValue(this.Remark);
        }

        #endregion

    }
}
