/*
 * Builds the request for function 8020006, a currency-specific flow query, by writing its fields
 * into a T2 packer. Callers set the properties first, then call InitParams with a packer, which
 * reads them at that moment. InitParams declares fourteen field names with their types, then
 * appends one value per field in the same order, so each value lines up with the field declared at
 * the same position. The password is not sent as text: the Pwd property re-encodes Password into
 * bytes each time it is read, and that byte array is packed as a raw field.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using Prironor.Log.Extend;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
    /// <summary>
    /// 带币种流水查询
    /// </summary>
    public class Req8020006 : IApiReq
    {
        #region req params

        /// <summary>
        ///  请求编号 
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        ///  操作分支机构 
        /// </summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        ///  操作委托方式 
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        ///  操作站点 
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        ///  交易柜员所属分支机构 
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        ///  操作柜员代码 
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        ///  密码类型 
        /// </summary>
        public char PasswordType { get; set; }

        /// <summary>
        ///  柜员密码 
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        ///  座席令牌，用户身份验证，外部登录登录后由核心返回 
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        ///  交易账号（本系统账号也传交易账号） 
        /// </summary>
        public string TraderAccount { get; set; }

        /// <summary>
        ///  开始日期 
        /// </summary>
        public int BeginDate { get; set; }

        /// <summary>
        ///  截止日期 
        /// </summary>
        public int EndDate { get; set; }

        /// <summary>
        ///  币种 
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        ///  查询方式 
        /// </summary>
        public char TotalType { get; set; }

        #endregion req params

        #region extend params

        /// <summary>
        ///  当前语言
        /// </summary>
        public string LanguageType { get; set; }
        #endregion extend params

        /// <summary>
        ///  口令串映射，登录密码或交易密码或服务密码加密串 
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Password.PwdString2Byte()); } }

        /// <summary>
        ///  功能号 
        /// </summary>
        public int FunctionID { get { return 8020006; } }

        /// <summary>
        /// All fields are declared before any value is added, and the packer pairs values with
        /// fields by position, so adding, removing or reordering a field means making the same
        /// change in the AddValue list below.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("operation_branch_code", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("terminal_operation_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("terminal_address", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_code", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // Declared as raw rather than string because the value packed for it is the encoded
            // byte array from Pwd, not the Password text.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("trade_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The wire name begine_date carries BeginDate as an int.
            packer.AddField("begine_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("end_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("total_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // The language field takes LanguageType from the extend params region and is declared
            // last, so it matches the last AddValue call.
            packer.AddField("language", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(OperatorNo);
            packer.AddValue(PasswordType);
            // Reading Pwd here runs the encoding, so the packed bytes reflect whatever Password
            // holds at the moment InitParams is called.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(TraderAccount);
            packer.AddValue(BeginDate);
            packer.AddValue(EndDate);
            packer.AddValue(MoneyType);
            packer.AddValue(TotalType);
            packer.AddValue(LanguageType);
        }
    }
}
