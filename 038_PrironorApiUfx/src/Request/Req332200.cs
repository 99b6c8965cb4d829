/*
 * Builds the request for T2 function 332200, which carries operator and account values together
 * with a currency, bank number, direction and amount for a transfer involving the fund account.
 * Callers fill the properties and then call InitParams. InitParams declares sixteen fields on the
 * packer and then adds sixteen values in matching order. The account password is encoded through
 * Pwd at packing time, while the fund password, bank password and remark are packed as the strings
 * they hold.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 功能码：332200 请求包名：Req332200 说明：资金账号发起银证转账
    /// </summary>
    public class Req332200 : IApiReq
    {
        /// <summary>
        /// 请求中需要设定同Response中ResponseID相同的值，否则推送时无法定位响应
        /// </summary>
        public int RequestID { get; set; }

		public int OpBranchNo { get; set; }

		public char OpEntrustWay { get; set; }

		public string OpStation { get; set; }

		public int BranchNo { get; set; }

		public string ClientId { get; set; }

		public string FundAccount { get; set; }

		public string Password { get; set; }

		public char PasswordType { get; set; }

		public string UserToken { get; set; }

		/// <summary>
		/// 资金账户的币种
		/// </summary>
		public string MoneyType { get; set; }

		public string BankNo { get; set; }

		/// <summary>
		/// 0：转入 1:转出
		/// </summary>
		public char TransferDirection { get; set; }

		/// <summary>
		/// Transfer amount, packed as a double in the occurbalance field.
		/// </summary>
		public double OccurBalance { get; set; }

		public string FundPassword { get; set; }

		public string BankPassword { get; set; }

		public string remark { get; set; }

        /// <summary>
        /// 加密后的密码
        /// </summary>
        public byte[] Pwd
        {
            // Encoded afresh from Password on each read via Tool.PwdString2Byte and then
            // Crypto.EncodeExCSharp; this is the only password sent as raw bytes.
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
        }

        public Req332200()
        {
        }

        /// <summary>
        /// T2功能号
        /// </summary>
        public int FunctionID
        {
            // Fixed function number; RequestID is not part of the packed fields.
            get { return 332200; }
        }

        /// <summary>
        /// 初始化请求包结构参数
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Unlike Req331851, the token field 26148 is declared ninth here rather than first, so
            // the value order below differs from that request and must mirror this list exactly.
            packer.AddField("operationorg", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("ChainnelType", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("60130", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branchno", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("59002", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fundaccount", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("Password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("PasswordType", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("26148", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("moneytype", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("Bankno", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("TransferDirection", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // Declared as a double, so OccurBalance is sent as a floating value rather than as a
            // string or scaled integer.
            packer.AddField("occurbalance", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("fundpassword", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("BankPassword", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Field 63 receives the remark property, the last value added.
            packer.AddField("63", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Sixteen values, one for each field above in the same sequence; adding a field means
            // inserting its AddValue at the same position, or every later value shifts into the
            // wrong field.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(MoneyType);
            packer.AddValue(BankNo);
            packer.AddValue(TransferDirection);
            packer.AddValue(OccurBalance);
            packer.AddValue(FundPassword);
            packer.AddValue(BankPassword);
            packer.AddValue(remark);
        }
    }
}
