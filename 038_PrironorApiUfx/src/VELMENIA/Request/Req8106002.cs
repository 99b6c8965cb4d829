/*
 * Builds the parameter packet for T2 function 8106002 from the values set on its properties. A
 * caller fills the properties and then calls InitParams. InitParams first declares 18 fields on
 * the packer, then appends 18 values in the same order. The password is never sent as typed. Each
 * read of Pwd encodes Password into bytes, and those bytes go out as a raw field.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
    /// <summary>
    /// 8106002.融合的交割明细查询
    /// </summary>
    public class Req8106002 : IApiReq
    {
        /// <summary>
        /// 每个请求都可以设置一个整数标识ID，2147483647以内，返回中会返回此ID，用来定位具体是哪个请求返回。
        /// </summary>
        public int RequestID
        {
            get;
            set;
        }

        public int OpBranchNo { get; set; }
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        public string OperatorNo { get; set; }
        public char OperatorKind { get; set; }
        public string Password { get; set; }
        public string UserToken { get; set; }
        public int BranchNo { get; set; }
        /// <summary>
        /// Packed under the field name sum_account, not under a name matching this property.
        /// </summary>
        public string TraderAccount { get; set; }
        public string TraderId { get; set; }
        public string ExchangeType { get; set; }
        public string FutuCode { get; set; }
        public char SortDirection { get; set; }
        public int RequestNum { get; set; }
        public string PositionStr { get; set; }
        public char RetransType { get; set; }
        public int BusinessSerialNo { get; set; }
        public string PtcombiNo { get; set; }
        /// <summary>
        /// Computed again on every read from the current Password and not cached. Password must
        /// therefore be set before InitParams runs.
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }
        /// <summary>
        /// Fixed function number that tells the server which operation this packet requests.
        /// </summary>
        public int FunctionID { get { return 8106002; } }

        /// <summary>
        /// Declares the fields first and then appends the values. The values are matched to the
        /// fields by position only. The t2 argument is not read here.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
           // Every field is declared with the same size arguments; only the name and type differ.
           packer.AddField("op_branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
           packer.AddField("op_entrust_way", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
           packer.AddField("op_station", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
           packer.AddField("operator_no", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
           packer.AddField("operator_kind", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
           // Declared TYPE_RAW because the value supplied for it is the encoded byte array from
           // Pwd.
           packer.AddField("password", Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
           packer.AddField("user_token", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
           packer.AddField("branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
           packer.AddField("sum_account", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
           packer.AddField("trader_id", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
           packer.AddField("exchange_type", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
           packer.AddField("futu_code", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
           packer.AddField("sort_direction", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
           packer.AddField("request_num", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
           packer.AddField("position_str", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
           packer.AddField("retrans_type", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
           packer.AddField("business_serial_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
           packer.AddField("ptcombi_no", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // This order must mirror the field declarations exactly. For example, swapping the
            // BranchNo and TraderAccount lines would put an int into the string field sum_account.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(OperatorNo);
            packer.AddValue(OperatorKind);
            // Adds the encoded Pwd bytes rather than the plain Password string.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(BranchNo);
            packer.AddValue(TraderAccount);
            packer.AddValue(TraderId);
            packer.AddValue(ExchangeType);
            packer.AddValue(FutuCode);
            packer.AddValue(SortDirection);
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
            packer.AddValue(RetransType);
            packer.AddValue(BusinessSerialNo);
            // Fills ptcombi_no, the 18th and last declared field.
            packer.AddValue(PtcombiNo);
        }
    }
}
