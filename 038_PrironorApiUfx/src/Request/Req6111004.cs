/*
 * Builds the request for function 6111004. Properties hold values set by the caller, and
 * InitParams writes them into a T2 packer. InitParams first declares fifteen named fields and then
 * appends values by position, so the nth AddValue fills the nth declared field. The password is
 * never packed as text: Pwd turns it into bytes and encodes them each time it is read. The basket
 * rows in EntrustClob are packed into a separate sub-packer borrowed from the data handler, and
 * that sub-packer's finished buffer becomes the last value of the outer packer.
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
    public class Req6111004 : IApiReq
    {


        private int _RequestID;
        private int _OpBranchNo;
        private int _PopBranchNo;
        private char _OpEntrustWay;
        private string _OpStation;
        private string _PtinvestAccount;
        private int _BranchNo;
        private string _TradeUnit;
        private string _OperatorNo;
        private string _Password;
        private char _PasswordType;
        private string _UserToken;
        private char _OrganProp;
        private int _DirectNo;
        private char _EntrustType;
        /// <summary>
        /// Holds the basket rows. The constructor starts it as an empty list, and if a caller
        /// assigns null through the setter, InitParams skips the sub-packer entirely.
        /// </summary>
        private List<UfxBasketParam> _EntrustClob;
        /// <summary>
        /// Because the list is created here, an untouched request still packs a sub-packer that has
        /// column headers and zero rows, as long as a data handler is passed to InitParams.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req6111004()
        {
            // Constructor
                _EntrustClob = new List<UfxBasketParam>();
        }

/// <summary>
/// Read-only and recomputed on every access: Tool.PwdString2Byte turns Password into bytes, and
/// Crypto.EncodeExCSharp encodes them. Nothing is cached, so the next read reflects any change to
/// Password.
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

public int PopBranchNo
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get { return _PopBranchNo;}
    [MethodImpl(MethodImplOptions.NoInlining)]
    set { _PopBranchNo = value ;}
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

public string PtinvestAccount
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get { return _PtinvestAccount;}
    [MethodImpl(MethodImplOptions.NoInlining)]
    set { _PtinvestAccount = value ;}
}

public int BranchNo
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get { return _BranchNo;}
    [MethodImpl(MethodImplOptions.NoInlining)]
    set { _BranchNo = value ;}
}

public string TradeUnit
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get { return _TradeUnit;}
    [MethodImpl(MethodImplOptions.NoInlining)]
    set { _TradeUnit = value ;}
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

public char OrganProp
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get { return _OrganProp;}
    [MethodImpl(MethodImplOptions.NoInlining)]
    set { _OrganProp = value ;}
}

public int DirectNo
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get { return _DirectNo;}
    [MethodImpl(MethodImplOptions.NoInlining)]
    set { _DirectNo = value ;}
}

public char EntrustType
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get { return _EntrustType;}
    [MethodImpl(MethodImplOptions.NoInlining)]
    set { _EntrustType = value ;}
}
public List<UfxBasketParam> EntrustClob
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get { return _EntrustClob; }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set { _EntrustClob = value; }
}


        /// <summary>
        /// Always returns 6111004, the number this request reports through IApiReq.
        /// </summary>
        public int FunctionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 6111004; } 
        }
        /// <summary>
        /// All outer fields are declared before any value is added, because values are matched to
        /// fields by position. Every field passes the same size arguments, 16000000 and 4. The t2
        /// argument is optional: if it is null, or EntrustClob is null, no sub-packer is built and
        /// field "26112" gets no value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("23780", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("18858", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("11078", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("3198", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("906", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("2106", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("2080", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("23838", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("23808", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("8502", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("3308", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("2186", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("1542", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("26080", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("26112", T2PackerFieldType.TYPE_RAW, 16000000, 4);

            // This value order must mirror the AddField order above: OpBranchNo fills "23780",
            // OpEntrustWay fills "18858", and so on, until PopBranchNo, added last, lands in
            // "26080". Inserting or moving a line in one list without the other shifts every later
            // value into the wrong field.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(PtinvestAccount);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // The raw field "23838" receives the encoded byte array from Pwd, not the plain
            // Password string.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(OrganProp);
            packer.AddValue(DirectNo);
            packer.AddValue(EntrustType);
            packer.AddValue(PopBranchNo);

            // Both checks are required, because the sub-packer is borrowed from t2 and its rows
            // come from EntrustClob.
            if (t2 != null && EntrustClob != null)
            {
                IT2Packer subpacker = t2.GetT2Packer();
                // The sub-packer declares seven columns, and then each UfxBasketParam adds one row
                // of seven values in the same column order. EntrustPrice is the only double column
                // and EntrustAmount the only integer column.
                subpacker.BeginPack();
                subpacker.AddField("1114", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                subpacker.AddField("1460", T2PackerFieldType.TYPE_INT, 16000000, 4);
                subpacker.AddField("1512", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
                subpacker.AddField("1206", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                subpacker.AddField("2362", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                subpacker.AddField("1004", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                subpacker.AddField("2208", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                foreach (UfxBasketParam item in EntrustClob)
                {
                    subpacker.AddValue(item.StockCode);
                    subpacker.AddValue(item.EntrustAmount);
                    subpacker.AddValue(item.EntrustPrice);
                    subpacker.AddValue(item.EntrustBs);
                    subpacker.AddValue(item.EntrustProp);
                    subpacker.AddValue(item.ExchangeType);
                    subpacker.AddValue(item.EntrustReference);
                }
                // EndPack finishes the sub-packer before its buffer is read. That buffer becomes
                // the value of raw field "26112", and only after that is the sub-packer handed
                // back through ReleaseT2Packer.
                subpacker.EndPack();
                packer.AddValue(subpacker.PackerBuffer);
                t2.ReleaseT2Packer(subpacker);
            }
        }

    }
}
