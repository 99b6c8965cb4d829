/*
 * Builds the wire request for function 6411501 from a mutable object whose properties a caller
 * fills in first. InitParams then writes a schema of 24 named, typed fields into the given packer,
 * followed by 24 values read from the properties in the same order. The password is never packed
 * as text: it goes through the Pwd getter, which converts and encodes it into bytes. RequestID is
 * stored on the object, but InitParams does not write it into the packer. Values are read only
 * when InitParams runs, so every property must be set before that call.
 */
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Request type for the IApiReq contract, exposing a fixed FunctionID and InitParams; one
    /// instance carries one set of query parameters into one packer.
    /// </summary>
    public class Req6411501 : Prironor.Api.Ufx.T2Conn.IApiReq
    {
        /// <summary>
        /// Held only for the caller; unlike the other 24 backing fields it has no matching packer
        /// field or value in InitParams.
        /// </summary>
        private int requestId;
        private int opBranchNo;
        private char opEntrustWay;
        private string opStation;
        private string operatorNo;
        private char roleType;
        /// <summary>
        /// Holds the password as plain text; only its encoded byte form (from Pwd) reaches the
        /// packer.
        /// </summary>
        private string password;
        private string userToken;
        private string ptinvestAccount;
        private int branchNo;
        private string tradeUnit;
        private string exchangeType;
        private string futuCode;
        private string enEntrustStatus;
        private char sortDirection;
        private int batchNo;
        private int entrustNo;
        private char entrustType;
        private int requestNum;
        private string positionStr;
        private int directNo;
        private char retransType;
        private int entrustSerialNo;
        private string combiNo;
        private char futuProductType;


        /// <summary>
        /// Settable and readable, but InitParams never reads it, so changing it does not alter the
        /// packed request body.
        /// </summary>
        public int RequestID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return requestId; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { requestId = value; }
        }
        public int OpBranchNo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return opBranchNo; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { opBranchNo = value; }
        }
        public char OpEntrustWay
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return opEntrustWay; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { opEntrustWay = value; }
        }
        public string OpStation
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return opStation; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { opStation = value; }
        }
        public string OperatorNo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return operatorNo; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { operatorNo = value; }
        }
        public char RoleType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return roleType; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { roleType = value; }
        }
        /// <summary>
        /// Read by Pwd rather than by InitParams directly, so whatever is set here is converted and
        /// encoded before packing.
        /// </summary>
        public string Password
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return password; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { password = value; }
        }
        public string UserToken
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return userToken; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { userToken = value; }
        }
        /// <summary>
        /// Packed under "ptinvest_account" in the fourth slot, ahead of BranchNo, although it is
        /// declared after them here.
        /// </summary>
        public string PtinvestAccount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ptinvestAccount; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { ptinvestAccount = value; }
        }
        public int BranchNo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return branchNo; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { branchNo = value; }
        }
        public string TradeUnit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return tradeUnit; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { tradeUnit = value; }
        }
        public string ExchangeType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return exchangeType; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { exchangeType = value; }
        }
        public string FutuCode
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return futuCode; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { futuCode = value; }
        }
        public string EnEntrustStatus
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return enEntrustStatus; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { enEntrustStatus = value; }
        }
        public char SortDirection
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return sortDirection; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { sortDirection = value; }
        }
        public int BatchNo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return batchNo; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { batchNo = value; }
        }
        public int EntrustNo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return entrustNo; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { entrustNo = value; }
        }
        public char EntrustType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return entrustType; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { entrustType = value; }
        }
        /// <summary>
        /// Packed as the int field "request_num" in the eighteenth slot.
        /// </summary>
        public int RequestNum
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return requestNum; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { requestNum = value; }
        }
        /// <summary>
        /// Packed as the string field "position_str" right after request_num.
        /// </summary>
        public string PositionStr
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return positionStr; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { positionStr = value; }
        }
        public int DirectNo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return directNo; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { directNo = value; }
        }
        public char RetransType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return retransType; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { retransType = value; }
        }
        public int EntrustSerialNo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return entrustSerialNo; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { entrustSerialNo = value; }
        }
        public string CombiNo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return combiNo; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { combiNo = value; }
        }
        public char FutuProductType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return futuProductType; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { futuProductType = value; }
        }

        /// <summary>
        /// Computed on every read: Password goes through Tool.PwdString2Byte, and the result
        /// through Crypto.EncodeExCSharp. Nothing is cached, so a later change to Password shows up
        /// the next time Pwd is read.
        /// </summary>
        public byte[] Pwd
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password)); }
        }

        /// <summary>
        /// Sets nothing, so any property the caller skips is packed at its default: 0 for ints,
        /// '\0' for chars and null for strings.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Req6411501()
        {

        }
        /// <summary>
        /// Constant that equals the number in the class name; it identifies which service function
        /// the packed fields belong to.
        /// </summary>
        public int FunctionID { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return 6411501; } }



        /// <summary>
        /// Two passes over the packer: first every AddField call declares the schema, then every
        /// AddValue call supplies the data. All fields are declared before any value is added, and
        /// each value is matched to a field by position, not by name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitParams(Prironor.Api.Ufx.Comm.IT2Packer packer, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
        {
            // Each declared type matches the C# type of the property packed in the same slot:
            // TYPE_INT for int, TYPE_CHAR for char, TYPE_STRING for string and TYPE_RAW for the
            // byte array.
            packer.AddField("op_branch_no", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // From here the field order departs from the order of the property declarations:
            // ptinvest_account comes before branch_no, and operator_no comes after trade_unit. The
            // AddValue calls below copy this packer order, not the property order.
            packer.AddField("ptinvest_account", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared as raw bytes, not as a string, because the value packed in this eighth slot
            // is the encoded byte array from Pwd.
            packer.AddField("password", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("role_type", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // entrust_no is eleventh here, before exchange_type, even though EntrustNo is declared
            // later among the properties. Moving this line without moving its AddValue would pair
            // a field with the wrong value.
            packer.AddField("entrust_no", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("exchange_type", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("en_entrust_status", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("sort_direction", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("batch_no", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("entrust_type", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("request_num", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("direct_no", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("retrans_type", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("entrust_serial_no", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("combi_no", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // futu_product_type is the 24th and last field; any field added after it needs its
            // value added after FutuProductType as well.
            packer.AddField("futu_product_type", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // Values must follow the field list above one for one. There are 24 fields and 24
            // values, and the Nth value fills the Nth field.
            packer.AddValue(OpBranchNo);
            // Second slot, so it fills "op_entrust_way"; likewise OpStation below fills the third
            // slot, "op_station".
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            // Follows the field order, not the property order, so PtinvestAccount goes before
            // BranchNo.
            packer.AddValue(PtinvestAccount);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            // Seventh slot, "operator_no", placed after TradeUnit to match the field list rather
            // than its place among the properties.
            packer.AddValue(OperatorNo);
            // Reading Pwd here triggers the conversion and encoding, so the bytes reflect Password
            // as it is at the moment InitParams runs.
            packer.AddValue(Pwd);
            // Ninth slot, "role_type", a char field that comes right after the raw password.
            packer.AddValue(RoleType);
            packer.AddValue(UserToken);
            // Eleventh slot, pairing EntrustNo with "entrust_no" as declared above.
            packer.AddValue(EntrustNo);
            packer.AddValue(ExchangeType);
            packer.AddValue(FutuCode);
            packer.AddValue(EnEntrustStatus);
            packer.AddValue(SortDirection);
            packer.AddValue(BatchNo);
            // Seventeenth slot, "entrust_type", which comes after batch_no in the field list.
            packer.AddValue(EntrustType);
            // Eighteenth slot, so RequestNum fills "request_num"; PositionStr follows in slot
            // nineteen.
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
            packer.AddValue(DirectNo);
            // Twenty-first slot, "retrans_type", a char; DirectNo just before it fills the int
            // field "direct_no".
            packer.AddValue(RetransType);
            packer.AddValue(EntrustSerialNo);
            packer.AddValue(CombiNo);
            // The 24th value closes the list; the packer now holds exactly one value for each
            // declared field.
            packer.AddValue(FutuProductType);
        }

    }
}
