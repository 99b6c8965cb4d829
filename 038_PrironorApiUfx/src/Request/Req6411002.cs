using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// Req6411002 期货委托
	/// </summary>
	public class Req6411002 : IApiReq
	{
		/// <summary>
		/// 请求序号
		/// </summary>
		public int RequestID { get; set; }
		/// <summary>
		/// 操作分支机构
		/// </summary>
		public int OpBranchNo { get; set; }
		/// <summary>
		/// 操作委托方式
		/// </summary>
		public char OpEntrustWay { get; set; }
		/// <summary>
		/// 操作站点
		/// </summary>
		public string OpStation { get; set; }
		/// <summary>
		/// 资金账户
		/// </summary>
		public string PtinvestAccount { get; set; }
		/// <summary>
		/// 分支机构
		/// </summary>
		public int BranchNo { get; set; }
		/// <summary>
		/// 交易单元
		/// </summary>
		public string TradeUnit { get; set; }
		/// <summary>
		/// 操作员
		/// </summary>
		public string OperatorNo { get; set; }
		/// <summary>
		/// 10 原密码
		/// 20 新密码
		/// 30 证券密码
		/// 70 资金密码
		/// 40 买入密码
		/// 41 卖出密码
		/// 21 网络服务密码
		/// </summary>
		public char PasswordType { get; set; }
		/// <summary>
		/// 登录成功时自动返回（ExFunction=103）
		/// </summary>
		public string UserToken { get; set; }
		/// <summary>
		/// 期货代码
		/// </summary>
		public string FutuCode { get; set; }
		/// <summary>
		/// 交易所类别
		/// </summary>
		public string ExchangeType { get; set; }
		/// <summary>
		/// 买卖方向
		/// 1	买入
		/// 2	卖出
		/// </summary>
		public char EntrustBs { get; set; }
		/// <summary>
		/// 期货交易方向
		/// </summary>
		public char FuturesDirection { get; set; }
		/// <summary>
		/// 投保标志
		/// 1 投机
		/// 4 套头
		/// </summary>
		public char HedgeType { get; set; }
		/// <summary>
		/// 委托数量
		/// </summary>
		public int EntrustAmount { get; set; }
		/// <summary>
		/// 委托价格
		/// </summary>
		public double EntrustPrice { get; set; }
		/// <summary>
		/// 委托属性
		/// </summary>
		public string PtEntrustProp { get; set; }
		/// <summary>
		/// 时间条件
		/// 0	非立即成交
		/// 1	立即成交
		/// </summary>
		public char TimeCondition { get; set; }
		/// <summary>
		/// 数量条件
		/// 0	任意数量
		/// 1	最小数量
		/// </summary>
		public char VolumeCondition { get; set; }
		/// <summary>
		/// 最小数量
		/// </summary>
		public int FexMinVolume { get; set; }
		/// <summary>
		/// 期货期权组合策略方案编码
		/// </summary>
		public string SchemeNo { get; set; }
		/// <summary>
		/// 期货期权组合策略明细编码
		/// </summary>
		public string SchemedetailNo { get; set; }
		/// <summary>
		/// 方向码（价差交易）
		/// </summary>
		public int DirectNo { get; set; }
		/// <summary>
		/// 批次号
		/// </summary>
		public int BatchNo { get; set; }
		/// <summary>
		/// 客户引用（自定义）
		/// </summary>
		public string EntrustReference { get; set; }
		/// <summary>
		/// 组合号
		/// </summary>
		public string CombiNo { get; set; }
		/// <summary>
		/// 激活价格（价格优于该价时触发）
		/// </summary>
		public double SpringPrice { get; set; }
		/// <summary>
		/// 有效期类型
		/// 0	当日有效
		/// 1	指定日前有效
		/// 2	撤销前有效
		/// 3	成交后取消
		/// 4	交易所确认成交后取消（上期所专用）
		/// </summary>
		public int ValidDate { get; set; }
		/// <summary>
		/// 连带类型
		/// 0	独立
		/// 1	被连带
		/// 2	主动连带
		/// 3	被动连带
		/// </summary>
		public char WeaveType { get; set; }
		/// <summary>
		/// 合约代码2（仅在价差交易时有意义）
		/// </summary>
		public string SecondCode { get; set; }
		/// <summary>
		/// 套利合约标识0：普通1：套利合约（只在读取委托时返回该字段）
		/// </summary>
		public string ArbitCode { get; set; }
		/// <summary>
		/// 备用
		/// 备用字段(期权询价,表示买开)
		/// </summary>
		public string EntrustOccasion { get; set; }
		/// <summary>
		/// 密码
		/// </summary>
		public string Password { get; set; }

		/// <summary>
		/// 加密后的密码
		/// </summary>
		public byte[] Pwd
		{
			// The encryption runs on every read, and InitParams reads it once per packed message.
			// Password must be set before packing, since the conversion runs on whatever value it
			// holds at that moment.
			get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
		}

		/// <summary>
		/// Every field keeps its type default until set: 0 for numbers, '\0' for chars, null for
		/// strings. Those defaults are packed as they are.
		/// </summary>
		public Req6411002()
		{
		}
        
		public int FunctionID
		{
			// The server routes the request by this fixed function number. It must match the field
			// layout packed in InitParams.
			get { return 6411002; }
		}
        
		/// <summary>
		/// The t2 handler is not used here; only the packer is written to.
		/// </summary>
		public void InitParams(IT2Packer packer, IT2DataHandler t2=null)
		{
			// Twenty-seven fields are declared and 27 values follow. Properties such as
			// SpringPrice, ValidDate, WeaveType, SecondCode, ArbitCode and EntrustOccasion are
			// never packed, so setting them has no effect on the message.
			packer.AddField("2878", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("3204", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("2420", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("3292", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("2722", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("3294", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("3306", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// The password is packed as raw bytes, matching the byte[] returned by Pwd rather than
			// the plain Password string.
			packer.AddField("2866", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("2856", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("3154", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("3290", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("2572", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("3326", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("3316", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("3312", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// The one double field pairs with EntrustPrice at the 16th value, so the price comes
			// before the amount on the wire.
			packer.AddField("3336", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
			packer.AddField("3072", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("3276", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("3270", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("3302", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("2336", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("2354", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("3448", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("3386", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("3216", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("3344", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("3348", T2PackerFieldType.TYPE_INT, 16000000, 4);
			// Values must be added in exactly the order of the AddField calls above: the packer
			// pairs each value with a field by position, not by name. Reordering either list sends
			// a value under another field's type and tag.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(PtinvestAccount);
			packer.AddValue(BranchNo);
			packer.AddValue(TradeUnit);
			packer.AddValue(OperatorNo);
			// This slot takes the encrypted bytes from Pwd, never the plain Password text.
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
			packer.AddValue(FutuCode);
			packer.AddValue(ExchangeType);
			packer.AddValue(EntrustBs);
			packer.AddValue(FuturesDirection);
			packer.AddValue(HedgeType);
			packer.AddValue(EntrustPrice);
			packer.AddValue(PtEntrustProp);
			packer.AddValue(TimeCondition);
			packer.AddValue(VolumeCondition);
			packer.AddValue(FexMinVolume);
			packer.AddValue(SchemeNo);
			packer.AddValue(SchemedetailNo);
			packer.AddValue(DirectNo);
			packer.AddValue(BatchNo);
			packer.AddValue(EntrustReference);
			packer.AddValue(CombiNo);
			// EntrustAmount is the 27th value and pairs with the last declared field, an int, even
			// though the property sits earlier in the class. Keep it last unless the field list
			// moves with it.
			packer.AddValue(EntrustAmount);
		}
	}
}
