/*
 * Carries one pushed instruction record: the instruction, adviser, strategy, account and trader
 * identifiers, the security and side, the ordered volume and price, the run status, and the
 * cumulative traded and cancelled quantities. Parser fills every property except RequestID by
 * reading named fields from an IT2UnPacker, one lookup per property, each with a fallback value.
 * The object holds no other state, so a caller constructs it, calls Parser once per record, then
 * reads the properties.
 */
using System;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response.Cmd
{
    public class Push33333 : IApiRsp
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Push33333()
        {
        }

        /// <summary>
        /// Parser fills ErrorNo from error_no with 0 as the fallback, and ErrorInfo from error_info
        /// with an empty string as the fallback.
        /// </summary>
        public int ErrorNo
        {
            get; set;
        }
        public string ErrorInfo
        {
            get; set;
        }
        /// <请求序号>
        /// 请求序号 7 请求标识，标识不同的交易
        /// </请求序号>
        public int RequestID
        {
            // Parser never assigns RequestID, so it keeps whatever value the caller set, or 0 from
            // construction.
            get; set;
        }

        /// <指令编号>
        /// 指令编号 15 合作方指令编号
        /// </指令编号>
        public string CmdID
        {
            get; set;
        }

        /// <投资顾问编码>
        /// 投资顾问编码 30 由服务方分配，投资顾问唯一编码
        /// </投资顾问编码>
        public string UserID
        {
            get; set;
        }

        /// <策略编号>
        /// 策略编号 50 <投资顾问编码>+<系统编码>+<业务编码>2位<顺序编码>4位<客户编码标识==（1T机构，2T个人)>+<营业部代码>4位
        /// </策略编号>
        public string StrategyID
        {
            get; set;
        }

        /// <产品帐户>
        /// 产品帐户 12 资金+股份的产品帐户
        /// </产品帐户>
        public string ProdAccount
        {
            get; set;
        }

        /// <资产账户>
        /// 资产账户 60 无
        /// </资产账户>
        public string CombiNo
        {
            get; set;
        }

        /// <交易员>
        /// 交易员 20 无
        /// </交易员>
        public string TraderId
        {
            get; set;
        }

        /// <交易市场>
        /// 交易市场 10 值包括：SSE-上海交易所、SZSE-深圳交易所
        /// </交易市场>
        public string ExchangeID
        {
            get; set;
        }

        /// <证券代码>
        /// 证券代码 20 标的代码，对于股票来说，是交易所股票代码，权证为交易所权证代码
        /// </证券代码>
        public string InstrumentID
        {
            get; set;
        }

        /// <买卖方向>
        /// 买卖方向 1 1-买入 2-卖出
        /// </买卖方向>
        public char Direction
        {
            // Parser passes a space as the fallback for this char, which differs from both
            // documented direction codes.
            get; set;
        }
        /// <委托数量>
        /// 委托数量 委托数量 9 指令投资的数量，例如：1万股 （包括已撤销的数量）
        /// </委托数量>
        public int OrderVolume
        {
            get; set;
        }

        /// <委托价格>
        /// 委托价格 11 指令投资的价格，买方为高限价，卖方为低限价，精度0.001
        /// </委托价格>
        public double OrderPrice
        {
            get; set;
        }

        /// <单条指令执行状态>
        /// 单条指令执行状态 单条指令执行状态 1 0:投资中, 1:全部成功, 2:部分成功, 3:全部失败
        /// </单条指令执行状态>
        public char CmdRunStatus
        {
            // As with Direction, a space is the fallback when cmd_run_status is read, which is
            // distinct from the four documented status digits.
            get; set;
        }

        /// <委托日期>
        /// 委托日期 8 无
        /// </委托日期>
        public int OrderDate
        {
            get; set;
        }

        /// <委托时间>
        /// 委托时间 8 无
        /// </委托时间>
        public int OrderTime
        {
            get; set;
        }

        /// <成交数量>
        /// 成交数量 15 成交数量
        /// </成交数量>
        public int TradeAmount
        {
            get; set;
        }

        /// <成交均价>
        /// 成交均价 13 成交均价
        /// </成交均价>
        public double TradePrice
        {
            get; set;
        }

        /// <当前累计撤销数量>
        /// 当前累计撤销数量 15 当前累计撤销数量
        /// </当前累计撤销数量>
        public int CancelAmount
        {
            get; set;
        }

        /// <summary>
        /// Reads each property from the unpacker by a fixed snake_case field name, passing a typed
        /// fallback. Each read is independent, so their order does not change the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt("error_no", 0);
            this.ErrorInfo = unPacker.GetStr("error_info", String.Empty);
            this.CmdID = unPacker.GetStr("cmd_id", String.Empty);
            this.UserID = unPacker.GetStr("user_id", String.Empty);
            this.StrategyID = unPacker.GetStr("strategy_id", String.Empty);
            this.ProdAccount = unPacker.GetStr("prod_account", String.Empty);
            this.CombiNo = unPacker.GetStr("combi_no", String.Empty);
            this.TraderId = unPacker.GetStr("trader_id", String.Empty);
            this.ExchangeID = unPacker.GetStr("exchange_id", String.Empty);
            this.InstrumentID = unPacker.GetStr("instrument_id", String.Empty);
            this.Direction = unPacker.GetChar("direction", ' ');
            this.OrderVolume = unPacker.GetInt("order_volume", 0);
            // Prices are read as doubles rather than decimals, so a value such as 10.125 is held
            // in binary floating point and may not be exact.
            this.OrderPrice = unPacker.GetDouble("order_price", 0.0);
            this.CmdRunStatus = unPacker.GetChar("cmd_run_status", ' ');
            // OrderDate and OrderTime are read as plain ints with 0 passed as the fallback; no
            // date or time conversion happens here.
            this.OrderDate = unPacker.GetInt("order_date", 0);
            this.OrderTime = unPacker.GetInt("order_time", 0);
            // TradeAmount and CancelAmount are cumulative counts taken as sent; Parser does no
            // arithmetic between them and OrderVolume.
            this.TradeAmount = unPacker.GetInt("trade_amount", 0);
            this.TradePrice = unPacker.GetDouble("trade_price", 0.0);
            this.CancelAmount = unPacker.GetInt("cancel_amount", 0);
        }
    }
}
