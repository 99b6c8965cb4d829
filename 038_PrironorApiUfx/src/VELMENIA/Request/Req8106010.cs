/*
 * Builds the request for function 8106010 from operator login data, a trading account and a
 * currency, and writes it into a T2 packer. The caller sets the properties first, then calls
 * InitParams. InitParams declares ten fields and then appends one value per field in the same
 * order. The password is never packed as text: Pwd encodes Password on every read and is sent as
 * raw bytes.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
/// <summary>
/// FunctionID is read-only and fixed at 8106010, so every instance of this class targets that one
/// function.
/// </summary>
　　public class Req8106010 : IApiReq
　　{
        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 操作席位所在营业部
        /// </summary>
        public int OpBranchNo { get; set; }
        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }
        /// <summary>
        /// 操作站点
        /// </summary>
        public string OpStation { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// UserToken
        /// </summary>
        public string UserToken { get; set; }
        /// <summary>
        /// 交易账户营业部
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 交易账户
        /// </summary>
        public string TraderAccount { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 操作员属性
        /// </summary>
        public char OperatorKind { get; set; }
        #region 衍生
        /// <summary>
        /// 加密后的操作员密码
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }
        /// <summary>
        /// 内部请求码
        /// </summary>
        public int FunctionID { get { return 8106010; } }
        #endregion
　　    /// <summary>
        /// 初始化请求参数
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
　　　　{
            // Every field is declared before any value is added. AddValue takes no field name, so
            // values match fields only by position, and each declared type must match the property
            // added at that position.
            packer.AddField("1028", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("1044", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("1095", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("1094", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // TYPE_RAW fits Pwd because Pwd is a byte array, not a string.
            packer.AddField("1029", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("1213", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("1209", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("1153", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("1152", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("1139", T2PackerFieldType.TYPE_CHAR, 16000000, 4); 
            #region 添加值
            // This value list mirrors the field list one-for-one, so adding or moving a property
            // means changing both lists at the same position.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.OperatorNo);
            // Reading Pwd runs the encoding on Password at this moment, so Password must be set
            // before InitParams is called.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.TraderAccount);
            packer.AddValue(this.MoneyType);
            packer.AddValue(this.OperatorKind);
            #endregion
　　　　}
　　}
}
