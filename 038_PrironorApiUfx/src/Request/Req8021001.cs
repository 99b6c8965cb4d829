/*
 * Describes one request for function 8021001 and writes it into a T2 packer: callers set the
 * properties, then InitParams declares eleven fields and appends one value per field. The password
 * travels only in derived form, through the Pwd property, which re-encodes Password each time it
 * is read.
 */
using System.Runtime.CompilerServices;

using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    public class Req8021001 : Prironor.Api.Ufx.T2Conn.IApiReq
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
        public string ModelName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public char PowerType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string Remark { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// Computed on every read rather than stored, so changing Password before InitParams runs
        /// changes what gets packed; the plain string is turned into bytes by Tool.PwdString2Byte
        /// and then passed through Crypto.EncodeExCSharp.
        /// </summary>
        public byte[] Pwd { [MethodImpl(MethodImplOptions.NoInlining)] get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }
        /// <summary>
        /// Fixed per class and not among the fields that InitParams writes, unlike the settable
        /// properties.
        /// </summary>
        public int FunctionID { [MethodImpl(MethodImplOptions.NoInlining)] get { return 8021001; } }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Field declarations come first, and the AddValue calls below follow them one for one
            // in the same order, so a new field needs its value added at the matching position.
            packer.AddField("254", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("1000", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("1001", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("2", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("1018", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared as raw because its value is the encoded byte array from Pwd, not the
            // Password string.
            packer.AddField("130", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("1116", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("7006", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("2037", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("1112", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("7004", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Eleven values for the eleven fields above: ints for the two int fields, chars for
            // the three char fields, strings for the five string fields, and the byte array for
            // the raw field.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(OperatorNo);
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(ModelName);
            packer.AddValue(PowerType);
            packer.AddValue(Remark);
        }
    }
}
