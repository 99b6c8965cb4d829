using System.Collections.Generic;

namespace Prironor.Api.Ufx.Request
{
	// T2标题：发行清盘委托 *
	// 功能号：33106
	// 构造包用类名：SubI33106
	// 所有包要求必传字段：会话、功能号

	/// <summary>
	/// 功能：发行清盘委托
	/// id：33106
	/// 废弃：否
	/// </summary>
	public class SubI33106 : T2Conn.IApiMcReq
	{
			/// <summary>
		    /// 请求标识号,必填
		    /// </summary>
			public int RequestID { get;  set; }
			/// <summary>
		    /// 操作分支机构,必填
		    /// </summary>
			public int OpBranchNo { get;  set; }
			/// <summary>
		    /// 委托方式,必填
		    /// </summary>
			public char OpEntrustWay { get;  set; }
			/// <summary>
		    /// 客户端物理地址,必填
		    /// </summary>
			public string OpStation { get;  set; }
			/// <summary>
		    /// 分支号,必填
		    /// </summary>
			public int BranchNo { get;  set; }
			/// <summary>
		    /// 资金账户,必填
		    /// </summary>
			public string FundAccount { get;  set; }
			/// <summary>
		    /// 交易密码,必填
		    /// </summary>
			public string Password { get;  set; }
			/// <summary>
		    /// 下单用户凭证,必填
		    /// </summary>
			public string UserToken { get;  set; }
			/// <summary>
		    /// 发行类型,必填
		    /// </summary>
			public int IssueType { get;  set; }

		/// <summary>
		/// 功能号
		/// </summary>
		public int FunctionID { get {return 620001;} }


			/// 获取订阅的KEY
			public string GetKey() { return IssueType.ToString(); }

			/// 二进制的交易密码
			public byte[] Pwd { get { return Impl.Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(Password));} }


			/// 向请求包填充字段
			public void InitParams( Comm.IT2Packer packer, Comm.IT2DataHandler t2 = null )
			{
				// All fields are declared before any value is added, and values fill these fields
				// by position, so this list and the AddValue calls below must keep the same order.
				packer.AddField(  "c0", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
				packer.AddField(  "c1", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
				packer.AddField(  "c2", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
				packer.AddField(  "c5", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
				// c6 is declared as raw because Pwd yields an encoded byte array rather than a
				// string.
				packer.AddField(  "c6", Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
				packer.AddField(  "c8", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
				packer.AddField(  "c10", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
				packer.AddField(  "c83", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);

				// The order follows the field list, not the property order: UserToken fills c8
				// before FundAccount fills c10.
				packer.AddValue(OpBranchNo);
				packer.AddValue(OpEntrustWay);
				packer.AddValue(OpStation);
				packer.AddValue(BranchNo);
				// Pwd converts and encodes Password anew each time it is read.
				packer.AddValue(Pwd);
				packer.AddValue(UserToken);
				packer.AddValue(FundAccount);
				// Unlike the subscriber classes, IssueType is settable here, and GetKey returns
				// this same value as a string.
				packer.AddValue(IssueType);
			}

			//
			// Summary:
			//     将本实例的请求参数合并到指定实例
			//
			// Parameters:
			//   req:
			//     需要合并到的请求实例
			//
			//   mod:
			//     合并模式
			public void Merge( T2Conn.IApiMcReq req, T2Conn.ReqMergeType mod) 
			{}

		public List<string> list { get; set; }

	};
}
