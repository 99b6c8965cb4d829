/*
 * Builds the request for function 8106002 by holding its parameters as settable properties and
 * writing them into a T2 packer as one row. InitParams first declares all 22 fields by name and
 * type, then appends one value per field in the same order. The password is kept as plain text in
 * Password and is only converted to bytes and encoded when Pwd is read during packing. RequestID
 * is held on the object but is not one of the packed fields.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Each public property except RequestID, Password and FunctionID maps to exactly one packed
    /// field, and Password reaches the packer only through Pwd.
    /// </summary>
    public class Req8106002 : IApiReq
    {
        /// <summary>
        /// Not written by InitParams, so changing it has no effect on the packed row.
        /// </summary>
        public int RequestID
        {
            get;
            set;
        }

        public int OpBranchNo
        {
            get;
            set;
        }

        public char OpEntrustWay
        {
            get;
            set;
        }

        public string OpStation
        {
            get;
            set;
        }

        public string OperatorNo
        {
            get;
            set;
        }

        public char RoleType
        {
            get;
            set;
        }

        /// <summary>
        /// Plain-text source for Pwd; it is never packed directly.
        /// </summary>
        public string Password
        {
            get;
            set;
        }

        public string UserToken
        {
            get;
            set;
        }

        public int BranchNo
        {
            get;
            set;
        }

        public string TradeUnit
        {
            get;
            set;
        }

        public string TraderId
        {
            get;
            set;
        }

        public string ProdAccount
        {
            get;
            set;
        }

        public string BrokerId
        {
            get;
            set;
        }

        public char AccessPlatType
        {
            get;
            set;
        }

        public string FundAccount
        {
            get;
            set;
        }

        public string ExchangeType
        {
            get;
            set;
        }

        public string FutuCode
        {
            get;
            set;
        }

        /// <summary>
        /// Packed as a char field alongside RequestNum and PositionStr.
        /// </summary>
        public char SortDirection
        {
            get;
            set;
        }

        public int RequestNum
        {
            get;
            set;
        }

        public string PositionStr
        {
            get;
            set;
        }

        public char RetransType
        {
            get;
            set;
        }

        public int BusinessSerialNo
        {
            get;
            set;
        }

        /// <summary>
        /// Last field in both the declaration and the value lists; new fields must be appended to
        /// both lists in matching positions.
        /// </summary>
        public string PtcombiNo
        {
            get;
            set;
        }

        /// <summary>
        /// Recomputed on every read: Password is turned into bytes by Tool.PwdString2Byte, then
        /// Crypto.EncodeExCSharp encodes them, and nothing is cached between reads.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        /// <summary>
        /// Fixed identifier returned for this request type regardless of the property values.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 8106002;
            }
        }

        /// <param name="packer"> 打包器 </param>
        /// <param name="t2"> 请求业务对象 </param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Every field uses the same width and scale arguments; all fields are declared before
            // any value is added, because the values that follow are matched to fields by position
            // only.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("role_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // Declared as raw so the encoded byte array from Pwd is carried as-is rather than as a
            // string.
            packer.AddField("pwd", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("prod_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("broker_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("access_plat_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("retrans_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("business_serial_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("ptcombi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values must follow the exact field order above; swapping two AddValue lines would
            // put each value under the other field's name, with a possible type mismatch.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.RoleType);
            // Reading Pwd here is what triggers the password encoding, so Password must be set
            // before InitParams is called.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.TradeUnit);
            packer.AddValue(this.TraderId);
            packer.AddValue(this.ProdAccount);
            packer.AddValue(this.BrokerId);
            packer.AddValue(this.AccessPlatType);
            packer.AddValue(this.FundAccount);
            packer.AddValue(this.ExchangeType);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.SortDirection);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);
            packer.AddValue(this.RetransType);
            packer.AddValue(this.BusinessSerialNo);
            // The value count must equal the 22 declared fields to complete the row.
            packer.AddValue(this.PtcombiNo);
        }
    }
}
