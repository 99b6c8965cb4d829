/*
 * Builds the request for function 6111005. InitParams declares nine outer fields and fills the
 * first eight by position from the properties, using the encoded Pwd in place of the plain
 * password. The ninth field, raw "26152", holds the buffer of a sub-packer borrowed from the data
 * handler. That sub-packer has one six-column row for each UfxEntrustParam in EntrustClob.
 */
using System.Collections.Generic;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Log;
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    public class Req6111005 : IApiReq
    {


        private int _RequestID;
        private int _OpBranchNo;
        private char _OpEntrustWay;
        private string _OpStation;
        private int _BranchNo;
        private string _OperatorNo;
        private string _Password;
        private char _PasswordType;
        private string _UserToken;
        /// <summary>
        /// Holds the item rows. It starts as an empty list in the constructor, and if a caller
        /// assigns null, InitParams skips the sub-packer.
        /// </summary>
        private List<UfxEntrustParam> _EntrustClob;

public int RequestID
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get { return _RequestID;}
    [MethodImpl(MethodImplOptions.NoInlining)]
    set { _RequestID = value ;}
}

public int OpBranchNo
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get { return _OpBranchNo;}
    [MethodImpl(MethodImplOptions.NoInlining)]
    set { _OpBranchNo = value ;}
}

public char OpEntrustWay
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get { return _OpEntrustWay;}
    [MethodImpl(MethodImplOptions.NoInlining)]
    set { _OpEntrustWay = value ;}
}

public string OpStation
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get { return _OpStation;}
    [MethodImpl(MethodImplOptions.NoInlining)]
    set { _OpStation = value ;}
}

public int BranchNo
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get { return _BranchNo;}
    [MethodImpl(MethodImplOptions.NoInlining)]
    set { _BranchNo = value ;}
}

public string OperatorNo
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get { return _OperatorNo;}
    [MethodImpl(MethodImplOptions.NoInlining)]
    set { _OperatorNo = value ;}
}

public string Password
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get { return _Password;}
    [MethodImpl(MethodImplOptions.NoInlining)]
    set { _Password = value ;}
}

public char PasswordType
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get { return _PasswordType;}
    [MethodImpl(MethodImplOptions.NoInlining)]
    set { _PasswordType = value ;}
}

public string UserToken
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get { return _UserToken;}
    [MethodImpl(MethodImplOptions.NoInlining)]
    set { _UserToken = value ;}
}


public List<UfxEntrustParam> EntrustClob
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get { return _EntrustClob; }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set { _EntrustClob = value; }
}
/// <summary>
/// Recomputed on each read: Tool.PwdString2Byte converts Password to bytes, and
/// Crypto.EncodeExCSharp encodes them, so the result always reflects the current Password.
/// </summary>
public byte[] Pwd
{
[MethodImpl(MethodImplOptions.NoInlining)]
get
{
return Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte
(Password));
}
}

        /// <summary>
        /// Always returns 6111005, the number this request reports through IApiReq.
        /// </summary>
        public int FunctionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 6111005; } 
        }
        /// <summary>
        /// Field declarations come first, because each AddValue below fills the next declared field
        /// in order. When t2 is omitted, or EntrustClob is null, field "26152" is declared but gets
        /// no value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("23780", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("18858", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("11078", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("906", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("2080", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("23838", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("23808", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("8502", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("26152", T2PackerFieldType.TYPE_RAW, 16000000, 4);

            // These eight values pair with the first eight fields in order: OpBranchNo goes to
            // "23780", BranchNo to "906", Pwd to raw "23838", and UserToken to "8502". Reordering
            // either list misaligns every later value.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(OperatorNo);
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);

            // The sub-packer comes from t2 and its rows from EntrustClob, so both must be
            // non-null.
            if (t2 != null && EntrustClob != null)
            {
                IT2Packer subpacker = t2.GetT2Packer();
                subpacker.BeginPack();
                // Declares six columns, with "1262" as the only integer column. Each item adds its
                // six values in this same order, TradeUnit first and PropAuditOperatorNo last, and
                // an empty list yields headers with no rows.
                subpacker.AddField("2106", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                subpacker.AddField("1004", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                subpacker.AddField("2208", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                subpacker.AddField("1262", T2PackerFieldType.TYPE_INT, 16000000, 4);
                subpacker.AddField("25986", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                subpacker.AddField("26034", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                foreach (UfxEntrustParam item in EntrustClob)
                {
                    subpacker.AddValue(item.TradeUnit);
                    subpacker.AddValue(item.ExchangeType);
                    subpacker.AddValue(item.EntrustReference);
                    subpacker.AddValue(item.EntrustNo);
                    subpacker.AddValue(item.PropAuditOpStation);
                    subpacker.AddValue(item.PropAuditOperatorNo);
                }
                // The sub-packer's buffer is read after EndPack and before ReleaseT2Packer returns
                // the sub-packer to t2.
                subpacker.EndPack();
                packer.AddValue(subpacker.PackerBuffer);
                t2.ReleaseT2Packer(subpacker);
            }
        }
        /// <summary>
        /// Creating the list here means a request left unchanged still packs an empty sub-packer
        /// whenever a data handler is supplied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req6111005()
        {
            // Constructor
                _EntrustClob = new List<UfxEntrustParam>();
        }

    }
}
