/*
 * Builds the request for function 8021007, whose summary calls it an unlock trade. InitParams
 * declares twelve typed fields on the supplied packer, then appends the current property values in
 * the same sequence as one record. Because values are read at that moment, the properties must be
 * set before InitParams runs.
 */
using Prironor.Log;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Response;
using System.Runtime.CompilerServices;

using dm20120928 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef;
using dm20130409 = sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 解锁交易解锁交易
    /// </summary>
    public partial class Req8021007 : IApiReq
    {
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Each AddValue below pairs with the declaration at the same position, so adding,
            // removing or reordering a field needs the identical change to the values.
            packer.AddField(dm20120928.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(dm20120928.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(dm20120928.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(dm20120928.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(dm20120928.zgnUYztRHj2(2080), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared TYPE_RAW because the matching value is the byte array from Pwd, not the
            // Password string.
            packer.AddField(dm20120928.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(dm20120928.zgnUYztRHj2(23808), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(dm20120928.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(dm20120928.zgnUYztRHj2(19934), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(dm20120928.zgnUYztRHj2(1004), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(dm20120928.zgnUYztRHj2(3888), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(dm20120928.zgnUYztRHj2(19958), T2PackerFieldType.TYPE_INT, 16000000, 4);

            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(OperatorNo);
            // Each read of Pwd converts Password with Tool.PwdString2Byte and encodes the result
            // with Crypto.EncodeExCSharp; Password itself is not added here.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(ModelCode);
            packer.AddValue(ExchangeType);
            packer.AddValue(StockCodeReset);
            packer.AddValue(Amount);
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public Req8021007()
        {

            //[Entry]
            dm20130409.l7ZQNcqzllceq();
        }
    }
}
