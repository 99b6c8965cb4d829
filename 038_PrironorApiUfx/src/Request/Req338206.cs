/*
 * Builds one request for function 338206. Callers set the properties, then InitParams declares 18
 * fields on the supplied packer and appends one value per field. The trading password is sent as
 * encoded bytes, not as the plain Password string. Declarations and values must stay in the same
 * order, because each AddValue fills the next declared field.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Request
{
	public class Req338206 :IApiReq
	{
		/// <summary>
		/// RequestID belongs to IApiReq, but InitParams does not write it into the packer.
		/// </summary>
		public int RequestID { get; set; }
		/// <summary>
		/// 委托方式 
		/// </summary>
		public char OpEntrustWay { get; set; }
		/// <summary>
		/// 站点地址 
		/// </summary>
		public string OpStation { get; set; }
		/// <summary>
		/// 境内营业部编码 
		/// </summary>
		public int BranchNo { get; set; }
		/// <summary>
		/// 客户代码 
		/// </summary>
		public string ClientId { get; set; }
		/// <summary>
		/// 资金账户 
		/// </summary>
		public string FundAccount { get; set; }
		/// <summary>
		/// 交易密码 
		/// </summary>
		public string Password { get; set; }
		/// <summary>
		/// 交易密码 
		/// </summary>
		public byte[] Pwd
		{
			// Recomputed on every read from the current Password: Tool.PwdString2Byte converts it
			// to bytes and Crypto.EncodeExCSharp encodes them, so a change to Password shows up in
			// the next packed value.
			get
			{
				return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
			}
		}
		/// <summary>
		/// 客户端标识 
		/// </summary>
		public string UserToken { get; set; }
		/// <summary>
		/// 期货账户 
		/// </summary>
		public string FuturesAccount { get; set; }
		public string FutuCode { get; set; }
		public char ApplyFlag { get; set; }
		public int ApplyAmount { get; set; }
		public int ExerciseNo { get; set; }
		/// <summary>
		/// 委托场合 
		/// </summary>
		public string EntrustOccasion { get; set; }
		/// <summary>
		/// 序号 
		/// </summary>
		public int SessionNo { get; set; }
		/// <summary>
		/// 参考号 
		/// </summary>
		public string ExerciseReference { get; set; }
		/// <summary>
		/// 交易所类型 
		/// </summary>
		public string FutuExchType { get; set; }
		public string ConfirmId { get; set; }
		public char ExecReportType { get; set; }
		/// <summary>
		/// Each property keeps its type default until set, and InitParams packs whatever values are
		/// present.
		/// </summary>
		public Req338206()
		{
		}
		/// <summary>
		/// Fixed identifier for this request type, independent of any property.
		/// </summary>
		public int FunctionID { get { return 338206; } }
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			packer.AddField(StringTable.Get(18858), T2PackerFieldType.TYPE_CHAR, 1600_0000, 4);
			packer.AddField(StringTable.Get(11078), T2PackerFieldType.TYPE_STRING, 1600_0000, 4);
			packer.AddField(StringTable.Get(906), T2PackerFieldType.TYPE_INT, 1600_0000, 4);
			packer.AddField(StringTable.Get(9286), T2PackerFieldType.TYPE_STRING, 1600_0000, 4);
			packer.AddField(StringTable.Get(928), T2PackerFieldType.TYPE_STRING, 1600_0000, 4);
			// This is the only TYPE_RAW field, and it lines up with the sixth value, the encoded
			// Pwd bytes.
			packer.AddField(StringTable.Get(23838), T2PackerFieldType.TYPE_RAW, 1600_0000, 4);
			packer.AddField(StringTable.Get(8502), T2PackerFieldType.TYPE_STRING, 1600_0000, 4);
			packer.AddField(StringTable.Get(10602), T2PackerFieldType.TYPE_STRING, 1600_0000, 4);
			packer.AddField(StringTable.Get(3234), T2PackerFieldType.TYPE_STRING, 1600_0000, 4);
			packer.AddField(StringTable.Get(13238), T2PackerFieldType.TYPE_CHAR, 1600_0000, 4);
			packer.AddField(StringTable.Get(13262), T2PackerFieldType.TYPE_INT, 1600_0000, 4);
			packer.AddField(StringTable.Get(13142), T2PackerFieldType.TYPE_INT, 1600_0000, 4);
			packer.AddField(StringTable.Get(10824), T2PackerFieldType.TYPE_STRING, 1600_0000, 4);
			packer.AddField(StringTable.Get(8662), T2PackerFieldType.TYPE_INT, 1600_0000, 4);
			packer.AddField(StringTable.Get(13168), T2PackerFieldType.TYPE_STRING, 1600_0000, 4);
			packer.AddField(StringTable.Get(5820), T2PackerFieldType.TYPE_STRING, 1600_0000, 4);
			packer.AddField(StringTable.Get(3256), T2PackerFieldType.TYPE_STRING, 1600_0000, 4);
			packer.AddField(StringTable.Get(13412), T2PackerFieldType.TYPE_CHAR, 1600_0000, 4);
			// Values follow the declarations one for one: the TYPE_CHAR fields take OpEntrustWay,
			// ApplyFlag and ExecReportType, and the TYPE_INT fields take BranchNo, ApplyAmount,
			// ExerciseNo and SessionNo. A new property needs its field and its value added at the
			// same position.
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(ClientId);
			packer.AddValue(FundAccount);
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			packer.AddValue(FuturesAccount);
			packer.AddValue(FutuCode);
			packer.AddValue(ApplyFlag);
			packer.AddValue(ApplyAmount);
			packer.AddValue(ExerciseNo);
			packer.AddValue(EntrustOccasion);
			packer.AddValue(SessionNo);
			packer.AddValue(ExerciseReference);
			packer.AddValue(FutuExchType);
			packer.AddValue(ConfirmId);
			// Last of the 18 values, matching the 18th declared field.
			packer.AddValue(ExecReportType);
		}
	}
}
