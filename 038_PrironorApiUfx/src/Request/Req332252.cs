/*
 * Builds request 332253 for the T2 packer. Callers set the public properties, then InitParams
 * declares thirteen named, typed fields and adds one value per field in the same order. Only
 * Password is transformed first, through the Pwd getter. RequestID stays on the object and is
 * never written to the packer.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Request
{
    ///<summary>
    ///维持保证金比例查询
    ///</summary>
    public class Req332252:IApiReq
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
        ///币种代码
        ///</summary>
        public string MoneyType { get; set; }

        ///<summary>
        ///查询方向
        ///</summary>
        public char QueryDirection { get; set; }

        ///<summary>
        ///定位串
        ///</summary>
        public string PositionStr { get; set; }

        ///<summary>
        ///请求个数
        ///</summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// Byte form of Password sent in the password field. It is recomputed on every read, so a
        /// later change to Password shows up the next time the request is packed.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                // Password goes through Tool.PwdString2Byte, and the bytes it returns go through
                // Crypto.EncodeExCSharp. The result fills a field declared TYPE_RAW.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        public Req332252()
        {
			
        }

        /// <summary>
        /// Fixed function number for this request type. It is the same for every instance.
        /// </summary>
        public int FunctionID
        {
            get { return 332252; }
        }

        /// <summary>
        /// Declares all thirteen fields before adding any value.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
                            // Every field passes the same trailing arguments, 16000000 and 4. Only
                            // the name and the T2PackerFieldType differ.
                            packer.AddField("Operator_Branch_No", T2PackerFieldType.TYPE_INT, 16000000, 4);
                packer.AddField("Op_Entrust_Way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                packer.AddField("Op_Station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
                // The ClientId property fills this field under the wire name client_no.
                packer.AddField("client_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
                packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                packer.AddField("ufx_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("query_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);

                // Values match the AddField order one for one. Adding, removing or moving a field
                // needs the same change in both lists, with the value's C# type matching the
                // declared field type.
                packer.AddValue(OpBranchNo);
                packer.AddValue(OpEntrustWay);
                packer.AddValue(OpStation);
                packer.AddValue(BranchNo);
                packer.AddValue(ClientId);
                packer.AddValue(FundAccount);
                // Reading Pwd here encodes Password at pack time.
                packer.AddValue(Pwd);
                packer.AddValue(PasswordType);
                packer.AddValue(UserToken);
                packer.AddValue(MoneyType);
                packer.AddValue(QueryDirection);
                packer.AddValue(PositionStr);
                // RequestNum is the last value, matching request_num as the last declared field.
                packer.AddValue(RequestNum);

        }
    }
}
