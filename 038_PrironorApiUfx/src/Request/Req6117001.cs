/*
 * Describes one request for function 6117001 and writes it into a T2 packer. The caller sets the
 * public properties, and then InitParams declares 22 named fields and appends 22 values in the
 * same order. The password is turned into bytes and encoded only when the packer reads Pwd, so
 * Password must be set before InitParams runs.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Implements IApiReq, which gives callers a function number through FunctionID and a way to
    /// fill a packer through InitParams.
    /// </summary>
    public class Req6117001 : IApiReq
    {
        public int RequestID { get; set; }
        public int OpBranchNo { get; set; }
        public string OperatorNo { get; set; }
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        public int BranchNo { get; set; }
        public char PasswordType { get; set; }
        public string Password { get; set; }
        public string UserToken { get; set; }
        public string TradeUnit { get; set; }
        public string ExchangeType { get; set; }
        public string StockCode { get; set; }
        public char EntrustBs { get; set; }
        public int EntrustAmount { get; set; }
        public double EntrustPrice { get; set; }
        public string PtEntrustProp { get; set; }
        public char EntrustType { get; set; }
        public int BatchNo { get; set; }
        public char OrganProp { get; set; }
        public int DirectNo { get; set; }
        public string ComponentCode { get; set; }
        public char EtfStageKind { get; set; }
        public char ChannelType { get; set; }

        /// <summary>
        /// Computed fresh on every read: Password goes through Tool.PwdString2Byte, then
        /// Crypto.EncodeExCSharp. Nothing is cached, so a change to Password shows up on the next
        /// read.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        /// <summary>
        /// Returns the same constant on every read and never changes with the property values.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 6117001;
            }
        }

        /// <summary>
        /// Only packer is used here. Every field is declared first, then every value is added, and
        /// each value goes to the field at the same position.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The position of each field in this list must match its AddValue call below. Moving
            // one side without the other pairs values with the wrong field names and types.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("pwd", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("pwd_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_amount", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("pt_entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("organ_prop", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("direct_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("component_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("etf_stage_kind", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("channel_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("batch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);

            // This follows the field order above, and it is not the order in which the properties
            // are declared. For example, the eighth value, Pwd, fills the eighth field, "pwd".
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(EntrustBs);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // Reading Pwd here runs the encoding, and the resulting bytes fill the TYPE_RAW field
            // "pwd".
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(EntrustAmount);
            packer.AddValue(ExchangeType);
            // EntrustPrice is a double, matching the TYPE_DOUBLE type of "entrust_price".
            packer.AddValue(EntrustPrice);
            packer.AddValue(PtEntrustProp);
            packer.AddValue(EntrustType);
            packer.AddValue(OrganProp);
            packer.AddValue(DirectNo);
            packer.AddValue(ComponentCode);
            packer.AddValue(EtfStageKind);
            packer.AddValue(ChannelType);
            packer.AddValue(StockCode);
            packer.AddValue(BatchNo);
        }
    }
}
