using System;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.VELMENIA.Request
{
	/// <summary>
	/// 持仓转移
	/// </summary>
	public class Req8021008 : IApiReq
	{
		#region 变量定义
		/// <summary>
		/// 唯一标识 通讯级唯一ID 请求序列号:用来唯一定位请求，系统不进行检验，服务委托返回的时候会被返回。
		/// </summary>
		private Int32 requestID;
		/// <summary>
		/// 营业部  营业部代码
		/// </summary>
		private Int32 opBranchNo;
		/// <summary>
		/// 委托方式       	1
		/// 0 证券委托 
		/// 1 因特网委托
		/// 2 电话委托
		/// 3 驻地委托
		/// 其他_<i>其他</i> 
		/// </summary>
		private Char opEntrustWay;
		/// <summary>
		/// 站点地址
		/// </summary>
		private String opStation;
		/// <summary>
		/// 主办方营业部
		/// </summary>
		private Int32 branchNo;
		/// <summary>
		/// 操作员代码 操作员代码
		/// </summary>
		private String operatorNo;
		/// <summary>
		/// 操作密码 加密执行
		/// </summary>
		private String password;
		/// <summary>
		/// 密码方式   	1
		/// 1的时候代表加密
		/// </summary>
		private char passwordType;
		/// <summary>
		/// 交易账号
		/// </summary>
		private String traderId;
		/// <summary>
		/// 组合编码
		/// </summary>
		private String ptcombiNo;
		/// <summary>
		/// 资金账户 资金账户
		/// </summary>
		private String userToken;
		/// <summary>
		/// 产品账户 产品账户
		/// </summary>
		private String prodAccount;
		/// <summary>
		/// [2004]请求个数 请求个数
		/// </summary>
		private Int32 requestNum;
		/// <summary>
		/// 持仓数据 持仓数据
		/// </summary>
		private String positionStr;
		#endregion
		#region 请求属性
		/// <summary>
		/// 唯一标识 通讯级唯一ID 请求序列号:用来唯一定位请求，系统不进行检验，服务委托返回的时候会被返回。
		/// </summary>
		public Int32 RequestID
		{
			// RequestID is never added to the packer in InitParams, so it does not travel as a
			// message field; anything that correlates replies by it must read this property
			// directly.
			get { return requestID; }
			set { requestID = value; }
		}
		/// <summary>
		/// 营业部  营业部代码
		/// </summary>
		public Int32 OpBranchNo
		{
			get { return opBranchNo; }
			set { opBranchNo = value; }
		}
		/// <summary>
		/// 委托方式       	1
		/// 0 证券委托 
		/// 1 因特网委托
		/// 2 电话委托
		/// 3 驻地委托
		/// 其他_<i>其他</i> 
		/// </summary>
		public Char OpEntrustWay
		{
			get { return opEntrustWay; }
			set { opEntrustWay = value; }
		}
		/// <summary>
		/// 站点地址
		/// </summary>
		public String OpStation
		{
			get { return opStation; }
			set { opStation = value; }
		}
		/// <summary>
		/// 主办方营业部
		/// </summary>
		public Int32 BranchNo
		{
			get { return branchNo; }
			set { branchNo = value; }
		}
		/// <summary>
		/// 操作员代码 操作员代码
		/// </summary>
		public String OperatorNo
		{
			get { return operatorNo; }
			set { operatorNo = value; }
		}
		/// <summary>
		/// 操作密码 加密执行
		/// </summary>
		public String Password
		{
			get { return password; }
			set { password = value; }
		}
		/// <summary>
		/// 密码方式   	1
		/// 1的时候代表加密
		/// </summary>
		public char PasswordType
		{
			get { return passwordType; }
			set { passwordType = value; }
		}
		/// <summary>
		/// 交易账号
		/// </summary>
		public String TraderId
		{
			get { return traderId; }
			set { traderId = value; }
		}
		/// <summary>
		/// 组合编码
		/// </summary>
		public String PtcombiNo
		{
			get { return ptcombiNo; }
			set { ptcombiNo = value; }
		}
		/// <summary>
		/// 资金账户 资金账户
		/// </summary>
		public String UserToken
		{
			get { return userToken; }
			set { userToken = value; }
		}
		/// <summary>
		/// 产品账户 产品账户
		/// </summary>
		public String ProdAccount
		{
			get { return prodAccount; }
			set { prodAccount = value; }
		}
		/// <summary>
		/// [2004]请求个数 请求个数
		/// </summary>
		public Int32 RequestNum
		{
			get { return requestNum; }
			set { requestNum = value; }
		}
		/// <summary>
		/// 持仓数据 持仓数据
		/// </summary>
		public String PositionStr
		{
			get { return positionStr; }
			set { positionStr = value; }
		}
		#endregion
		#region 扩展属性
		/// <summary>
		/// 密码转换为加密后的字符数组 【系统自动生成】
		/// </summary>
		public byte[] Pwd
		{
			get
			{
				// Encrypts on every read, so each access returns a new array. The plain text stays
				// in Password; only this encoded form is packed into the raw field.
				return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
			}
		}
		#endregion
		#region IRequest 成员

		/// <summary>
		/// 请求功能号
		/// </summary>
		public int FunctionID
		{
			// Function number the gateway uses to route this request to position transfer; it must
			// match the field layout declared in InitParams.
			get { return 8021008; }
		}

		/// <summary>
		/// 初始化发送参数
		/// </summary>
		/// <param name="packer"></param>
		/// <param name="t2"></param>
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{ 
			// Field declarations and the AddValue calls below pair up by position: 13 fields, then
			// 13 values in the same order. Inserting, removing or reordering one side without the
			// other shifts every later value into the wrong field.
			packer.AddField("1021", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("1902", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("1156", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("242", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("2080", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Declared as raw because Pwd supplies encrypted bytes rather than text.
			packer.AddField("1972", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("1950", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("310", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("456", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("263", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("1032", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("1056", T2PackerFieldType.TYPE_INT, 16000000, 4);
			// PositionStr is sent as one string field, with RequestNum packed just before it as
			// its own separate value.
			packer.AddField("512", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			
			packer.AddValue(OpBranchNo); //前端委托场地 前端委托场地
			packer.AddValue(OpEntrustWay); //委托方式
			packer.AddValue(OpStation); //与交易所通讯的节点信息 与交易所通讯的节点信息
			packer.AddValue(BranchNo); //主办方营业部
			packer.AddValue(OperatorNo); //操作员代码 操作员代码
			// Reading Pwd here runs the encryption at pack time, so Password must be set before
			// InitParams is called.
			packer.AddValue(Pwd); //操作密码 加密执行
			packer.AddValue(PasswordType); //密码方式
			packer.AddValue(TraderId); //交易账号
			packer.AddValue(PtcombiNo); //组合编码
			packer.AddValue(UserToken); //资金账户 资金账户
			packer.AddValue(ProdAccount); //产品账户 产品账户
			packer.AddValue(RequestNum); //[2004]请求个数 请求个数
			packer.AddValue(PositionStr); //持仓数据 持仓数据
			
		}
		#endregion
	}
}
