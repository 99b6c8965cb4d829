/*
 * Holds the inputs for request 6501000 as settable properties and writes them into an IT2Packer
 * when InitParams is called. It carries the same values as Req369809 plus a BatchNo, so InitParams
 * declares twelve typed fields and adds twelve values in matching order. The key arguments given
 * to zgnUYztRHj2 that also occur in Req369809 go with the same properties there. Their positions
 * differ, though: BatchNo sits fourth, CombiNo comes before OperatorNo, and UserToken comes before
 * PasswordType. As in Req369809, the password is packed only as the encoded byte array from Pwd,
 * and RequestID is not packed.
 */
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Properties are plain wrappers over the fields below; InitParams reads the properties, so
    /// what is packed always reflects their current values.
    /// </summary>
    public class Req6501000 : Prironor.Api.Ufx.T2Conn.IApiReq
    {
        /// <summary>
        /// Kept and returned by RequestID only; none of the twelve AddValue calls uses it.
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
        private int requestNum;
        private string positionStr;
        /// <summary>
        /// The only stored value with no counterpart in Req369809; it is packed fourth, between
        /// OpStation and BranchNo.
        /// </summary>
        private int batchNo;
        private string combiNo;
        public int RequestID
        {
            // Every accessor has NoInlining, so the JIT keeps each getter and setter as a separate
            // call.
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
        public int BatchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.batchNo;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.batchNo = value;
        }
        public string CombiNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.combiNo;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.combiNo = value;
        }
        /// <summary>
        /// Computed on every read and never stored: Password goes through Tool.PwdString2Byte and
        /// then Crypto.EncodeExCSharp, so it must be set before InitParams runs for the packed
        /// bytes to reflect it.
        /// </summary>
        public byte[] Pwd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(this.Password));
        }
        /// <summary>
        /// Fixed for the class and read-only, so every instance reports 6501000.
        /// </summary>
        public int FunctionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 6501000;
        }
        /// <summary>
        /// Declares all fields first and then appends all values; the two sequences must stay the
        /// same length and in the same order. The optional t2 argument defaults to null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(Prironor.Api.Ufx.Comm.IT2Packer packer, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
        {
            // Twelve fields are declared, each with the same two trailing numeric arguments. Their
            // types by position are INT, CHAR, STRING, INT, INT, STRING, STRING, RAW, STRING,
            // CHAR, INT, STRING.
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // This INT field, keyed 1492, has no counterpart in Req369809, and it lines up with
            // BatchNo in the value list.
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1492), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2320), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2080), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Eighth field, and the only raw one; it receives the byte array from Pwd, the eighth
            // value added.
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23808), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23956), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Each AddValue fills the field at the same position above. For example, the fourth
            // value, BatchNo (an int), lands in the fourth field, declared TYPE_INT. Inserting a
            // value without its matching field would shift every later value by one.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BatchNo);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.CombiNo);
            packer.AddValue(this.OperatorNo);
            // Pwd is evaluated here, so the encoding runs once per InitParams call.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            // PasswordType follows UserToken in this request, unlike Req369809, to match the tenth
            // field being TYPE_CHAR.
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);
        }
    }
}
