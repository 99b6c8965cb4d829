using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// Holds one cash-flow record from a 332252 reply. Parser fills it from the current row of the
	/// reply message.
	/// </summary>
	public class Rsp332252 : IApiRsp
	{
		/// <summary>
		/// 的请求序号
		/// </summary>
		public int RequestID { get; set; }
		/// <summary>
		/// 错误代码
		/// </summary>
		public int ErrorNo { get; set; }
		/// <summary>
		/// 错误信息
		/// </summary>
		public string ErrorInfo { get; set; }
		/// <summary>
		/// 发生日期
		/// </summary>
		public int BusinessDate { get; set; }
		/// <summary>
		/// 流水号
		/// </summary>
		public int SerialNo { get; set; }
		/// <summary>
		/// 业务标识
		/// </summary>
		public int BusinessFlag { get; set; }
		/// <summary>
		/// 业务名称
		/// </summary>
		public string BusinessName { get; set; }
		/// <summary>
		/// 发生金额
		/// </summary>
		public double OccurBalance { get; set; }
		/// <summary>
		/// 资金发生后金额
		/// </summary>
		public double PostBalance { get; set; }
		/// <summary>
		/// 币种代码
		/// </summary>
		public string MoneyType { get; set; }
		/// <summary>
		/// 备注说明信息
		/// </summary>
		public string Remark { get; set; }
		/// <summary>
		/// 委托方向
		/// </summary>
		public char EntrustBs { get; set; }
		/// <summary>
		/// 发生数量
		/// </summary>
		public int OccurAmount { get; set; }
		/// <summary>
		/// 交易市场
		/// </summary>
		public string ExchangeType { get; set; }
		/// <summary>
		/// 股东代码
		/// </summary>
		public string StockAccount { get; set; }
		/// <summary>
		/// 证券代码
		/// </summary>
		public string StockCode { get; set; }
		/// <summary>
		/// 证券名称
		/// </summary>
		public string StockName { get; set; }
		/// <summary>
		/// 成交价
		/// </summary>
		public double BusinessPrice { get; set; }
		/// <summary>
		/// 成交时间
		/// </summary>
		public int BusinessTime { get; set; }
		/// <summary>
		/// 资产属性
		/// </summary>
		public char AssetProp { get; set; }
		/// <summary>
		/// 定位串
		/// </summary>
		public string PositionStr { get; set; }
		/// <summary>
		/// 银行代码
		/// </summary>
		public string BankNo { get; set; }
		/// <summary>
		/// 发生前金额
		/// </summary>
		public double BeforBalance { get; set; }
		
		/// <summary>
		/// Each field is read by its wire name. A missing field takes the default given in the
		/// call, so a value of 0, an empty string or a space cannot be told apart from an absent
		/// field. RequestID is not set here.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// A nonzero ErrorNo carries the gateway's failure. The other fields are still read, so
			// callers should check ErrorNo before trusting them.
			this.ErrorNo = unPacker.GetInt("error_no", 0);
			this.ErrorInfo = unPacker.GetStr("error_info", "");
			// Date and time come back as plain integers, with no parsing or range check.
			this.BusinessDate = unPacker.GetInt("business_date", 0);
			this.SerialNo = unPacker.GetInt("serial_no", 0);
			this.BusinessFlag = unPacker.GetInt("business_flag", 0);
			this.BusinessName = unPacker.GetStr("business_name", "");
			// Amounts and prices are doubles, so the usual binary rounding applies to money
			// values.
			this.OccurBalance = unPacker.GetDouble("occur_balance", 0.0);
			this.PostBalance = unPacker.GetDouble("post_balance", 0.0);
			this.MoneyType = unPacker.GetStr("money_type", "");
			this.Remark = unPacker.GetStr("remark", "");
			// Single-character flags fall back to a space, not '\0', when the field is absent.
			this.EntrustBs = unPacker.GetChar("entrust_bs", ' ');
			this.OccurAmount = unPacker.GetInt("occur_amount", 0);
			this.ExchangeType = unPacker.GetStr("exchange_type", "");
			this.StockAccount = unPacker.GetStr("stock_account", "");
			this.StockCode = unPacker.GetStr("stock_code", "");
			this.StockName = unPacker.GetStr("stock_name", "");
			this.BusinessPrice = unPacker.GetDouble("business_price", 0.0);
			this.BusinessTime = unPacker.GetInt("business_time", 0);
			this.AssetProp = unPacker.GetChar("asset_prop", ' ');
			this.PositionStr = unPacker.GetStr("position_str", "");
			this.BankNo = unPacker.GetStr("bank_no", "");
			this.BeforBalance = unPacker.GetDouble("befor_balance", 0.0);
		}
	}
}
