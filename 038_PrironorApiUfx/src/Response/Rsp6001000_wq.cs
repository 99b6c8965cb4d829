/*
 * Holds one reply record as a flat set of typed values and fills part of it from a T2 unpacker. A
 * caller hands Parser an IT2UnPacker. Parser asks it for each value under a field name returned by
 * StringDecryptor.Get and stores the result through the matching public property, so the
 * properties are both the parse targets and what callers read afterwards. Values Parser does not
 * read keep whatever they held before: either C# defaults or something a caller set. The only
 * shared state is the instance's own fields.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response {
/// <summary>
/// Implements IApiRsp with 38 backing fields, each behind a plain get/set property, and Parser as
/// the only method with logic. Calling Parser again on the same instance overwrites the 13 values
/// it reads and leaves the other 25 as they were.
/// </summary>
public class Rsp6001000_wq : IApiRsp {
  /// <summary>
  /// Fields start at C# defaults until written: int 0, char '\0', string null. This differs from
  /// Parser's fallbacks. For example, AccountName before parsing is null, but after Parser it holds
  /// at least the "" passed as GetStr's fallback, while LoginRemark stays null because Parser never
  /// reads it.
  /// </summary>
  private int requestId;
private int errorNo;
private string errorInfo;
private char opEntrustWay;
private string opStation;
private int initDate;
private int currTime;
private char sysStatus;
private int branchNo;
private string operatorName;
private string operatorNo;
private char operStatus;
private string accountContent;
private string accountName;
private char accountStatus;
private char roleType;
private int sessionNo;
private int actionIn;
private string loginRemark;
private string userToken;
private string companyName;
private string contentType;
private int corpClientGroup;
private int corpRiskLevel;
private int corpEndDate;
private char validFlag;
private int fundaccountCount;
private string tradeUnit;
private string clientRights;
private char lastOpEntrustWay;
private string lastOpStation;
private int sysnodeId;
private char assetProp;
private char productFlag;
private char messageFlag;
private char tabconfirmFlag;
private int lastDate;
private char foreignFlag;
/// <summary>
/// Each accessor reads or writes its field directly with no validation.
/// MethodImplOptions.NoInlining stops the JIT from inlining them, so every property access is a
/// real method call.
/// </summary>
public  int RequestID { [MethodImpl(MethodImplOptions.NoInlining)]get {  return requestId; } [MethodImpl(MethodImplOptions.NoInlining)]set { requestId = value; } } public  int ErrorNo { [MethodImpl(MethodImplOptions.NoInlining)]get {  return errorNo; } [MethodImpl(MethodImplOptions.NoInlining)]set { errorNo = value; } } public  string ErrorInfo { [MethodImpl(MethodImplOptions.NoInlining)]get {  return errorInfo; } [MethodImpl(MethodImplOptions.NoInlining)]set { errorInfo = value; } } public  char OpEntrustWay { [MethodImpl(MethodImplOptions.NoInlining)]get {  return opEntrustWay; } [MethodImpl(MethodImplOptions.NoInlining)]set { opEntrustWay = value; } } public  string OpStation { [MethodImpl(MethodImplOptions.NoInlining)]get {  return opStation; } [MethodImpl(MethodImplOptions.NoInlining)]set { opStation = value; } } public  int InitDate { [MethodImpl(MethodImplOptions.NoInlining)]get {  return initDate; } [MethodImpl(MethodImplOptions.NoInlining)]set { initDate = value; } } public  int CurrTime { [MethodImpl(MethodImplOptions.NoInlining)]get {  return currTime; } [MethodImpl(MethodImplOptions.NoInlining)]set { currTime = value; } } public  char SysStatus { [MethodImpl(MethodImplOptions.NoInlining)]get {  return sysStatus; } [MethodImpl(MethodImplOptions.NoInlining)]set { sysStatus = value; } } public  int BranchNo { [MethodImpl(MethodImplOptions.NoInlining)]get {  return branchNo; } [MethodImpl(MethodImplOptions.NoInlining)]set { branchNo = value; } } public  string OperatorName { [MethodImpl(MethodImplOptions.NoInlining)]get {  return operatorName; } [MethodImpl(MethodImplOptions.NoInlining)]set { operatorName = value; } } public  string OperatorNo { [MethodImpl(MethodImplOptions.NoInlining)]get {  return operatorNo; } [MethodImpl(MethodImplOptions.NoInlining)]set { operatorNo = value; } } public  char OperStatus { [MethodImpl(MethodImplOptions.NoInlining)]get {  return operStatus; } [MethodImpl(MethodImplOptions.NoInlining)]set { operStatus = value; } } public  string AccountContent { [MethodImpl(MethodImplOptions.NoInlining)]get {  return accountContent; } [MethodImpl(MethodImplOptions.NoInlining)]set { accountContent = value; } } public  string AccountName { [MethodImpl(MethodImplOptions.NoInlining)]get {  return accountName; } [MethodImpl(MethodImplOptions.NoInlining)]set { accountName = value; } } public  char AccountStatus { [MethodImpl(MethodImplOptions.NoInlining)]get {  return accountStatus; } [MethodImpl(MethodImplOptions.NoInlining)]set { accountStatus = value; } } public  char RoleType { [MethodImpl(MethodImplOptions.NoInlining)]get {  return roleType; } [MethodImpl(MethodImplOptions.NoInlining)]set { roleType = value; } } public  int SessionNo { [MethodImpl(MethodImplOptions.NoInlining)]get {  return sessionNo; } [MethodImpl(MethodImplOptions.NoInlining)]set { sessionNo = value; } } public  int ActionIn { [MethodImpl(MethodImplOptions.NoInlining)]get {  return actionIn; } [MethodImpl(MethodImplOptions.NoInlining)]set { actionIn = value; } } public  string LoginRemark { [MethodImpl(MethodImplOptions.NoInlining)]get {  return loginRemark; } [MethodImpl(MethodImplOptions.NoInlining)]set { loginRemark = value; } } public  string UserToken { [MethodImpl(MethodImplOptions.NoInlining)]get {  return userToken; } [MethodImpl(MethodImplOptions.NoInlining)]set { userToken = value; } } public  string CompanyName { [MethodImpl(MethodImplOptions.NoInlining)]get {  return companyName; } [MethodImpl(MethodImplOptions.NoInlining)]set { companyName = value; } } public  string ContentType { [MethodImpl(MethodImplOptions.NoInlining)]get {  return contentType; } [MethodImpl(MethodImplOptions.NoInlining)]set { contentType = value; } } public  int CorpClientGroup { [MethodImpl(MethodImplOptions.NoInlining)]get {  return corpClientGroup; } [MethodImpl(MethodImplOptions.NoInlining)]set { corpClientGroup = value; } } public  int CorpRiskLevel { [MethodImpl(MethodImplOptions.NoInlining)]get {  return corpRiskLevel; } [MethodImpl(MethodImplOptions.NoInlining)]set { corpRiskLevel = value; } } public  int CorpEndDate { [MethodImpl(MethodImplOptions.NoInlining)]get {  return corpEndDate; } [MethodImpl(MethodImplOptions.NoInlining)]set { corpEndDate = value; } } public  char ValidFlag { [MethodImpl(MethodImplOptions.NoInlining)]get {  return validFlag; } [MethodImpl(MethodImplOptions.NoInlining)]set { validFlag = value; } } public  int FundaccountCount { [MethodImpl(MethodImplOptions.NoInlining)]get {  return fundaccountCount; } [MethodImpl(MethodImplOptions.NoInlining)]set { fundaccountCount = value; } } public  string TradeUnit { [MethodImpl(MethodImplOptions.NoInlining)]get {  return tradeUnit; } [MethodImpl(MethodImplOptions.NoInlining)]set { tradeUnit = value; } } public  string ClientRights { [MethodImpl(MethodImplOptions.NoInlining)]get {  return clientRights; } [MethodImpl(MethodImplOptions.NoInlining)]set { clientRights = value; } } public  char LastOpEntrustWay { [MethodImpl(MethodImplOptions.NoInlining)]get {  return lastOpEntrustWay; } [MethodImpl(MethodImplOptions.NoInlining)]set { lastOpEntrustWay = value; } } public  string LastOpStation { [MethodImpl(MethodImplOptions.NoInlining)]get {  return lastOpStation; } [MethodImpl(MethodImplOptions.NoInlining)]set { lastOpStation = value; } } public  int SysnodeId { [MethodImpl(MethodImplOptions.NoInlining)]get {  return sysnodeId; } [MethodImpl(MethodImplOptions.NoInlining)]set { sysnodeId = value; } } public  char AssetProp { [MethodImpl(MethodImplOptions.NoInlining)]get {  return assetProp; } [MethodImpl(MethodImplOptions.NoInlining)]set { assetProp = value; } } public  char ProductFlag { [MethodImpl(MethodImplOptions.NoInlining)]get {  return productFlag; } [MethodImpl(MethodImplOptions.NoInlining)]set { productFlag = value; } } public  char MessageFlag { [MethodImpl(MethodImplOptions.NoInlining)]get {  return messageFlag; } [MethodImpl(MethodImplOptions.NoInlining)]set { messageFlag = value; } } public  char TabconfirmFlag { [MethodImpl(MethodImplOptions.NoInlining)]get {  return tabconfirmFlag; } [MethodImpl(MethodImplOptions.NoInlining)]set { tabconfirmFlag = value; } } public  int LastDate { [MethodImpl(MethodImplOptions.NoInlining)]get {  return lastDate; } [MethodImpl(MethodImplOptions.NoInlining)]set { lastDate = value; } } public  char ForeignFlag { [MethodImpl(MethodImplOptions.NoInlining)]get {  return foreignFlag; } [MethodImpl(MethodImplOptions.NoInlining)]set { foreignFlag = value; } } 

  /// <summary>
  /// Parser writes 13 of the 38 properties. RequestID, SessionNo, OperatorNo, LoginRemark and the
  /// other 21 unread ones are not touched here, so they keep earlier values or defaults. The t2
  /// argument is optional and defaults to null.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public   void Parser(IT2UnPacker unPacker , IT2DataHandler t2 = null ){
// Every read supplies a fallback of its type: 0 for ints, "" for strings and ' ' for chars.
// ErrorNo is read first, but reading continues unconditionally, so the other 12 values are filled
// whatever error number comes back. An ErrorNo of 0 cannot be told apart from GetInt handing back
// its 0 fallback.
ErrorNo = unPacker.GetInt ( StringDecryptor.Get(832) , 0);
ErrorInfo = unPacker.GetStr ( StringDecryptor.Get(852) , "");
// Char fallbacks are a space, not '\0'. After Parser, a char property that got its fallback equals
// ' ' rather than default(char), so a test against '\0' would not catch it.
OpEntrustWay = unPacker.GetChar ( StringDecryptor.Get(18858) , ' ');
OpStation = unPacker.GetStr ( StringDecryptor.Get(11078) , "");
// InitDate and CurrTime are stored as raw ints. No date or time conversion or range check happens
// here.
InitDate = unPacker.GetInt ( StringDecryptor.Get(884) , 0);
CurrTime = unPacker.GetInt ( StringDecryptor.Get(3594) , 0);
// SysStatus uses the same space fallback as the other char reads, so ' ' is the value to test for
// when the unpacker supplies nothing usable.
SysStatus = unPacker.GetChar ( StringDecryptor.Get(5710) , ' ');
BranchNo = unPacker.GetInt ( StringDecryptor.Get(906) , 0);
// AccountContent and AccountName are stored exactly as GetStr returns them, with no trimming or
// length check.
AccountContent = unPacker.GetStr ( StringDecryptor.Get(2080) , "");
AccountName = unPacker.GetStr ( StringDecryptor.Get(18890) , "");
// AccountStatus and RoleType are single chars taken as returned. Any mapping of their codes to
// meaning is left to the caller.
AccountStatus = unPacker.GetChar ( StringDecryptor.Get(18920) , ' ');
RoleType = unPacker.GetChar ( StringDecryptor.Get(18946) , ' ');
// UserToken is the last value read. Each assignment is independent of the others, so the order of
// these calls only fixes the order of reads on the unpacker, and a new read can be added anywhere
// in the sequence.
UserToken = unPacker.GetStr ( StringDecryptor.Get(8502) , "");
  }
}
}
