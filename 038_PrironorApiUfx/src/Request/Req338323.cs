using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// 可转债转股查询-上交所股东账户
	/// </summary>
	public class Req338323 : IApiReq
	{
		/// <summary>
		/// 序号
		/// </summary>
		public int RequestID { get; set; }
		/// <summary>
		/// 操作分支机构
		/// </summary>
		public int OpBranchNo { get; set; }
		/// <summary>
		/// 委托方式
		/// </summary>
		public char OpEntrustWay { get; set; }
		/// <summary>
		/// 站点地址
		/// </summary>
		public string OpStation { get; set; }
		/// <summary>
		/// 分支机构
		/// </summary>
		public int BranchNo { get; set; }
		/// <summary>
		/// 客户代码
		/// </summary>
		public string ClientId { get; set; }
		/// <summary>
		/// 资金账号
		/// </summary>
		public string FundAccount { get; set; }
		/// <summary>
		/// 密码（Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp()进行加密）
		/// </summary>
		public byte[] Pwd { get {  return Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password)); } }
		/// <summary>
		/// 密码（若使用通讯密码，则表示明文，长度4-16位)
		/// </summary>
		public string Password { get; set; }
		/// <summary>
		/// 密码类型(0:通讯密码 1:资金密码)
		/// </summary>
		public char PasswordType { get; set; }
		/// <summary>
		/// 用户令牌
		/// </summary>
		public string UserToken { get; set; }
		/// <summary>
		/// 期货交易所类型
		/// </summary>
		public string FutuExchType { get; set; }
		/// <summary>
		/// 买卖方向(客户端上送:2 买 1 卖)
		/// </summary>
		public char EntrustBs { get; set; }
		/// <summary>
		/// 查询方向(客户端上送:0 顺查 1 倒查)
		/// </summary>
		public char QueryDirection { get; set; }
		/// <summary>
		/// 排序方向(客户端上送:0 降序 1 升序)
		/// </summary>
		public char SortDirection { get; set; }
		/// <summary>
		/// 请求记录数
		/// </summary>
		public int RequestNum { get; set; }
		/// <summary>
		/// 定位串
		/// </summary>
		public string PositionStr { get; set; }

		/// <summary>
		/// 请求API编号
		/// </summary>
		public int FunctionID
		{
			get
			{
				// Fixed function number the gateway uses to route this request; it must agree with
				// the field layout packed in InitParams.
				return 338323;
			}
		}
		/// <summary>
		/// 初始化参数，打包
		/// </summary>
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Each field is declared with the same width and scale arguments; the field names are
			// the gateway's numeric tags and must stay as they are for this function.
			packer.AddField("23780", T2PackerFieldType.TYPE_INT, 16000000, 4);//操作分支机构
			packer.AddField("18858", T2PackerFieldType.TYPE_CHAR, 16000000, 4);//委托方式
			packer.AddField("11078", T2PackerFieldType.TYPE_STRING, 16000000, 4);//站点地址
			packer.AddField("906", T2PackerFieldType.TYPE_INT, 16000000, 4);//分支机构
			packer.AddField("9286", T2PackerFieldType.TYPE_STRING, 16000000, 4);//客户代码
			packer.AddField("928", T2PackerFieldType.TYPE_STRING, 16000000, 4);//资金账号
			packer.AddField("23838", T2PackerFieldType.TYPE_RAW, 16000000, 4);//密码（Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp()进行加密）
			packer.AddField("23808", T2PackerFieldType.TYPE_CHAR, 16000000, 4);//密码类型(0:通讯密码 1:资金密码)
			packer.AddField("8502", T2PackerFieldType.TYPE_STRING, 16000000, 4);//用户令牌
			packer.AddField("5820", T2PackerFieldType.TYPE_STRING, 16000000, 4);//期货交易所类型
			packer.AddField("1206", T2PackerFieldType.TYPE_CHAR, 16000000, 4);//买卖方向(客户端上送:2 买 1 卖)
			packer.AddField("25174", T2PackerFieldType.TYPE_CHAR, 16000000, 4);//查询方向(客户端上送:0 顺查 1 倒查)
			packer.AddField("23982", T2PackerFieldType.TYPE_CHAR, 16000000, 4);//排序方向(客户端上送:0 降序 1 升序)
			packer.AddField("23956", T2PackerFieldType.TYPE_INT, 16000000, 4);//请求记录数
			packer.AddField("5758", T2PackerFieldType.TYPE_STRING, 16000000, 4);//定位串


			// Values must be added in the same order as the AddField calls above, one per field,
			// with matching types; packing is positional, so adding, removing or reordering a
			// field on one side only shifts every later value into the wrong slot.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(ClientId);
			packer.AddValue(FundAccount);
			// Pwd is recomputed from Password on every read, so Password must be set before
			// packing; the encoded bytes go into the raw field declared for them.
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
			packer.AddValue(FutuExchType);
			packer.AddValue(EntrustBs);
			packer.AddValue(QueryDirection);
			packer.AddValue(SortDirection);
			// RequestNum sets the page size; PositionStr carries the position string for where the
			// next page starts, read together with QueryDirection and SortDirection.
			packer.AddValue(RequestNum);
			packer.AddValue(PositionStr);
		}
	}
}
