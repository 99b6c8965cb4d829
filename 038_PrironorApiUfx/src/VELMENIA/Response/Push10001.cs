using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 10001 推送消息
    /// </summary>
    public class Push10001 : IApiRsp
    {
        /// <summary> 主题名 </summary> 
        public string TopicName { get; set; }
        /// <summary> 发行方式 </summary> 
        public int IssueType { get; set; }
        /// <summary> 交易日期 </summary> 
        public int InitDate { get; set; }
        /// <summary> 交易员代码 </summary> 
        public string TraderId { get; set; }
        /// <summary> 股东账号 </summary> 
        public string ProdAccount { get; set; }
        /// <summary> 资金账号 </summary> 
        public string FundAccount { get; set; }
        /// <summary> 营业部编号 </summary> 
        public int BranchNo { get; set; }
        /// <summary> 合约代码 </summary> 
        public string FutuCode { get; set; }
        /// <summary> 合约名称 </summary> 
        public string FutuName { get; set; }
        /// <summary> 委托状态 </summary> 
        public char EntrustStatus { get; set; }
        /// <summary> 累计成交数量 </summary> 
        public double BusinessAmountTot { get; set; }
        /// <summary> 委托方向 </summary> 
        public char EntrustBs { get; set; }
        /// <summary> 委托数量 </summary> 
        public int EntrustAmount { get; set; }
        /// <summary> 委托价格 </summary> 
        public double FutuEntrustPrice { get; set; }
        /// <summary> 投机套保 </summary> 
        public char HedgeType { get; set; }
        /// <summary> 开平仓标志 </summary> 
        public char FuturesDirection { get; set; }
        /// <summary> 委托序号 </summary> 
        public int EntrustNo { get; set; }
        /// <summary> 成交编号 </summary> 
        public string BusinessId { get; set; }
        /// <summary> 成交时间 </summary> 
        public int BusinessTime { get; set; }
        /// <summary> 当前日期 </summary> 
        public int CurrDate { get; set; }
        /// <summary> 当前时间 </summary> 
        public int CurrTime { get; set; }
        /// <summary> 成交价格 </summary> 
        public double FutuBusinessPrice { get; set; }
        /// <summary> 成交数量 </summary> 
        public int BusinessAmount { get; set; }
        /// <summary> 成交手续费 </summary> 
        public double BusinessFare { get; set; }
        /// <summary> 成交保证金 </summary> 
        public double BusinessMargin { get; set; }
        /// <summary> 合约类型 </summary> 
        public string FutucodeType { get; set; }
        /// <summary> 申报序号 </summary> 
        public int SerialNo { get; set; }
        /// <summary> 币种 </summary> 
        public string MoneyType { get; set; }
        /// <summary> 成交金额 </summary> 
        public double BusinessBalance { get; set; }
        /// <summary> 交易类别 </summary> 
        public string ExchangeType { get; set; }
        /// <summary> 投资者账号 </summary> 
        public string PtinvestAccount { get; set; }
        /// <summary> 操作员代码 </summary> 
        public string OperatorNo { get; set; }
        /// <summary> 机构属性 </summary> 
        public char OrganProp { get; set; }
        /// <summary> 错误代码 </summary> 
        public int ErrorNo { get; set; }
        /// <summary> 错误描述 </summary> 
        public string ErrorInfo { get; set; }
        /// <summary> 请求ID </summary> 
        public int RequestID { get; set; }
        /// <summary> 报单引用 </summary> 
        public string PtEntrustReference { get; set; }
        /// <summary> 成交序号 </summary> 
        public int BusinessSerialNo { get; set; }
        /// <summary> 前置编号 </summary> 
        public int PtSessionNo { get; set; }
        /// <summary> 委托顺序号 </summary> 
        public int EntrustSerialNo { get; set; }
        /// <summary> 组合代码 </summary> 
        public string CombiNo { get; set; }
        /// <summary> 期货账号 </summary> 
        public string FuturesAccount { get; set; }
        /// <summary> 申报编号 </summary> 
        public string ReportId { get; set; }
        /// <summary> 会员号 </summary> 
        public string FirmId { get; set; }
        /// <summary> 确认编号 </summary> 
        public string ConfirmId { get; set; }
        /// <summary> 委托场合 </summary> 
        public string EntrustOccasion { get; set; }
        /// <summary> 委托属性 </summary> 
        public string EntrustProp { get; set; }
        /// <summary> 套利合约代码 </summary> 
        public string ArbitCode { get; set; }
        /// <summary> 品种持仓内容 </summary> 
        public string PositionStr { get; set; }
        /// <summary> 客户分组 </summary> 
        public int ClientGroup { get; set; }
        /// <summary> 撤单数量 </summary> 
        public int WithdrawAmount { get; set; }
        /// <summary> 批次号 </summary> 
        public int BatchNo { get; set; }
        /// <summary> 委托类型 </summary> 
        public char EntrustType { get; set; }
        /// <summary> 强平原因 </summary> 
        public char ForcedropReason { get; set; }
        /// <summary> 委托价格2 </summary> 
        public double FutuEntrustPrice2 { get; set; }
        /// <summary> 委托手续费变化 </summary> 
        public double DeltaEntrustFare { get; set; }
        /// <summary> 成交手续费变化 </summary> 
        public double DeltaBusinessFare { get; set; }
        /// <summary> 委托保证金变化 </summary> 
        public double DeltaEntrustMargin { get; set; }
        /// <summary> 持仓保证金变化 </summary> 
        public double DeltaHoldMargin { get; set; }
        /// <summary> 委托权利金变化 </summary> 
        public double DeltaEntrustPremium { get; set; }
        /// <summary> 权利金变化 </summary> 
        public double DeltaPremium { get; set; }
        /// <summary> 平仓盈亏变化 </summary> 
        public double DeltaDropIncome { get; set; }
        /// <summary> 浮动平仓盈亏变化 </summary> 
        public double DeltaDropIncomeFloat { get; set; }
        /// <summary> 落地日 </summary> 
        public int JoinInitDate { get; set; }
        /// <summary> 是否末包 </summary> 
        public bool IsEnd;

        /// <summary> 经纪公司代码 </summary> 
        public string BrokerId;
        /// <summary> 终端类型 </summary> 
        public char AccessPlatType;

        /// <summary>
        /// Fills this notice from one unpacked message; each field is looked up by its numeric key,
        /// and a missing key yields the default given, so absent text becomes empty, absent numbers
        /// become zero and absent flags become a space. Only the properties assigned here are set;
        /// every other property keeps its own default, such as zero, null or the null character,
        /// whatever the message carries. The handler argument is not used.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            TopicName = unPacker.GetStr(0x7d8, "");
            IssueType = unPacker.GetInt(0x7F0, 0);
            InitDate = unPacker.GetInt(0x374, 0);
            TraderId = unPacker.GetStr(0x984, "");
            ProdAccount = unPacker.GetStr(0x99A, "");
            FundAccount = unPacker.GetStr(0x59BA, "");
            BranchNo = unPacker.GetInt(0x38A, 0);
            FutuCode = unPacker.GetStr(0xCA2, "");
            FutuName = unPacker.GetStr(0xDCA, "");
            // Status, side, hedge type and open or close flag are single characters; a space means
            // the field was missing, so callers should treat a space as unknown rather than as a
            // real code.
            EntrustStatus = unPacker.GetChar(0x4CE, ' ');
            // The running filled total stays a double, unlike the per-fill amount read as an int
            // below, so a fractional total keeps its decimals here.
            BusinessAmountTot = unPacker.GetDouble(0xDE0, 0);
            EntrustBs = unPacker.GetChar(0x4B6, ' ');
            // The amount is read as a double and cast to int, so any fractional part is dropped
            // toward zero, for example 12.9 becomes 12. A value beyond the int range gives an
            // unspecified result rather than an error, since this cast is unchecked by default.
            EntrustAmount = (int)unPacker.GetDouble(0x5B4, 0);
            FutuEntrustPrice = unPacker.GetDouble(0xBF4, 0);
            HedgeType = unPacker.GetChar(0xA2E, ' ');
            FuturesDirection = unPacker.GetChar(0xA08, ' ');
            EntrustNo = unPacker.GetInt(0x4EE, 0);
            BusinessId = unPacker.GetStr(0x622, "");
            BusinessTime = unPacker.GetInt(0x562, 0);
            CurrDate = unPacker.GetInt(0xDB4, 0);
            CurrTime = unPacker.GetInt(0xE0A, 0);
            FutuBusinessPrice = unPacker.GetDouble(0xE20, 0);
            // The per-fill amount is read with the integer getter, unlike the ordered amount
            // above, which goes through a double and a cast.
            BusinessAmount = unPacker.GetInt(0x520, 0);
            BusinessFare = unPacker.GetDouble(0xE4A, 0);
            BusinessMargin = unPacker.GetDouble(0xE68, 0);
            FutucodeType = unPacker.GetStr(0xE8A, "");
            SerialNo = unPacker.GetInt(0xEA8, 0);
            MoneyType = unPacker.GetStr(0x9F0, "");
            BusinessBalance = unPacker.GetDouble(0x66E, 0);
            ExchangeType = unPacker.GetStr(0x3EC, "");
            PtinvestAccount = unPacker.GetStr(0xC7E, "");
            OperatorNo = unPacker.GetStr(0x820, "");
            OrganProp = unPacker.GetChar(0xCEC, ' ');
            PtEntrustReference = unPacker.GetStr(0x8A0, "");
            PtSessionNo = unPacker.GetInt(0x8CC, 0);
            // The assignments run in an order that does not follow the property order; each one
            // reads its key on its own, so reordering them does not change the result.
            JoinInitDate = unPacker.GetInt(0x522E, 0);
            EntrustSerialNo = unPacker.GetInt(0x8EA, 0);
            CombiNo = unPacker.GetStr(0x910, "");
            PositionStr = unPacker.GetStr(0x167E, "");
            // Only the close profit changes are read; the fee, margin and premium changes keep
            // their default of zero after parsing.
            DeltaDropIncome = unPacker.GetDouble(0x59FA, 0);
            DeltaDropIncomeFloat = unPacker.GetDouble(0x5A20, 0);
        }

        /// <summary>
        /// The broker code is a public field rather than a property and is never set by parsing, so
        /// it starts empty instead of null. The end flag and platform type are also fields that
        /// parsing leaves at their defaults.
        /// </summary>
        public Push10001()
        {
            BrokerId = string.Empty;
        }
    }
}
