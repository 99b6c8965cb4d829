/*
 * Builds the request for function 6411503, an options position query according to its summary, by
 * holding each input as a property and writing the inputs into a T2 packer. A caller sets the
 * properties and then calls InitParams. InitParams first declares seventeen fields with their wire
 * types, then appends seventeen values. The packer pairs fields and values by position, so both
 * lists must stay in the same order and carry matching types. The password is sent only as the
 * byte array that Pwd produces.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
//==============================

/// <summary>
/// 期权持仓查询
/// </summary>
public class Req6411503 : IApiReq{
#region 成员定义
/// <summary>
/// Kept on the request but not written by InitParams; only the seventeen other values are packed.
/// </summary>
private int _RequestID;
/// <summary>
///  请求编号
/// </summary>
public int RequestID
{
get{return _RequestID;}
set{_RequestID = value;}
}

private int _OpBranchNo;
/// <summary>
///  操作分支机构
/// </summary>
public int OpBranchNo
{
get{return _OpBranchNo;}
set{_OpBranchNo = value;}
}

private char _OpEntrustWay;
/// <summary>
///  操作委托方式
/// </summary>
public char OpEntrustWay
{
get{return _OpEntrustWay;}
set{_OpEntrustWay = value;}
}

private string _OpStation;
/// <summary>
///  操作站点
/// </summary>
public string OpStation
{
get{return _OpStation;}
set{_OpStation = value;}
}

private string _OperatorNo;
/// <summary>
///  操作员代码
/// </summary>
public string OperatorNo
{
get{return _OperatorNo;}
set{_OperatorNo = value;}
}

private string _UserToken;
/// <summary>
///  用户令牌15
/// </summary>
public string UserToken
{
get{return _UserToken;}
set{_UserToken = value;}
}

private string _PtinvestAccount;
/// <summary>
///  交易所股东代码/期权账户号20
/// </summary>
public string PtinvestAccount
{
get{return _PtinvestAccount;}
set{_PtinvestAccount = value;}
}

private int _BranchNo;
/// <summary>
///  分支机构代码
/// </summary>
public int BranchNo
{
get{return _BranchNo;}
set{_BranchNo = value;}
}

private string _TradeUnit;
/// <summary>
///  交易单元12
/// </summary>
public string TradeUnit
{
get{return _TradeUnit;}
set{_TradeUnit = value;}
}

private string _ExchangeType;
/// <summary>
///  交易所类别3
/// </summary>
public string ExchangeType
{
get{return _ExchangeType;}
set{_ExchangeType = value;}
}

private string _FutuCode;
/// <summary>
///  期货代码6
/// </summary>
public string FutuCode
{
get{return _FutuCode;}
set{_FutuCode = value;}
}

private char _EntrustBs;
/// <summary>
///  买卖方向
/// </summary>
public char EntrustBs
{
get{return _EntrustBs;}
set{_EntrustBs = value;}
}

private char _SortDirection;
/// <summary>
///  排序方向1
/// </summary>
public char SortDirection
{
get{return _SortDirection;}
set{_SortDirection = value;}
}

private char _QueryMode;
/// <summary>
///  查询模式1
/// </summary>
public char QueryMode
{
get{return _QueryMode;}
set{_QueryMode = value;}
}

private int _RequestNum;
/// <summary>
///  请求记录数9
/// </summary>
public int RequestNum
{
get{return _RequestNum;}
set{_RequestNum = value;}
}

private char _HedgeFlag;
/// <summary>
///  投机套保标志1
/// </summary>
public char HedgeFlag
{
get{return _HedgeFlag;}
set{_HedgeFlag = value;}
}

private string _PositionStr;
/// <summary>
///  定位串　
/// </summary>
public string PositionStr
{
get{return _PositionStr;}
set{_PositionStr = value;}
}

/// <summary>
/// Held as plain text and never written to the packer directly; only the output of Pwd is packed.
/// </summary>
private string _Password;
/// <summary>
///  用户口令12
/// </summary>
public string Password
{
get{return _Password;}
set{_Password = value;}
}

/// <summary>
/// 用户口令加密后的字节数组
/// </summary>
public byte[] Pwd
{
get{
// Recomputed on each read by converting Password with Tool.PwdString2Byte and passing those bytes
// to Crypto.EncodeExCSharp, so a change to Password shows up on the next read.
return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
}
}

#endregion

/// <summary>
/// 构造函数
/// </summary>
public Req6411503()
{
}

/// <summary>
/// 功能号
/// </summary>
public int FunctionID
{
[MethodImpl(MethodImplOptions.NoInlining)]
get {
// Fixed function number for this request type; it matches the digits in the class name.
return 6411503;
}
}

/// <summary>
/// 根据定义的成员自动的打包
/// </summary>
/// <param name="packer">打包器</param>
/// <param name="t2">iT2数据类</param>
[MethodImpl(MethodImplOptions.NoInlining)]
public void InitParams(IT2Packer packer,IT2DataHandler t2 = null)
{
// Each AddField here describes the AddValue at the same position below, so inserting, removing or
// reordering an entry in one list without the other shifts every later value into the wrong field.
packer.AddField("23780", T2PackerFieldType.TYPE_INT, 16000000, 4);
packer.AddField("18858", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
packer.AddField("11078", T2PackerFieldType.TYPE_STRING, 16000000, 4);
packer.AddField("3198", T2PackerFieldType.TYPE_STRING, 16000000, 4);
packer.AddField("906", T2PackerFieldType.TYPE_INT, 16000000, 4);
packer.AddField("2106", T2PackerFieldType.TYPE_STRING, 16000000, 4);
packer.AddField("2080", T2PackerFieldType.TYPE_STRING, 16000000, 4);
// The eighth field is TYPE_RAW because its value is the Pwd byte array rather than a string.
packer.AddField("23838", T2PackerFieldType.TYPE_RAW, 16000000, 4);
packer.AddField("24134", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
packer.AddField("8502", T2PackerFieldType.TYPE_STRING, 16000000, 4);
packer.AddField("1004", T2PackerFieldType.TYPE_STRING, 16000000, 4);
packer.AddField("3234", T2PackerFieldType.TYPE_STRING, 16000000, 4);
packer.AddField("23982", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
packer.AddField("23956", T2PackerFieldType.TYPE_INT, 16000000, 4);
packer.AddField("5758", T2PackerFieldType.TYPE_STRING, 16000000, 4);
packer.AddField("24110", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
packer.AddField("1206", T2PackerFieldType.TYPE_CHAR, 16000000, 4);

//============

packer.AddValue(OpBranchNo);
packer.AddValue(OpEntrustWay);
packer.AddValue(OpStation);
// The packing order differs from the property order: PtinvestAccount comes fourth and BranchNo
// fifth, to line up with the STRING field 3198 and the INT field 906.
packer.AddValue(PtinvestAccount);
packer.AddValue(BranchNo);
packer.AddValue(TradeUnit);
packer.AddValue(OperatorNo);
packer.AddValue(Pwd);
packer.AddValue(HedgeFlag);
packer.AddValue(UserToken);
packer.AddValue(ExchangeType);
packer.AddValue(FutuCode);
packer.AddValue(SortDirection);
// Fourteenth value, aligned with the INT field 23956; it is the only int packed after BranchNo.
packer.AddValue(RequestNum);
packer.AddValue(PositionStr);
packer.AddValue(QueryMode);
// EntrustBs is the last value and fills the last CHAR field, 1206, so a new field belongs after it
// in both lists.
packer.AddValue(EntrustBs);

}
}

//==============================
}
