/*
 * Builds the request for function 369804 from an operator's branch, station, identity, encoded
 * password, token and a module code. InitParams first declares nine named, typed fields on a T2
 * packer. It then appends nine values in the same positional order. The Password text is packed
 * only as the encoded byte array from the Pwd property. RequestID is not written into the packer.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 解除密码锁
    /// </summary>
    public class Req369804 : IApiReq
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
        /// 原密码
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 密码类型
        /// </summary>
        public char PasswordType { get; set; }
        /// <summary>
        /// 用户令牌
        /// </summary>
        public string UserToken { get; set; }
        /// <summary>
        /// 模块代码
        /// </summary>
        public string ModelCode { get; set; }

        /// <summary>
        /// Recomputed on each read from Password, using Tool.PwdString2Byte and then
        /// Crypto.EncodeExCSharp. The packed bytes always reflect the current Password.
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(this.Password)); } }

        public Req369804()
        {
        }

        #region IApiReq 成员

        public int FunctionID
        {
            // A fixed identifier for this request type, matching the nine-field layout declared in
            // InitParams.
            get { return 369804; }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The fields share the same two numeric arguments. The values appended below carry no
            // names and must follow this declaration order one for one.
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The operator's BranchNo fills this second branch field. OpBranchNo goes into
            // branch_no.
            packer.AddField("branch_no2", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("pwd", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("pwd_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("model_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // 业务字段（有序）
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            // BranchNo is the fourth value, so it pairs with branch_no2.
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.OperatorNo);
            // Reading Pwd triggers the encoding. The resulting bytes match the TYPE_RAW "pwd"
            // field.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            // ModelCode is the ninth and last value. The value count must equal the nine declared
            // fields.
            packer.AddValue(this.ModelCode);
        }

        #endregion

    }
}
