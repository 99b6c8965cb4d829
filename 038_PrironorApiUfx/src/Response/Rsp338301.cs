using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
  /// <summary>
  /// One order reply from the futures gateway. Parser fills every field except RequestID, ErrorNo
  /// and ErrorInfo, which keep whatever value they already had.
  /// </summary>
  public class Rsp338301 : IApiRsp
  {
    /// <summary>
    /// 请求序列号
    /// </summary>	
    public int RequestID { get; set; }

		/// <summary>
    /// 错误编码
    /// </summary>	
    public int ErrorNo { get; set; }

		/// <summary>
    /// 错误信息
    /// </summary>	
    public string ErrorInfo { get; set; }

		/// <summary>
    /// 批量下单编号
    /// </summary>	
    public int BatchNo { get; set; }

		/// <summary>
    /// 委托批号
    /// </summary>	
    public int EntrustNo { get; set; }

		/// <summary>
    /// 资金账号
    /// </summary>	
    public string FundAccount { get; set; }

		/// <summary>
    /// 交易所类型
    /// </summary>	
    public string FutuExchType { get; set; }

		/// <summary>
    /// 期货账号
    /// </summary>	
    public string FuturesAccount { get; set; }

		/// <summary>
    /// 期货代码
    /// </summary>	
    public string FutuCode { get; set; }

		/// <summary>
    /// 币种
    /// </summary>	
    public string MoneyType { get; set; }

		/// <summary>
    /// 买卖方向
    /// </summary>	
    public char FuturesDirection { get; set; }

		/// <summary>
    /// 委托价格
    /// </summary>	
    public double FutuEntrustPrice { get; set; }

		/// <summary>
    /// 买卖标识
    /// </summary>	
    public char EntrustBs { get; set; }

		/// <summary>
    /// 投机套保
    /// </summary>	
    public char HedgeType { get; set; }

		/// <summary>
    /// 委托状态
    /// </summary>	
    public char EntrustStatus { get; set; }

		/// <summary>
    /// 委托时间
    /// </summary>	
    public int EntrustTime { get; set; }

		/// <summary>
    /// 申报时间
    /// </summary>	
    public int ReportTime { get; set; }

		/// <summary>
    /// 成交数量
    /// </summary>	
    public int BusinessAmount { get; set; }

		/// <summary>
    /// 委托数量
    /// </summary>	
    public int EntrustAmount { get; set; }

		/// <summary>
    /// 撤单数量
    /// </summary>	
    public int WithdrawAmount { get; set; }

		/// <summary>
    /// 委托保证金
    /// </summary>	
    public double CurrEntrustMargin { get; set; }

		/// <summary>
    /// 委托类型
    /// </summary>	
    public char EntrustType { get; set; }

		/// <summary>
    /// 保证金确认编号
    /// </summary>	
    public string ConfirmId { get; set; }

		/// <summary>
    /// 委托费用
    /// </summary>	
    public double CurrEntrustFare { get; set; }

		/// <summary>
    /// 强平标识
    /// </summary>	
    public char ForcedropReason { get; set; }

		/// <summary>
    /// 错误信息
    /// </summary>	
    public string ErrorMessage { get; set; }

		/// <summary>
    /// 折合成交金额
    /// </summary>	
    public double BusinessBalance { get; set; }

		/// <summary>
    /// 委托属性
    /// </summary>	
    public string EntrustProp { get; set; }

		/// <summary>
    /// 套利合约代码
    /// </summary>	
    public string ArbitCode { get; set; }

		/// <summary>
    /// 远期合约代码
    /// </summary>	
    public string SecondCode { get; set; }

		/// <summary>
    /// 套利指令类型
    /// </summary>	
    public char WeaveType { get; set; }

		/// <summary>
    /// 叠加价差
    /// </summary>	
    public double SpringPrice { get; set; }

		/// <summary>
    /// 有效期类型
    /// </summary>	
    public char TimeCondition { get; set; }

		/// <summary>
    /// 有效期
    /// </summary>	
    public int ValidDate { get; set; }

		/// <summary>
    /// 成交量类型
    /// </summary>	
    public char VolumeCondition { get; set; }

		/// <summary>
    /// 最小成交量
    /// </summary>	
    public int FexMinVolume { get; set; }

		/// <summary>
    /// 席位编号
    /// </summary>	
    public string ReportId { get; set; }

		/// <summary>
    /// 交易节次
    /// </summary>	
    public int SessionNo { get; set; }

		/// <summary>
    /// 报盘员
    /// </summary>	
    public string EntrustReference { get; set; }

		/// <summary>
    /// 委托场合
    /// </summary>	
    public string EntrustOccasion { get; set; }

		/// <summary>
    /// 最新参考价
    /// </summary>	
    public double UnderlyingPrice { get; set; }

		/// <summary>
    /// 定位串
    /// </summary>	
    public string PositionStr { get; set; }

		/// <summary>
    /// 确认日期
    /// </summary>	
    public int CurrDate { get; set; }

		/// <summary>
    /// 委托日期
    /// </summary>	
    public int InitDate { get; set; }

    /// <summary>
    /// 设置返回值
    /// </summary>
    /// <param name="unPacker">解包器</param>      
    public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
    {
      // Each field is read by name, so the order of these reads does not matter. Absent fields
      // fall back to 0, 0d, an empty string or a space. A zero or blank value therefore cannot
      // tell a missing field from one the gateway actually sent as zero or blank.
      this.BatchNo = unPacker.GetInt("batch_no", 0);
      this.EntrustNo = unPacker.GetInt("entrust_no", 0);
      this.FundAccount = unPacker.GetStr("fund_account", "");
      this.FutuExchType = unPacker.GetStr("futu_exch_type", "");
      this.FuturesAccount = unPacker.GetStr("futures_account", "");
      this.FutuCode = unPacker.GetStr("futu_code", "");
      this.MoneyType = unPacker.GetStr("money_type", "");
      // Single-character codes default to a space, not to '\0'. Code that checks for "unset" must
      // compare against ' '.
      this.FuturesDirection = unPacker.GetChar("futures_direction", ' ');
      this.FutuEntrustPrice = unPacker.GetDouble("futu_entrust_price", 0d);
      this.EntrustBs = unPacker.GetChar("entrust_bs", ' ');
      this.HedgeType = unPacker.GetChar("hedge_type", ' ');
      this.EntrustStatus = unPacker.GetChar("entrust_status", ' ');
      // Times are kept as the raw integers from the packet, with no conversion to DateTime. An
      // absent value reads as 0.
      this.EntrustTime = unPacker.GetInt("entrust_time", 0);
      this.ReportTime = unPacker.GetInt("report_time", 0);
      // The filled, ordered and withdrawn quantities are stored exactly as received. This method
      // does not check that they agree with each other.
      this.BusinessAmount = unPacker.GetInt("business_amount", 0);
      this.EntrustAmount = unPacker.GetInt("entrust_amount", 0);
      this.WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);
      this.CurrEntrustMargin = unPacker.GetDouble("curr_entrust_margin", 0d);
      this.EntrustType = unPacker.GetChar("entrust_type", ' ');
      this.ConfirmId = unPacker.GetStr("confirm_id", "");
      this.CurrEntrustFare = unPacker.GetDouble("curr_entrust_fare", 0d);
      this.ForcedropReason = unPacker.GetChar("forcedrop_reason", ' ');
      // ErrorMessage comes from the packet's own error_message field. It is kept apart from
      // ErrorInfo, and this method never touches ErrorInfo.
      this.ErrorMessage = unPacker.GetStr("error_message", "");
      this.BusinessBalance = unPacker.GetDouble("business_balance", 0d);
      this.EntrustProp = unPacker.GetStr("entrust_prop", "");
      // The arbitrage fields (arbit_code, second_code, weave_type, spring_price) are read for
      // every order. For orders that do not carry them, they stay empty, a space or 0.
      this.ArbitCode = unPacker.GetStr("arbit_code", "");
      this.SecondCode = unPacker.GetStr("second_code", "");
      this.WeaveType = unPacker.GetChar("weave_type", ' ');
      this.SpringPrice = unPacker.GetDouble("spring_price", 0d);
      this.TimeCondition = unPacker.GetChar("time_condition", ' ');
      // ValidDate is the raw integer from valid_date. When the field is absent it is 0.
      this.ValidDate = unPacker.GetInt("valid_date", 0);
      this.VolumeCondition = unPacker.GetChar("volume_condition", ' ');
      this.FexMinVolume = unPacker.GetInt("fex_min_volume", 0);
      this.ReportId = unPacker.GetStr("report_id", "");
      this.SessionNo = unPacker.GetInt("session_no", 0);
      this.EntrustReference = unPacker.GetStr("entrust_reference", "");
      this.EntrustOccasion = unPacker.GetStr("entrust_occasion", "");
      this.UnderlyingPrice = unPacker.GetDouble("underlying_price", 0d);
      // PositionStr is copied as an opaque string and is not parsed here.
      this.PositionStr = unPacker.GetStr("position_str", "");
      // The confirmation date and the order date are raw integers. Each one becomes 0 when its
      // field is absent.
      this.CurrDate = unPacker.GetInt("curr_date", 0);
      this.InitDate = unPacker.GetInt("init_date", 0);
    }

  }
}
