/*
 * Builds the outgoing packet for function 338310 from eighteen settable values. Callers assign the
 * properties and then pass a packer to InitParams. InitParams first declares all eighteen fields
 * by name and type, then appends one value per field in the same order, which gives a single row.
 * The password is never written as text: the Pwd property turns Password into bytes with
 * Tool.PwdString2Byte, passes them through Crypto.EncodeExCSharp, and that result fills the one
 * raw field. RequestID and FunctionID are exposed but are not written into the packet.
 */
namespace Prironor.Api.Ufx.Request
{
    using Comm;
    using Extend;
    using Impl;
    using System.Runtime.CompilerServices;
    using T2Conn;

    /// <summary>
    /// Every property below is a plain get and set over its private field, with no checks, so any
    /// value a caller assigns is packed exactly as it stands.
    /// </summary>
    public class Req338310 : IApiReq
    {
        /// <summary>
        /// InitParams never packs requestId, so setting RequestID does not change the packet
        /// contents.
        /// </summary>
        private int requestId;
        private int opBranchNo;
        private char opEntrustWay;
        private string opStation;
        private int branchNo;
        private string clientId;
        private string fundAccount;
        /// <summary>
        /// Stays in plain text on the object. Only the encoded bytes from Pwd go into the packet.
        /// </summary>
        private string password;
        /// <summary>
        /// Packed as a CHAR field right after the raw password bytes. If it is left unset, it goes
        /// out as '\0', the char default.
        /// </summary>
        private char passwordType;
        private string userToken;
        /// <summary>
        /// Along with sortDirection, this is packed as a single CHAR. An unset value goes out as
        /// '\0'.
        /// </summary>
        private char queryDirection;
        private char sortDirection;
        private int quoteNo;
        private string futuresAccount;
        private string futuExchType;
        private string futuCode;
        private string enQuoteStatus;
        /// <summary>
        /// Packed as the 17th field, an INT. If it is never assigned, 0 is sent.
        /// </summary>
        private int requestNum;
        /// <summary>
        /// Packed last, as a string. The 338313 request ends with a string field built from the
        /// same lookup argument, 5758.
        /// </summary>
        private string positionStr;

        public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.requestId;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.requestId = value;
        }

        public int OpBranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.opBranchNo;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.opBranchNo = value;
        }

        public char OpEntrustWay
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.opEntrustWay;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.opEntrustWay = value;
        }

        public string OpStation
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.opStation;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.opStation = value;
        }

        public int BranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.branchNo;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.branchNo = value;
        }

        public string ClientId
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.clientId;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.clientId = value;
        }

        public string FundAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.fundAccount;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.fundAccount = value;
        }

        public string Password
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.password;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.password = value;
        }

        public char PasswordType
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.passwordType;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.passwordType = value;
        }

        public string UserToken
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.userToken;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.userToken = value;
        }

        public char QueryDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.queryDirection;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.queryDirection = value;
        }

        public char SortDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.sortDirection;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.sortDirection = value;
        }

        public int QuoteNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.quoteNo;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.quoteNo = value;
        }

        public string FuturesAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.futuresAccount;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.futuresAccount = value;
        }

        public string FutuExchType
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.futuExchType;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.futuExchType = value;
        }

        public string FutuCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.futuCode;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.futuCode = value;
        }

        public string EnQuoteStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.enQuoteStatus;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.enQuoteStatus = value;
        }

        public int RequestNum
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.requestNum;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.requestNum = value;
        }

        public string PositionStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.positionStr;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.positionStr = value;
        }

        /// <summary>
        /// Recomputed on every read, with no caching. A change to Password is therefore picked up
        /// by the next InitParams call without any further step.
        /// </summary>
        public byte[] Pwd =>
            Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));

        /// <summary>
        /// The constructor only makes one static call and sets no fields. Until the properties are
        /// assigned, ints are 0, chars are '\0' and strings are null, and those defaults are what
        /// InitParams would pack.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req338310()
        {
            sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
        }

        /// <summary>
        /// A fixed constant that comes from no field or setting.
        /// </summary>
        public int FunctionID =>
            338310;

        /// <summary>
        /// Field declarations and values must match in count, order and type. Here there are
        /// eighteen of each, and AddValue is called with an int, a char, a string or byte[] to
        /// match each declared INT, CHAR, STRING or RAW field. The t2 argument is optional and may
        /// be omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Each local only carries one field type into the AddField call that follows its
            // assignment.
            T2PackerFieldType typed;
            T2PackerFieldType typed2;
            T2PackerFieldType typed3;
            T2PackerFieldType typed4;
            T2PackerFieldType typed5;
            T2PackerFieldType typed6;
            T2PackerFieldType typed7;
            T2PackerFieldType typed8;
            T2PackerFieldType typed9;
            T2PackerFieldType typed10;
            T2PackerFieldType typed11;
            T2PackerFieldType typed12;
            T2PackerFieldType typed13;
            T2PackerFieldType typed14;
            T2PackerFieldType typed15;
            T2PackerFieldType typed16;
            T2PackerFieldType typed17;
            T2PackerFieldType typed18;
            // Each field name comes from zgnUYztRHj2 with a numeric argument. All three requests
            // pass 23780, 18858 and 11078 for their first three fields, so those names match
            // across them.
            string key = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780);
            typed = Comm.T2PackerFieldType.TYPE_INT;
            // Every field in all three requests passes the same two trailing arguments, 16000000
            // and 4. Only the name and the type vary.
            packer.AddField(key, typed, 16000000, 4);
            string str2 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858);
            typed2 = Comm.T2PackerFieldType.TYPE_CHAR;
            packer.AddField(str2, typed2, 16000000, 4);
            string str3 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078);
            typed3 = Comm.T2PackerFieldType.TYPE_STRING;
            packer.AddField(str3, typed3, 16000000, 4);
            string str4 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906);
            typed4 = Comm.T2PackerFieldType.TYPE_INT;
            packer.AddField(str4, typed4, 16000000, 4);
            string str5 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(9286);
            typed5 = Comm.T2PackerFieldType.TYPE_STRING;
            packer.AddField(str5, typed5, 16000000, 4);
            string str6 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(928);
            typed6 = Comm.T2PackerFieldType.TYPE_STRING;
            packer.AddField(str6, typed6, 16000000, 4);
            string str7 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838);
            // The only RAW field. It lines up with the byte[] from Pwd, which is the 7th value
            // added below.
            typed7 = Comm.T2PackerFieldType.TYPE_RAW;
            packer.AddField(str7, typed7, 16000000, 4);
            string str8 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23808);
            typed8 = Comm.T2PackerFieldType.TYPE_CHAR;
            packer.AddField(str8, typed8, 16000000, 4);
            string str9 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502);
            typed9 = Comm.T2PackerFieldType.TYPE_STRING;
            packer.AddField(str9, typed9, 16000000, 4);
            string str10 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(25174);
            typed10 = Comm.T2PackerFieldType.TYPE_CHAR;
            packer.AddField(str10, typed10, 16000000, 4);
            string str11 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23982);
            typed11 = Comm.T2PackerFieldType.TYPE_CHAR;
            packer.AddField(str11, typed11, 16000000, 4);
            string str12 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13488);
            typed12 = Comm.T2PackerFieldType.TYPE_INT;
            packer.AddField(str12, typed12, 16000000, 4);
            string str13 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(10602);
            typed13 = Comm.T2PackerFieldType.TYPE_STRING;
            packer.AddField(str13, typed13, 16000000, 4);
            string str14 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5820);
            typed14 = Comm.T2PackerFieldType.TYPE_STRING;
            packer.AddField(str14, typed14, 16000000, 4);
            // The field names use arguments 5820 for the exchange type and 5758 for the position
            // string. The same numbers appear for those fields in 338313 and 338314.
            string str15 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3234);
            typed15 = Comm.T2PackerFieldType.TYPE_STRING;
            packer.AddField(str15, typed15, 16000000, 4);
            string str16 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(25386);
            typed16 = Comm.T2PackerFieldType.TYPE_STRING;
            packer.AddField(str16, typed16, 16000000, 4);
            string str17 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23956);
            typed17 = Comm.T2PackerFieldType.TYPE_INT;
            packer.AddField(str17, typed17, 16000000, 4);
            string str18 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758);
            typed18 = Comm.T2PackerFieldType.TYPE_STRING;
            packer.AddField(str18, typed18, 16000000, 4);
            // Values begin only after all eighteen fields are declared. Each AddValue fills the
            // next field in declaration order, so moving a value line here without moving its
            // AddField line would put the value under the wrong name and type.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            // Reading Pwd here runs the encoding at the moment of packing.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.QueryDirection);
            packer.AddValue(this.SortDirection);
            packer.AddValue(this.QuoteNo);
            packer.AddValue(this.FuturesAccount);
            packer.AddValue(this.FutuExchType);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.EnQuoteStatus);
            packer.AddValue(this.RequestNum);
            // The 18th value closes the row. No further row is started.
            packer.AddValue(this.PositionStr);
        }
    }
}
