// file:Response/Rsp8106005.cs
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 期权风控指标计算服务
    /// </summary>
    public class Rsp8106005 : IApiRsp
    {
        /// <summary>
        /// RequestID, ErrorNo and ErrorInfo are never set by Parser, so whoever builds this object
        /// must fill them; ErrorInfo stays null until then.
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
    	/// 同向至少开平同向数量
    	/// </summary>
    	public double OpenRatio { get; set; }
    	/// <summary>
    	/// 锁仓最多开平同向数量
    	/// </summary>
    	public double DropRatio { get; set; }
    	/// <summary>
    	/// 锁仓最多当日开平数量
    	/// </summary>
    	public double DropTodayRatio { get; set; }
    	/// <summary>
    	/// 同向至少开平同向数量(套保)
    	/// </summary>
    	public double OpenFare { get; set; }
    	/// <summary>
    	/// 锁仓最多开平同向数量(套保)
    	/// </summary>
    	public double DropFare { get; set; }
    	/// <summary>
    	/// 锁仓最多当日开平数量(套保)
    	/// </summary>
    	public double DropTodayFare { get; set; }
    	/// <summary>
    	/// 持仓字符串
    	/// </summary>
    	public string PositionStr { get; set; }
    	/// <summary>
    	/// 买卖方向
    	/// </summary>
    	public char EntrustBs { get; set; }
    	
    	/// <summary>
    	/// 数据解析函数
    	/// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
  			// Every field falls back to a default when the reply lacks it: empty string for text,
  			// a space for flags, 0 for numbers. An absent field therefore looks like an empty or
  			// zero value, not an error.
  			TradeUnit = unPacker.GetStr("trade_unit","");
  			TraderId = unPacker.GetStr("trader_id","");
  			ProdAccount = unPacker.GetStr("prod_account","");
  			BrokerId = unPacker.GetStr("broker_id","");
  			AccessPlatType = unPacker.GetChar("access_plat_type",' ');
  			FundAccount = unPacker.GetStr("fund_account","");
  			ExchangeType = unPacker.GetStr("exchange_type","");
  			FutuCode = unPacker.GetStr("futu_code","");
  			// A ratio or quantity of 0 here may mean the gateway sent 0 or sent nothing; the two
  			// cases cannot be told apart.
  			OpenRatio = unPacker.GetDouble("open_ratio",0d);
  			DropRatio = unPacker.GetDouble("drop_ratio",0d);
  			DropTodayRatio = unPacker.GetDouble("drop_today_ratio",0d);
  			OpenFare = unPacker.GetDouble("open_fare",0d);
  			DropFare = unPacker.GetDouble("drop_fare",0d);
  			DropTodayFare = unPacker.GetDouble("drop_today_fare",0d);
  			// PositionStr is read as an opaque string and kept unchanged for the caller.
  			PositionStr = unPacker.GetStr("position_str","");
  			// EntrustBs is read last here but third from last in Rsp8106006; reads are by field
  			// name, so the order of these lines does not matter.
  			EntrustBs = unPacker.GetChar("entrust_bs",' ');
        }
    }
}
