/*
 * Holds the inputs of request 8020019 and writes them into a T2 packer as one row. A caller sets
 * the properties, then calls InitParams. InitParams declares twelve fields by type, then adds one
 * value per field in the same order, so each value lands in the column declared at its position.
 * The password is kept as plain text and is encoded only when Pwd is read during packing.
 * RequestID is kept on the object but is not one of the packed fields.
 */
using A83qES85rpywKVsjn0;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request {
/// <summary>
/// 当前计算交易组合的保证金率和调整系数
/// </summary>
public class Req8020019 : IApiReq {
public int RequestID {
get {
return this.requestID; }
set {
this.requestID = value; }
}
private int requestID;

public int OpBranchNo {
get {
return this.opBranchNo; }
set {
this.opBranchNo = value; }
}
private int opBranchNo;

public char OpEntrustWay {
get {
return this.opEntrustWay; }
set {
this.opEntrustWay = value; }
}
private char opEntrustWay;

public string OpStation {
get {
return this.opStation; }
set {
this.opStation = value; }
}
private string opStation;

public string OperatorNo {
get {
return this.operatorNo; }
set {
this.operatorNo = value; }
}
private string operatorNo;

public string Password {
get {
return this.password; }
set {
this.password = value; }
}
private string password;

/// <summary>
/// Computed on every read: Password becomes bytes through Tool.PwdString2Byte, then passes through
/// Crypto.EncodeExCSharp. No encoded copy is stored, so a change to Password shows up in the next
/// packet built.
/// </summary>
public byte[] Pwd {
get {
return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
}
}
public char PasswordType {
get {
return this.passwordType; }
set {
this.passwordType = value; }
}
private char passwordType;

public string UserToken {
get {
return this.userToken; }
set {
this.userToken = value; }
}
private string userToken;

public string ExchangeType {
get {
return this.exchangeType; }
set {
this.exchangeType = value; }
}
private string exchangeType;

public string FutuCode {
get {
return this.futuCode; }
set {
this.futuCode = value; }
}
private string futuCode;

public char FutuProductType {
get {
return this.futuProductType; }
set {
this.futuProductType = value; }
}
private char futuProductType;

public int RequestNum {
get {
return this.requestNum; }
set {
this.requestNum = value; }
}
private int requestNum;

public string PositionStr {
get {
return this.positionStr; }
set {
this.positionStr = value; }
}
private string positionStr;

/// <summary>
/// Fixed function number for this request type. It has no setter, so every instance reports
/// 8020019.
/// </summary>
public int FunctionID {
get {
return 8020019; }
}


        /// <summary>
        /// All field declarations come first and the values follow, matched by position. The
        /// declared kinds are int, char, string and raw, and each AddValue passes a property of the
        /// matching C# type.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null) {
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2080), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
// The fifth column is declared as raw because its value is the encoded byte array from Pwd, not a
// string.
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23808), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1004), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3234), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5852), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23956), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
// The value order must mirror the AddField order above. Inserting or swapping one call without the
// other would shift every later value into the wrong column.
packer.AddValue(OpBranchNo);
packer.AddValue(OpEntrustWay);
packer.AddValue(OpStation);
packer.AddValue(OperatorNo);
packer.AddValue(Pwd);
packer.AddValue(PasswordType);
packer.AddValue(UserToken);
packer.AddValue(ExchangeType);
packer.AddValue(FutuCode);
packer.AddValue(FutuProductType);
packer.AddValue(RequestNum);
packer.AddValue(PositionStr);
        }

public Req8020019() {
}
}
}
