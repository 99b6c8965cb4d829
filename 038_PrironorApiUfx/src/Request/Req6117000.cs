/*
 * Holds the inputs of request 6117000 as settable properties and writes them into a T2 packer. A
 * caller assigns the properties and then calls InitParams, which declares fourteen fields and then
 * appends fourteen values in a second run of calls. FunctionID gives the constant number that
 * identifies the request. The password is stored as plain text in Password and is turned into
 * bytes only when Pwd is read during packing. The warning for missing XML documentation is
 * switched off for the file and restored at its end.
 */
#pragma warning disable 1591

namespace Prironor.Api.Ufx.Request
{
		using Prironor.Api.Ufx;
		using Prironor.Api.Ufx.T2Conn;
		using Prironor.Api.Ufx.Comm;
		using Prironor.Api.Ufx.Impl;

		using Prironor.Api.Ufx.Extend;
	/// <summary>
	/// 密码修改
	/// </summary>
	public class Req6117000 : IApiReq
    	{
		/// <summary>
		/// 请求编号
		/// </summary>
		private int _RequestID;
		/// <summary>
		/// 请求编号
		/// </summary>
		public int RequestID
		{
							get
								{
									return _RequestID;
								}
							set
								{
								_RequestID = value ;
								}
						}

 		/// <summary>
		/// 营业部
		/// </summary>
		private int _OpBranchNo;
		/// <summary>
		/// 营业部
		/// </summary>
		public int OpBranchNo
		{
							get
								{
									return _OpBranchNo;
								}
							set
								{
								_OpBranchNo = value ;
								}
						}

 		/// <summary>
		/// 操作员
		/// </summary>
		private string _OperatorNo;
		/// <summary>
		/// 操作员
		/// </summary>
		public string OperatorNo
		{
							get
								{
									return _OperatorNo;
								}
							set
								{
								_OperatorNo = value ;
								}
						}

 		/// <summary>
		/// 委托方式
		/// </summary>
		private char _OpEntrustWay;
		/// <summary>
		/// 委托方式
		/// </summary>
		public char OpEntrustWay
		{
							get
								{
									return _OpEntrustWay;
								}
							set
								{
								_OpEntrustWay = value ;
								}
						}

 		/// <summary>
		/// 站点地址
		/// </summary>
		private string _OpStation;
		/// <summary>
		/// 站点地址
		/// </summary>
		public string OpStation
		{
							get
								{
									return _OpStation;
								}
							set
								{
								_OpStation = value ;
								}
						}

 		/// <summary>
		/// 分支机构
		/// </summary>
		private int _BranchNo;
		/// <summary>
		/// 分支机构
		/// </summary>
		public int BranchNo
		{
							get
								{
									return _BranchNo;
								}
							set
								{
								_BranchNo = value ;
								}
						}

 		/// <summary>
		/// 密码类型
		/// </summary>
		private char _PasswordType;
		/// <summary>
		/// 密码类型
		/// </summary>
		public char PasswordType
		{
							get
								{
									return _PasswordType;
								}
							set
								{
								_PasswordType = value ;
								}
						}

 		/// <summary>
		/// 操作密码
		/// </summary>
		private string _Password;
		/// <summary>
		/// 操作密码
		/// </summary>
		public string Password
		{
							get
								{
									return _Password;
								}
							set
								{
								_Password = value ;
								}
						}

		/// <summary>
		/// Pwd is computed on every read and never stored. Tool.PwdString2Byte converts the
		/// Password string to bytes, and the result goes through Crypto.EncodeExCSharp. A change to
		/// Password therefore changes what the next packing sends. Pwd has no setter.
		/// </summary>
		public byte[] Pwd
		{
			get {    return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
		}

 		/// <summary>
		/// 用户Token
		/// </summary>
		private string _UserToken;
		/// <summary>
		/// 用户Token
		/// </summary>
		public string UserToken
		{
							get
								{
									return _UserToken;
								}
							set
								{
								_UserToken = value ;
								}
						}

 		/// <summary>
		/// 交易单元
		/// </summary>
		private string _TradeUnit;
		/// <summary>
		/// 交易单元
		/// </summary>
		public string TradeUnit
		{
							get
								{
									return _TradeUnit;
								}
							set
								{
								_TradeUnit = value ;
								}
						}

 		/// <summary>
		/// EX_TYPE
		/// </summary>
		private string _ExchangeType;
		/// <summary>
		/// EX_TYPE
		/// </summary>
		public string ExchangeType
		{
							get
								{
									return _ExchangeType;
								}
							set
								{
								_ExchangeType = value ;
								}
						}

 		/// <summary>
		/// 特转委托属性
		/// </summary>
		private string _PtEntrustProp;
		/// <summary>
		/// 特转委托属性
		/// </summary>
		public string PtEntrustProp
		{
							get
								{
									return _PtEntrustProp;
								}
							set
								{
								_PtEntrustProp = value ;
								}
						}

 		/// <summary>
		/// 股东代码
		/// </summary>
		private string _StockCode;
		/// <summary>
		/// 股东代码
		/// </summary>
		public string StockCode
		{
							get
								{
									return _StockCode;
								}
							set
								{
								_StockCode = value ;
								}
						}

 		/// <summary>
		/// 机构标志
		/// </summary>
		private char _OrganProp;
		/// <summary>
		/// 机构标志
		/// </summary>
		public char OrganProp
		{
							get
								{
									return _OrganProp;
								}
							set
								{
								_OrganProp = value ;
								}
						}

 		/// <summary>
		/// 交易单元
		/// </summary>
		private string _TradeUnitStr;
		/// <summary>
		/// 交易单元
		/// </summary>
		public string TradeUnitStr
		{
							get
								{
									return _TradeUnitStr;
								}
							set
								{
								_TradeUnitStr = value ;
								}
						}

		/// <summary>
		/// Only two defaults are set here. OpBranchNo becomes 0, which an int field already holds.
		/// OpEntrustWay becomes the character '0', not the zero char. The other char fields keep
		/// '\0' and the strings stay null until the caller assigns them.
		/// </summary>
		public	Req6117000()
			{
							this.OpBranchNo=0;
																		this.OpEntrustWay='0';

			}
		/// <summary>
		/// FunctionID is a constant equal to the number in the class name. It does not depend on
		/// any property.
		/// </summary>
		public int FunctionID
		{
			get { return 6117000; }
		}
        
		/// <summary>
		/// All fields are declared first, and then one row of values is added in the same count and
		/// sequence.
		/// </summary>
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
								// Every field uses the same width and default option. Only the
								// type varies, and it matches the C# type of the value added later
								// at the same position. For example, the first field is TYPE_INT
								// and receives the int OpBranchNo, and the eighth is TYPE_RAW and
								// receives the byte array Pwd.
								packer.AddField(PacketFields.营业部, T2PackerFieldType.TYPE_INT, 16000000, T2PackerOption.T2OPTION_DEFAULT);
				packer.AddField(PacketFields.委托方式, T2PackerFieldType.TYPE_CHAR, 16000000, T2PackerOption.T2OPTION_DEFAULT);
				packer.AddField(PacketFields.操作员, T2PackerFieldType.TYPE_STRING, 16000000, T2PackerOption.T2OPTION_DEFAULT);
				packer.AddField(PacketFields.EX_TYPE, T2PackerFieldType.TYPE_STRING, 16000000, T2PackerOption.T2OPTION_DEFAULT);
				packer.AddField(PacketFields.分支机构, T2PackerFieldType.TYPE_INT, 16000000, T2PackerOption.T2OPTION_DEFAULT);
				packer.AddField(PacketFields.交易单元, T2PackerFieldType.TYPE_STRING, 16000000, T2PackerOption.T2OPTION_DEFAULT);
				packer.AddField(PacketFields.客户号, T2PackerFieldType.TYPE_STRING, 16000000, T2PackerOption.T2OPTION_DEFAULT);
				// This raw field takes bytes, which is why the packed value is Pwd and not the
				// Password string.
				packer.AddField(PacketFields.RAW格式登录密码, T2PackerFieldType.TYPE_RAW, 16000000, T2PackerOption.T2OPTION_DEFAULT);
				packer.AddField(PacketFields.密码类型, T2PackerFieldType.TYPE_CHAR, 16000000, T2PackerOption.T2OPTION_DEFAULT);
				packer.AddField(PacketFields.证券代码, T2PackerFieldType.TYPE_STRING, 16000000, T2PackerOption.T2OPTION_DEFAULT);
				packer.AddField(PacketFields.用户Token, T2PackerFieldType.TYPE_STRING, 16000000, T2PackerOption.T2OPTION_DEFAULT);
				packer.AddField(PacketFields.机构标志, T2PackerFieldType.TYPE_CHAR, 16000000, T2PackerOption.T2OPTION_DEFAULT);
				packer.AddField(PacketFields.交易单元LIST, T2PackerFieldType.TYPE_STRING, 16000000, T2PackerOption.T2OPTION_DEFAULT);
				packer.AddField(PacketFields.特转委托属性, T2PackerFieldType.TYPE_STRING, 16000000, T2PackerOption.T2OPTION_DEFAULT);
//................... 发送业务到T2 .................

								packer.AddValue(OpBranchNo);
				packer.AddValue(OpEntrustWay);
				packer.AddValue(OpStation);
				packer.AddValue(ExchangeType);
				packer.AddValue(BranchNo);
				packer.AddValue(TradeUnit);
				packer.AddValue(OperatorNo);
				// Reading Pwd here runs the password conversion at packing time, so Password has
				// to be assigned before InitParams is called.
				packer.AddValue(Pwd);
				packer.AddValue(PasswordType);
				packer.AddValue(StockCode);
				packer.AddValue(UserToken);
				packer.AddValue(OrganProp);
				packer.AddValue(TradeUnitStr);
				// The last value pairs with the last declared field, so the two lists end together
				// at fourteen entries.
				packer.AddValue(PtEntrustProp);

//..................End.................
		}
	}
}


#pragma warning restore 1591
