/*
 * Builds the request for function 8021002 the same way: the caller fills the properties, and
 * InitParams declares nine packer fields and then appends nine values in matching order. Its first
 * eight fields carry the same identifiers, types and properties as Req8021001; the last carries
 * ModelCode instead of that request's model name, power type and remark.
 */
using System.Runtime.CompilerServices;

using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    public class Req8021002 : Prironor.Api.Ufx.T2Conn.IApiReq
    {
        public int RequestID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int OpBranchNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public char OpEntrustWay { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string OpStation { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int BranchNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string OperatorNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string Password { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public char PasswordType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string UserToken { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string ModelCode { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// Re-derived from Password on each read, so the encoded bytes reflect the current password
        /// at the moment InitParams runs.
        /// </summary>
        public byte[] Pwd { [MethodImpl(MethodImplOptions.NoInlining)] get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }
        /// <summary>
        /// Fixed per class and not packed among the fields.
        /// </summary>
        public int FunctionID { [MethodImpl(MethodImplOptions.NoInlining)] get { return 8021002; } }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Order matters: the values added below are matched to these declarations position by
            // position, so inserting or reordering a field needs the same change in the AddValue
            // sequence.
            packer.AddField("254", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("1000", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("1001", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("2", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("1018", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Raw field that receives the encoded bytes from Pwd rather than the Password text.
            packer.AddField("130", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("1116", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("7006", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("2034", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(OperatorNo);
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            // Last value, paired with the string field 2034 declared last above.
            packer.AddValue(ModelCode);
        }
    }
}
