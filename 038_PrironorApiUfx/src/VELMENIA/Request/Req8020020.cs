/*
 * Holds the inputs of request 8020020 and writes them into a T2 packer as one row. It sends the
 * same operator, password and exchange fields as request 8020019. In place of that request's
 * product-type char it sends two strings, SecondCode and ArbitCode, which gives thirteen columns.
 * A caller fills the properties, then InitParams declares every column and adds the values in the
 * same order. RequestID stays on the object and is not packed.
 */
using A83qES85rpywKVsjn0;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request {
/// <summary>
/// 当前计算交易组合的保证金率和调整系数(展示)
/// </summary>
public class Req8020020 : IApiReq {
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
/// Computed on every read from Password via Tool.PwdString2Byte and then Crypto.EncodeExCSharp.
/// Nothing encoded is cached, so each packet reflects the current Password.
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

/// <summary>
/// Packed as the tenth value, right after FutuCode and before ArbitCode.
/// </summary>
public string SecondCode {
get {
return this.secondCode; }
set {
this.secondCode = value; }
}
private string secondCode;

public string ArbitCode {
get {
return this.arbitCode; }
set {
this.arbitCode = value; }
}
private string arbitCode;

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
/// Fixed function number with no setter, so every instance reports 8020020 whatever else is set.
/// </summary>
public int FunctionID {
get {
return 8020020; }
}


        /// <summary>
        /// Declarations come first, then values, and the packer pairs them by position. Each
        /// declared kind (int, char, string or raw) matches the C# type of the property added at
        /// the same index.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null) {
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2080), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
// Declared as raw because the matching value is the encoded byte array returned by Pwd.
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23808), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1004), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3234), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
// These two string columns, looked up with keys 3386 and 3356, take the place of the single char
// column that request 8020019 declares here.
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3386), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3356), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23956), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
// Thirteen values in the same order as the thirteen declarations above. Adding, removing or
// reordering a property here needs the same change to AddField, or later values go into the wrong
// columns.
packer.AddValue(OpBranchNo);
packer.AddValue(OpEntrustWay);
packer.AddValue(OpStation);
packer.AddValue(OperatorNo);
packer.AddValue(Pwd);
packer.AddValue(PasswordType);
packer.AddValue(UserToken);
packer.AddValue(ExchangeType);
packer.AddValue(FutuCode);
packer.AddValue(SecondCode);
packer.AddValue(ArbitCode);
packer.AddValue(RequestNum);
packer.AddValue(PositionStr);
        }

public Req8020020() {
}
}
}
