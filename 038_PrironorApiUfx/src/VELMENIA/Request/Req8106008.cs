/*
 * Builds the request for function 8106008: the caller fills in operator, password, market, futures
 * code, product type, quantity and position string, and InitParams writes them into a T2 packer as
 * one record. All field names are declared first, then values are added in the same order, so the
 * packer pairs each value with its field by position. The password is kept as text and only turned
 * into encoded bytes when Pwd is read during packing.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Response;
namespace Prironor.Api.Ufx.VELMENIA.Request
{
    public class Req8106008:IApiReq
    {
        public int RequestID { get; set; }
        /// <summary>
        ///操作分支,非空
        ///查询之前,必须先调用 2018 接口查询出客户的通讯密码信息
        /// </summary>
        public int OpBranchNo { get; set; }
        /// <summary>
        ///委托方式,非空
        /// </summary>
        public char OpEntrustWay { get; set; }
        /// <summary>
        ///委托站点,非空
        /// </summary>
        public string OpStation { get; set; }
        /// <summary>
        ///操作员,非空
        ///有组织的客户,且操作员与客户之间没有绑定关系时，此字段必须填写。
        ///如果操作员与客户之间有绑定关系，可将此字段置为空。
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        ///通讯密码,非空
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// Recomputed on every read: Tool.PwdString2Byte turns the text password into bytes, then
        /// Crypto.EncodeExCSharp encodes them; only this result is packed, never Password itself.
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }

        /// <summary>
        ///密码类型,非空
        ///0-交易密码
        ///1-取款密码
        /// </summary>
        public char PasswordType { get; set; }
        /// <summary>
        ///用户令牌
        /// </summary>
        public string UserToken { get; set; }
        /// <summary>
        ///交易市场,非空
        ///0-上海A股
        ///1-深圳A股
        ///3-港股通
        ///4-香港A股
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        ///期货代码,非空
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        ///期货品种,非空
        ///0-商品期货
        ///1-股指期货
        /// </summary>
        public char FutuProductType { get; set; }
        /// <summary>
        ///轧差数量,非空
        /// </summary>
        public int RequestNum { get; set; }
        /// <summary>
        ///头寸串
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// Fixed function number for this request type, the same for every instance whatever its
        /// other properties hold.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 8106008;
            }

        }
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {


            // Twelve fields are declared here, and the twelve AddValue calls below must keep this
            // exact order and count, because values are matched to fields by position rather than
            // by name.
            packer.AddField(@"operation_orgi", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(@"operator_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(@"op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(@"operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared as raw because the value added for it is the encoded byte array from Pwd,
            // not a string.
            packer.AddField(@"password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(@"password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(@"user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(@"exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(@"futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(@"futu_product_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(@"request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(@"position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Wire names differ from property names: operation_orgi receives OpBranchNo and
            // operator_type receives OpEntrustWay, so when editing, match each value to its field
            // by position.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(OperatorNo);
            // Reading Pwd here is the point where the password encoding actually runs.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(ExchangeType);
            packer.AddValue(FutuCode);
            packer.AddValue(FutuProductType);
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
        }
    }
}
