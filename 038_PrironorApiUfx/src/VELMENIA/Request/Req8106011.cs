/*
 * Builds the request for function 8106011 from operator login data plus a password type, market,
 * asset account, requested count and position string. InitParams declares eleven fields on the T2
 * packer and then appends the eleven property values in the same order. The first five fields
 * follow the same layout as Req8106010. A CHAR password-type field is then inserted before
 * UserToken, so every later field sits in a different position than in that request.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
/// <summary>
/// FunctionID is read-only and fixed at 8106011. RequestID is settable, but InitParams does not
/// write it to the packer.
/// </summary>
　　public class Req8106011 : IApiReq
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
        /// 密码类型
        /// </summary>
        public char PasswordType { get; set; }
        /// <summary>
        /// UserToken
        /// </summary>
        public string UserToken { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 资产账户
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 请求数量
        /// </summary>
        public int RequestNum { get; set; }
        /// <summary>
        /// 资产持仓
        /// </summary>
        public string PositionStr { get; set; }
        #region 衍生
        /// <summary>
        /// 加密后的操作员密码
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }
        /// <summary>
        /// 内部请求码
        /// </summary>
        public int FunctionID { get { return 8106011; } }
        #endregion
　　    /// <summary>
        /// 初始化请求参数
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
　　　　{
            // Fields are declared first and values second; each value lands in the field at the
            // same position.
            packer.AddField("1028", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("1044", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("1095", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("1094", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("1029", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            // PasswordType is declared sixth, between the raw password and UserToken, so its value
            // must also be the sixth one added below.
            packer.AddField("1116", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("1213", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("1040", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("1326", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // RequestNum is declared tenth as TYPE_INT, so the tenth AddValue must pass an int.
            packer.AddField("1036", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("1364", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            #region 添加值
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.OperatorNo);
            // Pwd is recomputed from Password on each read, so the bytes sent reflect Password as
            // it stands when InitParams runs.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.ExchangeType);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.RequestNum);
            // PositionStr supplies the eleventh and last value, matching the final STRING field
            // declared above.
            packer.AddValue(this.PositionStr);
            #endregion
　　　　}
　　}
}
