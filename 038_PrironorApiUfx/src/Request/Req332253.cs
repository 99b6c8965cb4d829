/*
 * Builds request 332253 for the T2 packer. Callers set the properties, then InitParams declares
 * thirteen named, typed fields and adds one value per field in the same order. Only Password is
 * encoded, through the Pwd getter. FundPassword and BankPassword are packed as strings unchanged.
 * RequestID is kept on the object but not sent.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Request
{
    ///<summary>
    /// 港股场外期权冻解资金
    ///</summary>
    public class Req332253:IApiReq
    {
        ///<summary>
        ///请求序号
        ///</summary>
        public int RequestID { get; set; }

        ///<summary>
        ///操作分支机构
        ///</summary>
        public int OpBranchNo { get; set; }

        ///<summary>
        ///委托方式
        ///</summary>
        public char OpEntrustWay { get; set; }

        ///<summary>
        ///操作站点
        ///</summary>
        public string OpStation { get; set; }

        ///<summary>
        ///分支机构
        ///</summary>
        public int BranchNo { get; set; }

        ///<summary>
        ///客户代码
        ///</summary>
        public string ClientId { get; set; }

        ///<summary>
        ///资金账号
        ///</summary>
        public string FundAccount { get; set; }

        ///<summary>
        ///密码
        ///</summary>
        public string Password { get; set; }

        ///<summary>
        ///密码类别
        ///</summary>
        public char PasswordType { get; set; }

        ///<summary>
        ///UFX令牌
        ///</summary>
        public string UserToken { get; set; }

        ///<summary>
        ///资金密码
        ///</summary>
        public string FundPassword { get; set; }

        ///<summary>
        ///银行密码
        ///</summary>
        public string BankPassword { get; set; }

        ///<summary>
        ///银行账号
        ///</summary>
        public string BankNo { get; set; }

        ///<summary>
        ///币种代码
        ///</summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// Byte form of Password used for the password field. It is rebuilt on every read, so it
        /// always reflects the current Password.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                // Password is converted by Tool.PwdString2Byte, and those bytes are passed through
                // Crypto.EncodeExCSharp. The result goes into a TYPE_RAW field.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        public Req332253()
        {
			
        }

        /// <summary>
        /// Constant function number that identifies this request type, the same for every instance.
        /// </summary>
        public int FunctionID
        {
            get { return 332253; }
        }

        /// <summary>
        /// Declares every field first, then adds the values in the same sequence.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
                            // All fields share the trailing arguments 16000000 and 4. Only the
                            // name and type vary.
                            packer.AddField("Operator_Branch_No", T2PackerFieldType.TYPE_INT, 16000000, 4);
                packer.AddField("Op_Entrust_Way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                packer.AddField("Op_Station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
                // ClientId is sent under the wire name client_no.
                packer.AddField("client_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
                packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                packer.AddField("ufx_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                // The two extra password fields are declared TYPE_STRING, unlike password, which
                // is TYPE_RAW.
                packer.AddField("fund_password", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("bank_password", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("bank_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);

                // Each AddValue pairs with the AddField at the same position. Any field change
                // must be mirrored here, in the same place.
                packer.AddValue(OpBranchNo);
                packer.AddValue(OpEntrustWay);
                packer.AddValue(OpStation);
                packer.AddValue(BranchNo);
                packer.AddValue(ClientId);
                packer.AddValue(FundAccount);
                // Pwd is read here, so Password is encoded when the request is packed.
                packer.AddValue(Pwd);
                packer.AddValue(PasswordType);
                packer.AddValue(UserToken);
                // These strings are added exactly as set on the properties, with no conversion
                // such as Pwd applies.
                packer.AddValue(FundPassword);
                packer.AddValue(BankPassword);
                packer.AddValue(BankNo);
                // MoneyType closes the list, matching money_type as the last declared field.
                packer.AddValue(MoneyType);

        }
    }
}
