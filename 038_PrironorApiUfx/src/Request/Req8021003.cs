/*
 * Builds the packed parameters for request function 8021003. InitParams declares twelve typed
 * fields on the supplied packer, then appends one value per field in the same order, taken from
 * this object's properties. The caller fills the properties before calling InitParams. The
 * password is never packed as text; the Pwd getter turns it into encoded bytes at packing time.
 * RequestID and FunctionID are not written into the packer.
 */
namespace Prironor.Api.Ufx.Request
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.Extend;
    using Prironor.Api.Ufx.Impl;
    using Prironor.Api.Ufx.T2Conn;
    using System.Runtime.CompilerServices;

    public class Req8021003 : IApiReq
    {
        /// <summary>
        /// All field declarations come before any value, and the twelve AddValue calls follow the
        /// twelve AddField calls in the same order and kind. Changing one sequence without the
        /// other leaves names and values out of step.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Each field gets a name from the string lookup, a wire type and the same two size
            // arguments. The wire type must fit the property passed at the same position: int,
            // char, string, or byte[] for TYPE_RAW.
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT, 0xf42400, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR, 0xf42400, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 0xf42400, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT, 0xf42400, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2080), T2PackerFieldType.TYPE_STRING, 0xf42400, 4);
            // The sixth field is TYPE_RAW because its value is the byte array from Pwd, not a
            // string.
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW, 0xf42400, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23808), T2PackerFieldType.TYPE_CHAR, 0xf42400, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING, 0xf42400, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(19934), T2PackerFieldType.TYPE_STRING, 0xf42400, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(20030), T2PackerFieldType.TYPE_STRING, 0xf42400, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11062), T2PackerFieldType.TYPE_STRING, 0xf42400, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(19998), T2PackerFieldType.TYPE_STRING, 0xf42400, 4);
            // Values follow the field order exactly, from OpBranchNo for the first int field
            // through EnOperatorNo for the twelfth field.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.OperatorNo);
            // Reading Pwd here encodes Password at this moment, so Password must already be set
            // when InitParams runs.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.ModelCode);
            packer.AddValue(this.ModelName);
            packer.AddValue(this.Remark);
            packer.AddValue(this.EnOperatorNo);
        }

        public int RequestID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public int OpBranchNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public char OpEntrustWay { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string OpStation { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public int BranchNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string OperatorNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Plain-text password; only Pwd reads it, and it is never added to the packer itself.
        /// </summary>
        public string Password { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Computed on every read, with nothing cached. Tool.PwdString2Byte converts the text to
        /// bytes, and the result is passed through Crypto.EncodeExCSharp.
        /// </summary>
        public byte[] Pwd {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        public char PasswordType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string UserToken { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string ModelCode { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string ModelName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string Remark { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string EnOperatorNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Fixed function number 8021003 for this request type; it has no setter and is not one of
        /// the packed fields.
        /// </summary>
        public int FunctionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 8021003;
            }
        }
    }
}
