// file:Response/Rsp8106006.cs
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 期权组合保证金计算服务
    /// </summary>
    public class Rsp8106006 : IApiRsp
    {
        /// <summary>
        /// Parser leaves RequestID, ErrorNo and ErrorInfo untouched; the caller must set them, and
        /// ErrorInfo is null until it does.
        /// </summary>
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
	
    	/// <summary>
    	/// 交易单元
    	/// </summary>
    	public string TradeUnit { get; set; }
    	/// <summary>
    	/// 交易员号
    	/// </summary>
    	public string TraderId { get; set; }
    	/// <summary>
    	/// 产品账号
    	/// </summary>
    	public string ProdAccount { get; set; }
    	/// <summary>
    	/// 券商代码
    	/// </summary>
    	public string BrokerId { get; set; }
    	/// <summary>
    	/// 终端类型
    	/// </summary>
    	public char AccessPlatType { get; set; }
    	/// <summary>
    	/// 资产账户
    	/// </summary>
    	public string FundAccount { get; set; }
    	/// <summary>
    	/// 交易所代码
    	/// </summary>
    	public string ExchangeType { get; set; }
    	/// <summary>
    	/// 期货代码
    	/// </summary>
    	public string FutuCode { get; set; }
    	/// <summary>
    	/// 买卖方向
    	/// </summary>
    	public char EntrustBs { get; set; }
    	/// <summary>
    	/// 套保标志
    	/// </summary>
    	public char HedgeType { get; set; }
    	/// <summary>
    	/// 开仓比例
    	/// </summary>
    	public double OpenRatio { get; set; }
    	/// <summary>
    	/// 开仓保证金
    	/// </summary>
    	public double OpenMargin { get; set; }
    	/// <summary>
    	/// 锁单开仓比例
    	/// </summary>
    	public double LockOpenRatio { get; set; }
    	/// <summary>
    	/// 锁单开仓保证金
    	/// </summary>
    	public double LockOpenMargin { get; set; }
    	/// <summary>
    	/// 维持开仓比例
    	/// </summary>
    	public double MaintainOpenRatio { get; set; }
    	/// <summary>
    	/// 维持开仓保证金
    	/// </summary>
    	public double MaintainOpenMargin { get; set; }
    	/// <summary>
    	/// 持仓字符串
    	/// </summary>
    	public string PositionStr { get; set; }
    	
    	/// <summary>
    	/// 数据解析函数
    	/// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
  			// Missing fields never raise an error: text becomes empty, flags become a space and
  			// amounts become 0, so a missing margin reads as zero margin.
  			TradeUnit = unPacker.GetStr("trade_unit","");
  			TraderId = unPacker.GetStr("trader_id","");
  			ProdAccount = unPacker.GetStr("prod_account","");
  			BrokerId = unPacker.GetStr("broker_id","");
  			AccessPlatType = unPacker.GetChar("access_plat_type",' ');
  			FundAccount = unPacker.GetStr("fund_account","");
  			ExchangeType = unPacker.GetStr("exchange_type","");
  			FutuCode = unPacker.GetStr("futu_code","");
  			EntrustBs = unPacker.GetChar("entrust_bs",' ');
  			// A space in HedgeType means the flag was absent, since no other default is used for
  			// it.
  			HedgeType = unPacker.GetChar("hedge_type",' ');
  			// Each ratio is paired with a margin amount, for normal, lock and maintain opening. A
  			// ratio of 0 with a nonzero margin, or the other way round, can be a missing field
  			// rather than a real value.
  			OpenRatio = unPacker.GetDouble("open_ratio",0d);
  			OpenMargin = unPacker.GetDouble("open_margin",0d);
  			LockOpenRatio = unPacker.GetDouble("lock_open_ratio",0d);
  			LockOpenMargin = unPacker.GetDouble("lock_open_margin",0d);
  			MaintainOpenRatio = unPacker.GetDouble("maintain_open_ratio",0d);
  			MaintainOpenMargin = unPacker.GetDouble("maintain_open_margin",0d);
  			// PositionStr is stored as received for the caller to use; this class never interprets
  			// it.
  			PositionStr = unPacker.GetStr("position_str","");
        }
    }
}
