/*
 * Holds the parameters of request function 6111003 and writes them into a T2 packer. Callers set
 * the public properties and then call InitParams. InitParams first declares sixteen numbered
 * fields and then adds sixteen values in the same order. The operator password is sent as the
 * encrypted bytes from Pwd, not as the plain Password string. RequestID is stored but not packed,
 * and FunctionID is a fixed constant.
 */
#pragma warning disable
namespace Prironor.Api.Ufx.Request
{
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
public class Req6111003 : IApiReq
{
/// <summary>
/// Backing fields for the properties below, and the only state the class keeps; nothing checks or
/// normalises them before packing.
/// </summary>
int requestId;
int opBranchNo;
char opEntrustWay;
string opStation;
string ptinvestAccount;
int branchNo;
string tradeUnit;
string operatorNo;
string password;
// 加密后操作员密码
#region 加密后操作员密码
public byte[] Pwd
{
 // Each read encodes the current Password again, through Tool.PwdString2Byte and then
 // Crypto.EncodeExCSharp, and keeps no cached copy, so the bytes reflect whatever Password holds
 // at the moment InitParams runs.
 [MethodImpl(MethodImplOptions.NoInlining)]
 get
 {return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));}
}
#endregion
char passwordType;
string userToken;
char batchFlag;
string exchangeType;
int entrustNo;
string entrustReference;
string propAuditOperatorNo;
string propAuditOpStation;
/// <summary>
/// RequestID is not among the values InitParams writes, so it does not travel in the packed body.
/// </summary>
public int RequestID
{
 [MethodImpl(MethodImplOptions.NoInlining)]
 get{ return requestId; }
 [MethodImpl(MethodImplOptions.NoInlining)]
 set{ requestId = value; }
}
public int OpBranchNo
{
 [MethodImpl(MethodImplOptions.NoInlining)]
 get{ return opBranchNo; }
 [MethodImpl(MethodImplOptions.NoInlining)]
 set{ opBranchNo = value; }
}
public char OpEntrustWay
{
 [MethodImpl(MethodImplOptions.NoInlining)]
 get{ return opEntrustWay; }
 [MethodImpl(MethodImplOptions.NoInlining)]
 set{ opEntrustWay = value; }
}
public string OpStation
{
 [MethodImpl(MethodImplOptions.NoInlining)]
 get{ return opStation; }
 [MethodImpl(MethodImplOptions.NoInlining)]
 set{ opStation = value; }
}
public string PtinvestAccount
{
 [MethodImpl(MethodImplOptions.NoInlining)]
 get{ return ptinvestAccount; }
 [MethodImpl(MethodImplOptions.NoInlining)]
 set{ ptinvestAccount = value; }
}
public int BranchNo
{
 [MethodImpl(MethodImplOptions.NoInlining)]
 get{ return branchNo; }
 [MethodImpl(MethodImplOptions.NoInlining)]
 set{ branchNo = value; }
}
public string TradeUnit
{
 [MethodImpl(MethodImplOptions.NoInlining)]
 get{ return tradeUnit; }
 [MethodImpl(MethodImplOptions.NoInlining)]
 set{ tradeUnit = value; }
}
public string OperatorNo
{
 [MethodImpl(MethodImplOptions.NoInlining)]
 get{ return operatorNo; }
 [MethodImpl(MethodImplOptions.NoInlining)]
 set{ operatorNo = value; }
}
public string Password
{
 [MethodImpl(MethodImplOptions.NoInlining)]
 get{ return password; }
 [MethodImpl(MethodImplOptions.NoInlining)]
 set{ password = value; }
}
public char PasswordType
{
 [MethodImpl(MethodImplOptions.NoInlining)]
 get{ return passwordType; }
 [MethodImpl(MethodImplOptions.NoInlining)]
 set{ passwordType = value; }
}
public string UserToken
{
 [MethodImpl(MethodImplOptions.NoInlining)]
 get{ return userToken; }
 [MethodImpl(MethodImplOptions.NoInlining)]
 set{ userToken = value; }
}
public char BatchFlag
{
 [MethodImpl(MethodImplOptions.NoInlining)]
 get{ return batchFlag; }
 [MethodImpl(MethodImplOptions.NoInlining)]
 set{ batchFlag = value; }
}
public string ExchangeType
{
 [MethodImpl(MethodImplOptions.NoInlining)]
 get{ return exchangeType; }
 [MethodImpl(MethodImplOptions.NoInlining)]
 set{ exchangeType = value; }
}
public int EntrustNo
{
 [MethodImpl(MethodImplOptions.NoInlining)]
 get{ return entrustNo; }
 [MethodImpl(MethodImplOptions.NoInlining)]
 set{ entrustNo = value; }
}
public string EntrustReference
{
 [MethodImpl(MethodImplOptions.NoInlining)]
 get{ return entrustReference; }
 [MethodImpl(MethodImplOptions.NoInlining)]
 set{ entrustReference = value; }
}
public string PropAuditOperatorNo
{
 [MethodImpl(MethodImplOptions.NoInlining)]
 get{ return propAuditOperatorNo; }
 [MethodImpl(MethodImplOptions.NoInlining)]
 set{ propAuditOperatorNo = value; }
}
public string PropAuditOpStation
{
 [MethodImpl(MethodImplOptions.NoInlining)]
 get{ return propAuditOpStation; }
 [MethodImpl(MethodImplOptions.NoInlining)]
 set{ propAuditOpStation = value; }
}
public int FunctionID
{
 // Always returns 6111003, the same number as in the class name; there is no setter.
 [MethodImpl(MethodImplOptions.NoInlining)]
 get{ return 6111003;}
}
[MethodImpl(MethodImplOptions.NoInlining)]
public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
{
// Each field's declared type matches the value added for it below: INT for int properties, CHAR
// for char, STRING for strings and RAW for the byte array. The names run 0 to 3 and then resume at
// 5, so no field is named "4".
packer.AddField("0",T2PackerFieldType.TYPE_INT,16000000,4);
packer.AddField("1",T2PackerFieldType.TYPE_CHAR,16000000,4);
packer.AddField("2",T2PackerFieldType.TYPE_STRING,16000000,4);
packer.AddField("3",T2PackerFieldType.TYPE_STRING,16000000,4);
packer.AddField("5",T2PackerFieldType.TYPE_INT,16000000,4);
packer.AddField("6",T2PackerFieldType.TYPE_STRING,16000000,4);
packer.AddField("7",T2PackerFieldType.TYPE_STRING,16000000,4);
// Field "8" is RAW because its value is the encrypted byte array from Pwd rather than a string.
packer.AddField("8",T2PackerFieldType.TYPE_RAW,16000000,4);
packer.AddField("9",T2PackerFieldType.TYPE_CHAR,16000000,4);
packer.AddField("10",T2PackerFieldType.TYPE_STRING,16000000,4);
packer.AddField("34",T2PackerFieldType.TYPE_CHAR,16000000,4);
packer.AddField("35",T2PackerFieldType.TYPE_STRING,16000000,4);
packer.AddField("36",T2PackerFieldType.TYPE_INT,16000000,4);
packer.AddField("37",T2PackerFieldType.TYPE_STRING,16000000,4);
packer.AddField("44",T2PackerFieldType.TYPE_STRING,16000000,4);
packer.AddField("46",T2PackerFieldType.TYPE_STRING,16000000,4);
    
// The values line up with the declared fields by position. OpBranchNo fills "0", BranchNo fills
// "5", Pwd fills "8", and PropAuditOpStation fills "46". Reordering or adding a line in only one
// of the two lists shifts every later value into the wrong field.
packer.AddValue(this.OpBranchNo);
packer.AddValue(this.OpEntrustWay);
packer.AddValue(this.OpStation);
packer.AddValue(this.PtinvestAccount);
packer.AddValue(this.BranchNo);
packer.AddValue(this.TradeUnit);
packer.AddValue(this.OperatorNo);
packer.AddValue(this.Pwd);
packer.AddValue(this.PasswordType);
packer.AddValue(this.UserToken);
packer.AddValue(this.BatchFlag);
packer.AddValue(this.ExchangeType);
packer.AddValue(this.EntrustNo);
packer.AddValue(this.EntrustReference);
packer.AddValue(this.PropAuditOperatorNo);
packer.AddValue(this.PropAuditOpStation);
}
/// <summary>
/// Leaves every field at its default value: zero for ints, '\0' for chars and null for strings. Any
/// property left unset is packed with that default.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
public Req6111003(){
}
} 
}
#pragma warning restore
