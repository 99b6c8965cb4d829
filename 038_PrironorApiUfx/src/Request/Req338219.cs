/*
 * Holds the inputs of one call with function number 338219 and writes them into a packer as a
 * single record. The caller sets the properties, then the connection layer reads FunctionID and
 * calls InitParams, which first declares every column and then appends one value per column in the
 * same sequence. The password is never packed as text: the Pwd getter converts and encodes it at
 * the moment of packing. RequestID is kept on the object but is not among the packed columns.
 */
namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// Implements the request contract of the T2 connection layer, which takes the service number
	/// from FunctionID and the body from InitParams.
	/// </summary>
	public class Req338219:Prironor.Api.Ufx.T2Conn.IApiReq
	{
		///<summary>
		///请求标识号 请求标识号
		///<summary>
		public int RequestID { get; set; }
		///<summary>
		///操作分支代码 操作分支代码
		///<summary>
		public int OpBranchNo { get; set; }
		///<summary>
		///操作委托方式 操作委托方式
		///<summary>
		public char OpEntrustWay { get; set; }
		///<summary>
		///委托站点 委托站点
		///<summary>
		public string OpStation { get; set; }
		///<summary>
		///营业部代码 营业部代码
		///<summary>
		public int BranchNo { get; set; }
		///<summary>
		///客户号 客户号
		///<summary>
		public string ClientId { get; set; }
		///<summary>
		///资金账户 资金账户
		///<summary>
		public string FundAccount { get; set; }
		///<summary>
		///资金密码 资金密码
		///<summary>
		public string Password { get; set; }
		/// <summary>
		/// Recomputed on every read: the text in Password is turned into bytes by PwdString2Byte
		/// and then passed through EncodeExCSharp, so any change to Password before packing is
		/// reflected in what is sent.
		/// </summary>
		public byte[] Pwd{get{return Impl.Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(this.Password));}}///<summary>
		///资金密码类别 资金密码类别
		///<summary>
		public char PasswordType { get; set; }
		///<summary>
		///动态口令 动态口令
		///<summary>
		public string UserToken { get; set; }
		///<summary>
		///交易类型 交易类型
		///<summary>
		public string FutuExchType { get; set; }
		///<summary>
		///期货交易账户 期货交易账户
		///<summary>
		public string FuturesAccount { get; set; }
		///<summary>
		///期货合约代码 期货合约代码
		///<summary>
		public string FutuCode { get; set; }
		///<summary>
		///买入方向 买入方向
		///<summary>
		public char BuyFuturesDirection { get; set; }
		///<summary>
		///买入投保标志 买入投保标志
		///<summary>
		public char BuyHedgeType { get; set; }
		///<summary>
		///买入报价 买入报价
		///<summary>
		public double BuyQuotePrice { get; set; }
		///<summary>
		///买入报价量 买入报价量
		///<summary>
		public int BuyQuoteAmount { get; set; }
		///<summary>
		///买入引用 买入引用
		///<summary>
		public string BuyEntrustReference { get; set; }
		///<summary>
		///卖出方向 卖出方向
		///<summary>
		public char SellFuturesDirection { get; set; }
		///<summary>
		///卖出投保标志 卖出投保标志
		///<summary>
		public char SellHedgeType { get; set; }
		///<summary>
		///卖出报价 卖出报价
		///<summary>
		public double SellQuotePrice { get; set; }
		///<summary>
		///卖出报价量 卖出报价量
		///<summary>
		public int SellQuoteAmount { get; set; }
		///<summary>
		///卖出引用 卖出引用
		///<summary>
		public string SellEntrustReference { get; set; }
		///<summary>
		///询价号 询价号
		///<summary>
		public string InquiryId { get; set; }
		///<summary>
		///确认询价号 确认询价号
		///<summary>
		public string ForquoteConfirmId { get; set; }
		///<summary>
		///委托附言 委托附言
		///<summary>
		public string EntrustOccasion { get; set; }
		///<summary>
		///报价引用 报价引用
		///<summary>
		public string QuoteReference { get; set; }
		/// <summary>
		/// Leaves every property at its default, so fields the caller does not set reach InitParams
		/// as 0, '\0' or null.
		/// </summary>
		public Req338219()
		{
		}
		/// <summary>
		/// Fixed service number, the same for every instance and independent of the property
		/// values.
		/// </summary>
		public int FunctionID { get { return 338219; } }
		/// <summary>
		/// Builds a one-row record: all columns are declared before any value, and the AddValue
		/// calls fill them by position, so both lists must keep the same order and count (26 each).
		/// Adding a field to only one list shifts every later value into the wrong column.
		/// </summary>
		public void InitParams(Comm.IT2Packer packer,Comm.IT2DataHandler t2=null)
		{
			packer.AddField("operation_branch_no",Comm.T2PackerFieldType.TYPE_INT,16000000, 4);
			packer.AddField("operation_entrust_way",Comm.T2PackerFieldType.TYPE_CHAR,16000000, 4);
			packer.AddField("operation_station",Comm.T2PackerFieldType.TYPE_STRING,16000000, 4);
			packer.AddField("branch_no",Comm.T2PackerFieldType.TYPE_INT,16000000, 4);
			packer.AddField("client_id",Comm.T2PackerFieldType.TYPE_STRING,16000000, 4);
			packer.AddField("fund_account",Comm.T2PackerFieldType.TYPE_STRING,16000000, 4);
			// Declared as raw rather than string because the value placed here is the encoded byte
			// array from Pwd, not the Password text.
			packer.AddField("password",Comm.T2PackerFieldType.TYPE_RAW,16000000, 4);
			packer.AddField("password_type",Comm.T2PackerFieldType.TYPE_CHAR,16000000, 4);
			packer.AddField("user_token",Comm.T2PackerFieldType.TYPE_STRING,16000000, 4);
			packer.AddField("futu_exch_type",Comm.T2PackerFieldType.TYPE_STRING,16000000, 4);
			packer.AddField("futures_account",Comm.T2PackerFieldType.TYPE_STRING,16000000, 4);
			packer.AddField("futu_code",Comm.T2PackerFieldType.TYPE_STRING,16000000, 4);
			packer.AddField("buy_futures_direction",Comm.T2PackerFieldType.TYPE_CHAR,16000000, 4);
			packer.AddField("buy_hedge_type",Comm.T2PackerFieldType.TYPE_CHAR,16000000, 4);
			packer.AddField("buy_quote_price",Comm.T2PackerFieldType.TYPE_DOUBLE,16000000, 4);
			packer.AddField("buy_quote_amount",Comm.T2PackerFieldType.TYPE_INT,16000000, 4);
			packer.AddField("buy_entrust_reference",Comm.T2PackerFieldType.TYPE_STRING,16000000, 4);
			packer.AddField("sell_futures_direction",Comm.T2PackerFieldType.TYPE_CHAR,16000000, 4);
			packer.AddField("sell_hedge_type",Comm.T2PackerFieldType.TYPE_CHAR,16000000, 4);
			packer.AddField("sell_quote_price",Comm.T2PackerFieldType.TYPE_DOUBLE,16000000, 4);
			packer.AddField("sell_quote_amount",Comm.T2PackerFieldType.TYPE_INT,16000000, 4);
			packer.AddField("sell_entrust_reference",Comm.T2PackerFieldType.TYPE_STRING,16000000, 4);
			packer.AddField("inquiry_id",Comm.T2PackerFieldType.TYPE_STRING,16000000, 4);
			packer.AddField("forquote_confirm_id",Comm.T2PackerFieldType.TYPE_STRING,16000000, 4);
			packer.AddField("entrust_occasion",Comm.T2PackerFieldType.TYPE_STRING,16000000, 4);
			packer.AddField("quote_reference",Comm.T2PackerFieldType.TYPE_STRING,16000000, 4);
			// Values start here; this first value fills operation_branch_no, the first declared
			// column, and each later value fills the next column in declaration order.
			packer.AddValue(this.OpBranchNo);
			packer.AddValue(this.OpEntrustWay);
			packer.AddValue(this.OpStation);
			packer.AddValue(this.BranchNo);
			packer.AddValue(this.ClientId);
			packer.AddValue(this.FundAccount);
			// Pwd, not Password, fills the raw password column, so the encoding runs once per
			// InitParams call.
			packer.AddValue(this.Pwd);
			packer.AddValue(this.PasswordType);
			packer.AddValue(this.UserToken);
			packer.AddValue(this.FutuExchType);
			packer.AddValue(this.FuturesAccount);
			packer.AddValue(this.FutuCode);
			packer.AddValue(this.BuyFuturesDirection);
			packer.AddValue(this.BuyHedgeType);
			// Prices are doubles and amounts are ints, matching the TYPE_DOUBLE and TYPE_INT
			// columns declared for the buy side; the sell side repeats the same pattern.
			packer.AddValue(this.BuyQuotePrice);
			packer.AddValue(this.BuyQuoteAmount);
			packer.AddValue(this.BuyEntrustReference);
			packer.AddValue(this.SellFuturesDirection);
			packer.AddValue(this.SellHedgeType);
			packer.AddValue(this.SellQuotePrice);
			packer.AddValue(this.SellQuoteAmount);
			packer.AddValue(this.SellEntrustReference);
			packer.AddValue(this.InquiryId);
			packer.AddValue(this.ForquoteConfirmId);
			packer.AddValue(this.EntrustOccasion);
			// Last value, pairing with the last declared column quote_reference; a new column has
			// to be appended at the same position in both lists.
			packer.AddValue(this.QuoteReference);
		}
	}
}
