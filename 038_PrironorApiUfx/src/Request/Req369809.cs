/*
 * Holds the inputs for request 369809 as settable properties and writes them into an IT2Packer
 * when InitParams is called. A caller sets the properties first. InitParams then declares eleven
 * typed fields and adds eleven values in the same order, so the packed values are whatever the
 * properties hold at that moment. The password string is not packed as given: Pwd turns it into
 * bytes, passes them through Crypto.EncodeExCSharp, and that byte array fills the single TYPE_RAW
 * field. RequestID is kept on the object but InitParams does not write it.
 */
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Each backing field below is reached only through its property, and InitParams reads the
    /// properties rather than the fields, so any logic later added to a getter also changes what
    /// gets packed.
    /// </summary>
    public class Req369809 : Prironor.Api.Ufx.T2Conn.IApiReq
    {
        /// <summary>
        /// Stored and returned by RequestID only; InitParams packs the other eleven values, and the
        /// password only in encoded form.
        /// </summary>
        private int requestId;
        private int opBranchNo;
        private char opEntrustWay;
        private string opStation;
        private int branchNo;
        private string operatorNo;
        private string password;
        private char passwordType;
        private string userToken;
        private string combiNo;
        private int requestNum;
        private string positionStr;
        public int RequestID
        {
            // Every accessor in this class has NoInlining, so the JIT compiles each one as a real
            // call instead of inlining the field read or write.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.requestId;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.requestId = value;
        }
        public int OpBranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.opBranchNo;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.opBranchNo = value;
        }
        public char OpEntrustWay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.opEntrustWay;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.opEntrustWay = value;
        }
        public string OpStation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.opStation;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.opStation = value;
        }
        public int BranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.branchNo;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.branchNo = value;
        }
        public string OperatorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.operatorNo;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.operatorNo = value;
        }
        public string Password
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.password;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.password = value;
        }
        public char PasswordType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.passwordType;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.passwordType = value;
        }
        public string UserToken
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.userToken;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.userToken = value;
        }
        public string CombiNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.combiNo;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.combiNo = value;
        }
        public int RequestNum
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.requestNum;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.requestNum = value;
        }
        public string PositionStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.positionStr;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.positionStr = value;
        }
        /// <summary>
        /// Has no backing field and no setter: each read converts the current Password with
        /// Tool.PwdString2Byte and passes those bytes to Crypto.EncodeExCSharp, so a change to
        /// Password shows up on the next read.
        /// </summary>
        public byte[] Pwd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(this.Password));
        }
        /// <summary>
        /// Fixed per class, with no setter, so every instance reports the same number, which
        /// matches the digits in the class name.
        /// </summary>
        public int FunctionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 369809;
        }
        /// <summary>
        /// All AddField calls come before any AddValue call, so the whole field layout is declared
        /// before the values are appended; t2 is optional and defaults to null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(Prironor.Api.Ufx.Comm.IT2Packer packer, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
        {
            // Each field here takes the same two trailing numeric arguments. The declared types,
            // in order, are INT, CHAR, STRING, INT, STRING, RAW, CHAR, STRING, STRING, INT,
            // STRING, and they line up by position with the property types added below.
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2080), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The sixth field is the only TYPE_RAW one, and the sixth value added is the byte
            // array from Pwd.
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23808), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2320), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23956), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Values follow the same order as the fields above, so the first AddValue fills the
            // first declared field. Moving one line without its partner would pair a value with a
            // slot of another type, for example an int with the CHAR slot.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.OperatorNo);
            // Reading Pwd here runs the encoding at pack time, on whatever Password holds now.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.CombiNo);
            // RequestNum and PositionStr go last, into the tenth (INT) and eleventh (STRING)
            // fields.
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);
        }
    }
}
