/*
 * Builds the request for function 8021008, described as ordinary securities password verification.
 * InitParams declares nine typed fields on the packer, then appends the property values in that
 * same sequence. Its first eight fields match the 8021007 request in order and type, and a single
 * trading-account string takes the place of the rest.
 */
using Prironor.Log;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.T2Base;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Response;
using System.Runtime.CompilerServices;

using dm20120928 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef;
using dm20130409 = sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// key_L04664/40 最普通证券密码验证
    /// </summary>
    public partial class Req8021008 : IApiReq
    {
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Each AddValue pairs by position with these declarations, so the nine fields and nine
            // values must stay in matching order.
            packer.AddField(dm20120928.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(dm20120928.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(dm20120928.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(dm20120928.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(dm20120928.zgnUYztRHj2(2080), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // TYPE_RAW matches the encoded byte array from Pwd, which is built from Password
            // through Tool.PwdString2Byte and Crypto.EncodeExCSharp each time it is read.
            packer.AddField(dm20120928.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(dm20120928.zgnUYztRHj2(23808), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(dm20120928.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(dm20120928.zgnUYztRHj2(2458), T2PackerFieldType.TYPE_STRING, 16000000, 4);

            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(OperatorNo);
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(ProdAccount);
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public Req8021008()
        {

            //[Entry]
            dm20130409.l7ZQNcqzllceq();
        }
    }
}
