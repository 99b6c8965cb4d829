/*
 * Builds the input for function 8106001 as a set of settable properties and writes them into an
 * IT2Packer. InitParams first declares twenty-nine fields with their names and types, then appends
 * one value per field in the same order, so the packer gets a single row whose columns line up by
 * position. The password is kept as text in Password and only turned into bytes when Pwd is read
 * during packing. RequestID and Password are not themselves packed.
 */
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Each instance carries the inputs for one call and nothing is validated here: unset string
    /// properties stay null, and unset int and char properties stay 0 and '\0' when packed.
    /// </summary>
    public class Req8106001 : IApiReq
    {
        /// <summary>
        /// NoInlining stops the JIT from inlining this method into its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The AddField calls fix each column's name, type and position, and each one is
            // matched by the AddValue at the same position below. Adding, removing or moving a
            // field means editing both lists together, or values land under the wrong names.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("role_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // pwd is declared as raw bytes, which matches the byte[] from Pwd rather than the
            // Password string.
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
            packer.AddField("en_entrust_status", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("entrust_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("direct_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("arbit_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("weave_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("retrans_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("entrust_serial_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("ptcombi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("init_date", T2PackerFieldType.TYPE_INT, 16000000, 4);

            // Values go in declaration order: OpBranchNo fills op_branch_no, OpEntrustWay fills
            // op_entrust_way, and so on down to InitDate filling init_date.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(OperatorNo);
            packer.AddValue(RoleType);
            // Reading Pwd runs the encoding at this point, so the packed bytes reflect Password as
            // it stands when InitParams is called.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(TraderId);
            packer.AddValue(ProdAccount);
            packer.AddValue(BrokerId);
            packer.AddValue(AccessPlatType);
            packer.AddValue(FundAccount);
            packer.AddValue(ExchangeType);
            packer.AddValue(FutuCode);
            packer.AddValue(EnEntrustStatus);
            packer.AddValue(SortDirection);
            packer.AddValue(EntrustNo);
            packer.AddValue(EntrustType);
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
            packer.AddValue(DirectNo);
            packer.AddValue(ArbitCode);
            packer.AddValue(WeaveType);
            packer.AddValue(RetransType);
            packer.AddValue(EntrustSerialNo);
            packer.AddValue(PtcombiNo);
            packer.AddValue(InitDate);
        }


        /// <summary>
        /// RequestID is not among the packed fields and is only carried on the object.
        /// </summary>
        public int RequestID { get; set; }

        public int OpBranchNo { get; set; }

        public char OpEntrustWay { get; set; }

        public string OpStation { get; set; }

        public string OperatorNo { get; set; }

        public char RoleType { get; set; }

        /// <summary>
        /// Holds the plain text and is never packed directly, only through Pwd.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Computed on every read and never cached: Password is first converted to bytes by
        /// Tool.PwdString2Byte, and that result is then passed through Crypto.EncodeExCSharp.
        /// </summary>
        public byte[] Pwd { get { return Impl.Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(Password)); } }

        public string UserToken { get; set; }

        public int BranchNo { get; set; }

        public string TradeUnit { get; set; }

        public string TraderId { get; set; }

        public string ProdAccount { get; set; }

        public string BrokerId { get; set; }

        public char AccessPlatType { get; set; }

        public string FundAccount { get; set; }

        public string ExchangeType { get; set; }

        public string FutuCode { get; set; }

        public string EnEntrustStatus { get; set; }

        public char SortDirection { get; set; }

        public int EntrustNo { get; set; }

        public char EntrustType { get; set; }

        public int RequestNum { get; set; }

        public string PositionStr { get; set; }

        public int DirectNo { get; set; }

        public string ArbitCode { get; set; }

        public char WeaveType { get; set; }

        public char RetransType { get; set; }

        public int EntrustSerialNo { get; set; }

        public string PtcombiNo { get; set; }

        public int InitDate { get; set; }

        /// <summary>
        /// Fixed for the class, so every instance reports 8106001, the same number as in the class
        /// name.
        /// </summary>
        public int FunctionID { get { return 8106001; } }
    }
}
