/*
 * Holds one row of the reply to a client's same-day order query and fills it from a received data
 * packet. Parser copies each packet field, looked up by a fixed string key, into a property of the
 * matching type: integer, double, string or single character. RequestID, ErrorNo and ErrorInfo are
 * declared here but Parser never assigns them, so they keep whatever values they had before the
 * call. Each assignment in Parser stands alone, so the order of the reads has no effect on the
 * result.
 */
namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 客户当日委托查询请求应答
    /// </summary>
    public class Rsp8020008 : Prironor.Api.Ufx.T2Conn.IApiRsp
    {
        /// <summary>
        /// 请求ID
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
        /// 委托批号
        /// </summary>
        public int BatchNo { get; set; }
        /// <summary>
        /// 营业部代码
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 委托号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 对盘号
        /// </summary>
        public int DirectNo { get; set; }
        /// <summary>
        /// 交易单元号
        /// </summary>
        public string TradeUnit { get; set; }
        /// <summary>
        /// 交易员代码
        /// </summary>
        public string TraderId { get; set; }
        /// <summary>
        /// 证券账户
        /// </summary>
        public string ProdAccount { get; set; }
        /// <summary>
        /// 经纪人代码
        /// </summary>
        public string BrokerId { get; set; }
        /// <summary>
        /// 接入平台类型
        /// </summary>
        public char AccessPlatType { get; set; }
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 币种类别
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 委托方向
        /// </summary>
        public char FuturesDirection { get; set; }
        /// <summary>
        /// 期货委托价格
        /// </summary>
        public double FutuEntrustPrice { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 投保类型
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
        /// Order quantity, read from the entrust_amount key; it uses the same int type as the
        /// traded and withdrawn quantities declared around it.
        /// </summary>
        public int EntrustAmount { get; set; }
        /// <summary>
        /// 撤单数量
        /// </summary>
        public int WithdrawAmount { get; set; }
        /// <summary>
        /// 当前委托保证金
        /// </summary>
        public double CurrEntrustMargin { get; set; }
        /// <summary>
        /// 委托类型
        /// </summary>
        public char EntrustType { get; set; }
        /// <summary>
        /// 当前委托手续费
        /// </summary>
        public double CurrEntrustFare { get; set; }
        /// <summary>
        /// 撤单理由
        /// </summary>
        public char ForcedropReason { get; set; }
        /// <summary>
        /// 普通接口返回的委托提示信息
        /// </summary>
        public string PtErrorMsg { get; set; }
        /// <summary>
        /// 成交金额
        /// </summary>
        public double BusinessBalance { get; set; }
        /// <summary>
        /// 普通接口委托属性
        /// </summary>
        public string PtEntrustProp { get; set; }
        /// <summary>
        /// 时间条件
        /// </summary>
        public char TimeCondition { get; set; }
        /// <summary>
        /// 有效日期
        /// </summary>
        public int ValidDate { get; set; }
        /// <summary>
        /// 成交量条件
        /// </summary>
        public char VolumeCondition { get; set; }
        /// <summary>
        /// 最低成交量
        /// </summary>
        public int FexMinVolume { get; set; }
        /// <summary>
        /// 套利组合合约代码
        /// </summary>
        public string ArbitCode { get; set; }
        /// <summary>
        /// 第二腿合约代码
        /// </summary>
        public string SecondCode { get; set; }
        /// <summary>
        /// 组合类型
        /// </summary>
        public char WeaveType { get; set; }
        /// <summary>
        /// 价差
        /// </summary>
        public double SpringPrice { get; set; }
        /// <summary>
        /// 套利腿数目
        /// </summary>
        public int ArbitlegCount { get; set; }
        /// <summary>
        /// 普通接口编号
        /// </summary>
        public string PtEntrustReference { get; set; }
        /// <summary>
        /// 普通接口会话编号
        /// </summary>
        public int PtSessionNo { get; set; }
        /// <summary>
        /// 普通接口委托编号
        /// </summary>
        public int EntrustSerialNo { get; set; }
        /// <summary>
        /// 组合序号
        /// </summary>
        public string PtcombiNo { get; set; }
        /// <summary>
        /// 建仓日期
        /// </summary>
        public int InitDate { get; set; }
        /// <summary>
        /// 平仓日期
        /// </summary>
        public int ClearDate { get; set; }
        /// <summary>
        /// 持仓类型
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 解析返回数据
        /// </summary>
        /// <param name="unPacker">数据包结构体</param>
        /// <param name="t2">连接对象</param>
        public void Parser(Prironor.Api.Ufx.Comm.IT2UnPacker unPacker, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
        {
            // Every read passes a fallback that matches the property type: 0 for int and double
            // fields, an empty string for text fields and a space character for char fields. A
            // property holding 0, "" or ' ' may therefore mean either that value or the fallback.
            this.BatchNo = unPacker.GetInt("batch_no", 0);
            this.BranchNo = unPacker.GetInt("branch_no", 0);
            this.EntrustNo = unPacker.GetInt("entrust_no", 0);
            // The packet key here is direct_id rather than a name that matches the DirectNo
            // property, so renaming either side means keeping this string as the packet defines
            // it.
            this.DirectNo = unPacker.GetInt("direct_id", 0);
            // String reads never pass null as the fallback, so a text property filled by this
            // method only ends up null if the unpacker itself returns null.
            this.TradeUnit = unPacker.GetStr("trade_unit", "");
            this.TraderId = unPacker.GetStr("trader_id", "");
            this.ProdAccount = unPacker.GetStr("prod_account", "");
            this.BrokerId = unPacker.GetStr("broker_id", "");
            // The apply_plat_type key fills AccessPlatType, so the key and property names differ
            // and each must be searched for separately.
            this.AccessPlatType = unPacker.GetChar("apply_plat_type", ' ');
            this.ExchangeType = unPacker.GetStr("exchange_type", "");
            this.FutuCode = unPacker.GetStr("futu_code", "");
            // The key is the single word moneytype, with no underscore, unlike most keys in this
            // method.
            this.MoneyType = unPacker.GetStr("moneytype", "");
            this.FuturesDirection = unPacker.GetChar("futures_direction", ' ');
            // Prices and money amounts are read as double, so decimal values keep binary
            // floating-point rounding from here on.
            this.FutuEntrustPrice = unPacker.GetDouble("futu_entrust_price", 0);
            this.EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            this.HedgeType = unPacker.GetChar("hedge_type", ' ');
            // The status is kept as one raw character, the same as the other coded fields
            // (direction, hedge type, order type and so on); this method does not map them to any
            // enum.
            this.EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            this.EntrustTime = unPacker.GetInt("entrust_time", 0);
            this.ReportTime = unPacker.GetInt("report_time", 0);
            // The traded quantity is read from business_amount; the traded value comes separately
            // from business_balance further down.
            this.BusinessAmount = unPacker.GetInt("business_amount", 0);
            // The order quantity is read independently of the traded and withdrawn quantities;
            // this method does not check or derive any relation among the three.
            this.EntrustAmount = unPacker.GetInt("entrust_amount", 0);
            this.WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);
            this.CurrEntrustMargin = unPacker.GetDouble("curr_entrust_margin", 0);
            this.EntrustType = unPacker.GetChar("entrust_type", ' ');
            this.CurrEntrustFare = unPacker.GetDouble("curr_entrust_fare", 0);
            // The withdrawal reason uses the same space fallback as the other char fields, so a
            // space here cannot be told apart from a missing reason.
            this.ForcedropReason = unPacker.GetChar("forcedrop_reason", ' ');
            this.PtErrorMsg = unPacker.GetStr("pt_error_msg", "");
            this.BusinessBalance = unPacker.GetDouble("business_balance", 0);
            this.PtEntrustProp = unPacker.GetStr("pt_entrust_prop", "");
            this.TimeCondition = unPacker.GetChar("time_condition", ' ');
            // Dates and times (valid_date, entrust_time, report_time, init_date, clear_date) are
            // stored as plain ints just as the packet supplies them, with no conversion to
            // DateTime.
            this.ValidDate = unPacker.GetInt("valid_date", 0);
            this.VolumeCondition = unPacker.GetChar("volume_condition", ' ');
            this.FexMinVolume = unPacker.GetInt("fex_min_volume", 0);
            // The arbitrage contract code and the second-leg code both fall back to an empty
            // string, which is what a plain single-contract order will show if the packet sends
            // nothing.
            this.ArbitCode = unPacker.GetStr("arbit_code", "");
            this.SecondCode = unPacker.GetStr("second_code", "");
            this.WeaveType = unPacker.GetChar("weave_type", ' ');
            this.SpringPrice = unPacker.GetDouble("spring_price", 0);
            // The leg count is read as an int with a 0 fallback and is not checked against
            // ArbitCode or SecondCode.
            this.ArbitlegCount = unPacker.GetInt("arbitleg_count", 0);
            this.PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
            this.PtSessionNo = unPacker.GetInt("pt_session_no", 0);
            this.EntrustSerialNo = unPacker.GetInt("entrust_serial_no", 0);
            // The key ptcombino is all lowercase without separators, and the property it fills is
            // a string even though its comment calls it a sequence number.
            this.PtcombiNo = unPacker.GetStr("ptcombino", "");
            // InitDate and ClearDate are read as two separate ints; nothing here compares or
            // orders them.
            this.InitDate = unPacker.GetInt("init_date", 0);
            this.ClearDate = unPacker.GetInt("clear_date", 0);
            // position_str is the last field read; adding a packet field means adding both a
            // property above and a matching read here, using the exact key the packet sends.
            this.PositionStr = unPacker.GetStr("position_str", "");
        }
    }
}
