/*
 * Builds the request for function 6411502 and writes its input values into a T2 packer. Callers
 * set the public properties and then pass a packer to InitParams. InitParams first declares
 * fifteen fields with typed slots and then appends fifteen values in the same order. The order
 * ties each value to its field by position. The password is never packed as text: the Pwd property
 * turns Password into bytes and encodes them each time it is read, and that byte array fills the
 * one raw slot.
 */
using System.Runtime.CompilerServices;

using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx
{
	using field = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef;
	
	namespace Request
	{
		/// <summary>
		/// Request object that the IApiReq interface lets generic sending code handle: FunctionID
		/// picks the service and InitParams fills the packer. Every property is a plain get/set
		/// pair with no checks, so null strings, zero or negative ints and a '\0' char are all kept
		/// as given.
		/// </summary>
		public class Req6411502 : IApiReq
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public Req6411502() {
			}
			
			#region 
			
			int requestId;
			public int RequestID
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					return requestId;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set {
					requestId = value;
				}
			}
			
			#endregion
			
			#region 
			
			int opBranchNo;
			public int OpBranchNo
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					return opBranchNo;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set {
					opBranchNo = value;
				}
			}
			
			#endregion
			
			#region 
			
			char opEntrustWay;
			public char OpEntrustWay
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					return opEntrustWay;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set {
					opEntrustWay = value;
				}
			}
			
			#endregion
			
			#region 
			
			string opStation;
			public string OpStation
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					return opStation;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set {
					opStation = value;
				}
			}
			
			#endregion
			
			#region 
			
			string operatorNo;
			public string OperatorNo
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					return operatorNo;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set {
					operatorNo = value;
				}
			}
			
			#endregion
			
			#region 
			
			char roleType;
			public char RoleType
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					return roleType;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set {
					roleType = value;
				}
			}
			
			#endregion
			
			#region 
			
			/// <summary>
			/// Holds the password as plain text. InitParams does not pack this field directly; it
			/// is read only through Pwd, which converts and encodes it.
			/// </summary>
			string password;
			public string Password
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					return password;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set {
					password = value;
				}
			}
			
			#endregion
			
			#region 
			
			char passwordType;
			public char PasswordType
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					return passwordType;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set {
					passwordType = value;
				}
			}
			
			#endregion
			
			#region 
			
			string userToken;
			public string UserToken
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					return userToken;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set {
					userToken = value;
				}
			}
			
			#endregion
			
			#region 
			
			string ptinvestAccount;
			public string PtinvestAccount
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					return ptinvestAccount;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set {
					ptinvestAccount = value;
				}
			}
			
			#endregion
			
			#region 
			
			int branchNo;
			public int BranchNo
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					return branchNo;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set {
					branchNo = value;
				}
			}
			
			#endregion
			
			#region 
			
			string tradeUnit;
			public string TradeUnit
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					return tradeUnit;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set {
					tradeUnit = value;
				}
			}
			
			#endregion
			
			#region 
			
			string exchangeType;
			public string ExchangeType
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					return exchangeType;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set {
					exchangeType = value;
				}
			}
			
			#endregion
			
			#region 
			
			string futuCode;
			public string FutuCode
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					return futuCode;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set {
					futuCode = value;
				}
			}
			
			#endregion
			
			#region 
			
			char sortDirection;
			public char SortDirection
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					return sortDirection;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set {
					sortDirection = value;
				}
			}
			
			#endregion
			
			#region 
			
			int requestNum;
			public int RequestNum
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					return requestNum;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set {
					requestNum = value;
				}
			}
			
			#endregion
			
			#region 
			
			string positionStr;
			public string PositionStr
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					return positionStr;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set {
					positionStr = value;
				}
			}
			
			#endregion
			
			#region 
			
			int entrustNo;
			public int EntrustNo
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					return entrustNo;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set {
					entrustNo = value;
				}
			}
			
			#endregion
			
			#region 
			
			char queryMode;
			public char QueryMode
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					return queryMode;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set {
					queryMode = value;
				}
			}
			
			#endregion
			
			#region 
			
			char futuProductType;
			public char FutuProductType
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					return futuProductType;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set {
					futuProductType = value;
				}
			}
			
			#endregion
			
			#region 
			
			/// <summary>
			/// Computed on every read and never cached: Tool.PwdString2Byte turns Password into
			/// bytes, then Crypto.EncodeExCSharp encodes them. A change to Password therefore shows
			/// up in the next read, and two reads do the conversion twice. The result fills the
			/// single TYPE_RAW field in InitParams.
			/// </summary>
			public byte[] Pwd
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get { return Crypto.EncodeExCSharp( Tool.PwdString2Byte( Password) ); }
			}
			
			#endregion
			
			/// <summary>
			/// Constant service number, the same as the digits in the class name, so every instance
			/// reports 6411502 whatever its property values.
			/// </summary>
			public int FunctionID
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get { return 6411502; }
			}
			
			/// <summary>
			/// Writes the request body into the given packer in two phases: all field declarations
			/// first, then all values. The declaration list and the value list must stay the same
			/// length and in the same order, because the packer matches values to fields by
			/// position. Adding, removing or reordering an entry in one list without the other
			/// shifts every later value into the wrong field or type. The t2 argument is optional
			/// and defaults to null.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void InitParams(IT2Packer packer, IT2DataHandler t2 = null) {
				// Each field name comes from field.zgnUYztRHj2 with an int key, and every field
				// passes the same two trailing arguments. The type order is INT, CHAR, STRING,
				// STRING, INT, STRING, STRING, RAW, CHAR, STRING, STRING, STRING, CHAR, INT,
				// STRING.
				packer.AddField(field.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
				packer.AddField(field.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
				packer.AddField(field.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
				packer.AddField(field.zgnUYztRHj2(3198), T2PackerFieldType.TYPE_STRING, 16000000, 4);
				packer.AddField(field.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
				packer.AddField(field.zgnUYztRHj2(2106), T2PackerFieldType.TYPE_STRING, 16000000, 4);
				packer.AddField(field.zgnUYztRHj2(2080), T2PackerFieldType.TYPE_STRING, 16000000, 4);
				// The eighth field is the only TYPE_RAW slot, and Pwd, the eighth value, fills it.
				packer.AddField(field.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
				packer.AddField(field.zgnUYztRHj2(18946), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
				packer.AddField(field.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
				packer.AddField(field.zgnUYztRHj2(1004), T2PackerFieldType.TYPE_STRING, 16000000, 4);
				packer.AddField(field.zgnUYztRHj2(3234), T2PackerFieldType.TYPE_STRING, 16000000, 4);
				packer.AddField(field.zgnUYztRHj2(23982), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
				packer.AddField(field.zgnUYztRHj2(23956), T2PackerFieldType.TYPE_INT, 16000000, 4);
				packer.AddField(field.zgnUYztRHj2(5758), T2PackerFieldType.TYPE_STRING, 16000000, 4);
				// Values follow in declaration order. The first one, OpBranchNo, is an int and
				// lines up with the first TYPE_INT field.
				packer.AddValue(OpBranchNo);
				packer.AddValue(OpEntrustWay);
				packer.AddValue(OpStation);
				// PtinvestAccount and BranchNo come before OperatorNo here. This differs from the
				// order of the properties above, and the field declaration order is the one that
				// counts.
				packer.AddValue(PtinvestAccount);
				packer.AddValue(BranchNo);
				packer.AddValue(TradeUnit);
				packer.AddValue(OperatorNo);
				// Reading Pwd here runs the password conversion and encoding at pack time, so the
				// value sent reflects whatever Password holds when InitParams is called.
				packer.AddValue(Pwd);
				packer.AddValue(RoleType);
				packer.AddValue(UserToken);
				packer.AddValue(ExchangeType);
				packer.AddValue(FutuCode);
				packer.AddValue(SortDirection);
				packer.AddValue(RequestNum);
				// Fifteenth and last value, a string, matching the final TYPE_STRING declaration.
				// The counts balance at fifteen fields and fifteen values.
				packer.AddValue(PositionStr);
			}
		}
	}
}
