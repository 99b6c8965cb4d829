/*
 * Builds one request for function 339300 from settable properties and writes it into an IT2Packer.
 * InitParams first declares eighteen named, typed fields, then appends one row of eighteen values
 * in the same order, so the packer pairs each value with the field at the same position. Password
 * is never packed as text; its encoded byte form from Pwd fills the single raw field. RequestID
 * and FunctionID are not written by InitParams.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
namespace Prironor.Api.Ufx.Request
{
    public class Req339300 : IApiReq
    {

        public int RequestID
        {
            get; set;
        }
        public int OpBranchNo
        {
            get; set;
        }
        public int BranchNo
        {
            get; set;
        }
        public int StartDate
        {
            get; set;
        }
        public int EndDate
        {
            get; set;
        }
        /// <summary>
        /// Read-only and fixed at 339300, so every instance of this class targets the same function
        /// number.
        /// </summary>
        public int FunctionID
        {
            get { return 339300; }
        }
        public char OpEntrustWay
        {
            get; set;
        }
        public char PasswordType
        {
            get; set;
        }
        public char DeliverType
        {
            get; set;
        }
        public int RequestNum
        {
            get; set;
        }
        public string OpStation
        {
            get; set;
        }
        public string ClientId
        {
            get; set;
        }
        public string FundAccount
        {
            get; set;
        }
        public string Password
        {
            get; set;
        }
        public string UserToken
        {
            get; set;
        }
        public string ExchangeType
        {
            get; set;
        }
        public string StockAccount
        {
            get; set;
        }
        public string StockCode
        {
            get; set;
        }
        public string MoneyType
        {
            get; set;
        }
        public string PositionStr
        {
            get; set;
        }

        /// <summary>
        /// Recomputed on every read: Password is turned into bytes by Tool.PwdString2Byte and the
        /// result passed through Crypto.EncodeExCSharp. Nothing is cached, so changing Password
        /// changes what the next InitParams packs.
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }
        /// <summary>
        /// All AddField calls come before any AddValue call. The position and type of each field
        /// must match the value sequence below. For example, the seventh field is TYPE_RAW and the
        /// seventh value is the Pwd byte array. Inserting or moving a field without moving its
        /// value shifts every later value into the wrong column.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Each field name is fetched by integer key from
            // A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2. Every field passes the same two
            // trailing arguments, 16000000 and 4.
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(9286), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(928), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared TYPE_RAW rather than TYPE_STRING because its value is the byte array from
            // Pwd.
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23808), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24868), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23882), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(25758), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1004), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11248), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1114), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2544), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23956), T2PackerFieldType.TYPE_INT, 16000000, 4);

            // The row holds five INT values (OpBranchNo, BranchNo, StartDate, EndDate,
            // RequestNum), three char values, one byte array and nine strings, each lined up with
            // the field declared at the same index.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // Reading Pwd here runs the encoding, so Password must already hold its final value
            // when InitParams is called.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(StartDate);
            packer.AddValue(EndDate);
            packer.AddValue(DeliverType);
            packer.AddValue(ExchangeType);
            packer.AddValue(StockAccount);
            packer.AddValue(StockCode);
            packer.AddValue(MoneyType);
            packer.AddValue(PositionStr);
            // RequestNum fills the last TYPE_INT field; RequestID has no field and is not sent.
            packer.AddValue(RequestNum);
        }
    }
}
