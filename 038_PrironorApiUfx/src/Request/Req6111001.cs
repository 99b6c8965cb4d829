/*
 * Packs one request for function 6111001: the caller fills the public properties, then InitParams
 * writes twenty field declarations to the given packer, followed by twenty values in the same
 * sequence. The password is never sent as typed; it is turned into bytes and encoded on the fly
 * when the value list reads Pwd.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    public class Req6111001 : IApiReq
    {
        /// <summary>
        /// Recomputed on every read from the current Password: Tool.PwdString2Byte turns it into
        /// bytes and Crypto.EncodeExCSharp encodes them, so changing Password changes what gets
        /// packed.
        /// </summary>
        public byte[] Pwd => Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));

        public int RequestID { get; set; }

        public int OpBranchNo { get; set; }

        public char OpEntrustWay { get; set; }

        public string OpStation { get; set; }

        public string PtinvestAccount { get; set; }

        public int BranchNo { get; set; }

        public string TradeUnit { get; set; }

        public string OperatorNo { get; set; }

        public string Password { get; set; }

        public char PasswordType { get; set; }

        public string UserToken { get; set; }

        public string PtEntrustProp { get; set; }

        public string ExchangeType { get; set; }

        public string StockCode { get; set; }

        public double EntrustPrice { get; set; }

        public string EntrustProp { get; set; }

        public char EntrustBs { get; set; }

        public string TradeUnitStr { get; set; }

        public char OrganProp { get; set; }

        public char EntrustType { get; set; }

        public char CashgroupProp { get; set; }

        /// <summary>
        /// Fixed for every instance, whatever the properties hold.
        /// </summary>
        public int FunctionID => 6111001;

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Each field is declared before any value is added; the twenty AddValue calls below
            // follow exactly this sequence, one per field.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("ptinvest_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared as raw so it can carry the encoded bytes from Pwd rather than the plain
            // Password string.
            packer.AddField("pwd", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("pwd_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("pt_entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // This sequence differs from the property order above: entrust_prop comes before
            // exchange_type, entrust_type before entrust_price, and cashgroup_prop before
            // organ_prop.
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("entrust_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("trade_unit_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("cashgroup_prop", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("organ_prop", T2PackerFieldType.TYPE_CHAR, 16000000, 4);

            // Values mirror the field list position by position, so adding, removing or moving a
            // field means making the same change here.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(PtinvestAccount);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // Reading Pwd here runs the conversion and encoding, so the packed bytes reflect
            // Password as it stands at this call.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(PtEntrustProp);
            packer.AddValue(EntrustProp);
            packer.AddValue(ExchangeType);
            packer.AddValue(StockCode);
            packer.AddValue(EntrustBs);
            packer.AddValue(EntrustType);
            // A double, matching TYPE_DOUBLE declared for entrust_price.
            packer.AddValue(EntrustPrice);
            packer.AddValue(TradeUnitStr);
            packer.AddValue(CashgroupProp);
            packer.AddValue(OrganProp);

        }
    }
}
