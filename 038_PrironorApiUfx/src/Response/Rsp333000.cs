using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 证券信息查询应答
    /// </summary>
    public class Rsp333000 : IApiRsp
    {
        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 分支机构
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 资券账户
        /// </summary>
        public string PtinvestAccount { get; set; }
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }
        /// <summary>
        /// 市场
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 交易代码
        /// </summary>
        public string StockCode { get; set; }
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName { get; set; }
        /// <summary>
        /// 类别
        /// </summary>
        public string StockType { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 最新价
        /// </summary>
        public double LastPrice { get; set; }
        /// <summary>
        /// 涨停价
        /// </summary>
        public double UpPrice { get; set; }
        /// <summary>
        /// 跌停价
        /// </summary>
        public double DownPrice { get; set; }
        /// <summary>
        /// 成本价
        /// </summary>
        public double CostPrice { get; set; }
        /// <summary>
        /// 最大委托量
        /// </summary>
        public int HighAmount { get; set; }
        /// <summary>
        /// 最小委托量
        /// </summary>
        public int LowAmount { get; set; }
        /// <summary>
        /// 委托买卖标志
        /// </summary>
        public char HandFlag { get; set; }
        /// <summary>
        /// 可用数量
        /// </summary>
        public int EnableAmount { get; set; }
        /// <summary>
        /// 在途数量
        /// </summary>
        public int TransmitAmount { get; set; }
        /// <summary>
        /// 昨日参考库存
        /// </summary>
        public double EnableBalance { get; set; }
        /// <summary>
        /// 授信额度
        /// </summary>
        public double CreditBalance { get; set; }
        /// <summary>
        /// 融资已用额度
        /// </summary>
        public double FinUsedQuota { get; set; }
        /// <summary>
        /// 融券已用额度
        /// </summary>
        public double SloUsedQuota { get; set; }
        /// <summary>
        /// 已计提未支付利息
        /// </summary>
        public double StockInterest { get; set; }
        /// <summary>
        /// 公告序号
        /// </summary>
        public int NoticeNo { get; set; }
        /// <summary>
        /// 公告表示
        /// </summary>
        public string NoticeInfo { get; set; }
        /// <summary>
        /// 退市/到期标志
        /// </summary>
        public char DelistFlag { get; set; }
        /// <summary>
        /// 退市/到期日
        /// </summary>
        public int DelistDate { get; set; }
        /// <summary>
        /// 面值
        /// </summary>
        public double ParValue { get; set; }
        /// <summary>
        /// 有无除权标志 
        /// </summary>
        public char WitType { get; set; }
        /// <summary>
        /// 交易标识     
        /// </summary>
        public char StbtransType { get; set; }
        /// <summary>
        /// 交易状态
        /// </summary>
        public char StbtransStatus { get; set; }
        /// <summary>
        /// 分红标志     
        /// </summary>
        public char ExdividendFlag { get; set; }
        /// <summary>
        /// 做市商最大委托量
        /// </summary>
        public int MarketmakerAmount { get; set; }
        /// <summary>
        /// 证券状态     
        /// </summary>
        public char StkcodeStatus { get; set; }
        /// <summary>
        /// 当前占用天数 
        /// </summary>
        public int FundUsedDays { get; set; }
        /// <summary>
        /// OMO期限     
        /// </summary>
        public int BondTerm { get; set; }
        /// <summary>
        /// 合格投资者风险可交易标志	0：否（个人投资者风险等级超出标的风险等级）；1：是
        /// </summary>
        public char EligRiskFlag { get; set; }
        /// <summary>
        /// 合格投资者类型可交易标志	0：否（投资者类型非专业投资者）；1：是	
        /// </summary>
        public char EligInvestkindFlag { get; set; }
        /// <summary>
        /// 合格投资者期限可交易标志	0：否（客户风险等级最大可承受期限小于交易产品期限）；1：是
        /// </summary>
        public char EligTermFlag { get; set; }
        /// <summary>
        /// 禁止买入标志	0:允许；1：禁止	
        /// </summary>
        public char EnableFlag { get; set; }
        /// <summary>
        /// IPO提示视频签署标志	0：不需要；1：需要
        /// </summary>
        public char NeedVideoFlag { get; set; }
        /// <summary>
        /// 签署地址标识	个人投资者：Y保荐机构。
        /// </summary>
        public string UrlId { get; set; }
        /// <summary>
        /// 交易品种风险等级	证券公司按照《证券公司风险管理指标监管报表编报指引》的风险等级规则，根据种类、期限、类型、信用、流动性五个因子的最高风险因子，进行反馈。
        /// </summary>
        public char BusiRiskLevel { get; set; }
        /// <summary>
        /// 交易品种风险等级	证券公司风险管理部门根据种类、期限、类型、信用、流动性五个因子的最高风险因子，进行反馈。
        /// </summary>
        public int CorpRiskLevel { get; set; }
        /// <summary>
        /// 风险揭示          0:允许，1:需要
        /// </summary>
        public char NeedRegisteFlag { get; set; }
        /// <summary>
        /// 应答解析
        /// </summary>
        /// <param name="unPacker"></param>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The error number and text are read first, so a failed reply still carries them even
            // when every other field falls back to its default.
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            BranchNo = unPacker.GetInt("branch_no", 0);
            TradeUnit = unPacker.GetStr("trade_unit", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            // The reply field is invest_account, but it is stored in PtinvestAccount.
            PtinvestAccount = unPacker.GetStr("invest_account", "");
            StockCode = unPacker.GetStr("stock_code", "");
            StockName = unPacker.GetStr("stock_name", "");
            StockType = unPacker.GetStr("stock_type", "");
            MoneyType = unPacker.GetStr("money_type", "");
            // Missing numeric fields read as 0, so a zero price or limit cannot be told apart from
            // a field the reply left out. For example, an absent down_price gives DownPrice == 0,
            // which looks like a zero lower limit.
            LastPrice = unPacker.GetDouble("last_price", 0);
            UpPrice = unPacker.GetDouble("up_price", 0);
            DownPrice = unPacker.GetDouble("down_price", 0);
            CostPrice = unPacker.GetDouble("cost_price", 0);
            HighAmount = unPacker.GetInt("high_amount", 0);
            LowAmount = unPacker.GetInt("low_amount", 0);
            // Char fields fall back to a space rather than '\0'. An absent flag therefore always
            // compares unequal to any digit code.
            HandFlag = unPacker.GetChar("hand_flag", ' ');
            EnableAmount = unPacker.GetInt("enable_amount", 0);
            TransmitAmount = unPacker.GetInt("transmit_amount", 0);
            EnableBalance = unPacker.GetDouble("enable_balance", 0);
            StockInterest = unPacker.GetDouble("stock_interest", 0);
            NoticeNo = unPacker.GetInt("notice_no", 0);
            NoticeInfo = unPacker.GetStr("notice_info", "");
            DelistFlag = unPacker.GetChar("delist_flag", ' ');
            // The delist or expiry date stays as the integer the gateway sends, and 0 when absent.
            // No date conversion happens here.
            DelistDate = unPacker.GetInt("delist_date", 0);
            ParValue = unPacker.GetDouble("par_value", 0);
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            // entitlement_flag fills WitType, the ex-rights flag.
            WitType = unPacker.GetChar("entitlement_flag", ' ');
            // The wire field names here differ from the property names: stock_status fills
            // StbtransType, stock_exstatus fills StbtransStatus, and stock_label (line 243) fills
            // StkcodeStatus. Match on the quoted field name, not the property, when tracing a
            // value back to the gateway reply.
            StbtransType = unPacker.GetChar("stock_status", ' ');
            StbtransStatus = unPacker.GetChar("stock_exstatus", ' ');
            ExdividendFlag = unPacker.GetChar("divide_flag", ' ');
            // market_high_amount is the market-maker order ceiling. It is kept separate from
            // HighAmount, which is read from high_amount.
            MarketmakerAmount = unPacker.GetInt("market_high_amount", 0);
            StkcodeStatus = unPacker.GetChar("stock_label", ' ');
            FundUsedDays = unPacker.GetInt("fund_used_days", 0);
            // bond_days fills BondTerm, so this term is counted in days.
            BondTerm = unPacker.GetInt("bond_days", 0);
            // Each suitability flag defaults to ' ' when the field is absent. That value is
            // neither '0' nor '1', so callers testing for '0' will treat a missing flag as
            // passing.
            EligRiskFlag = unPacker.GetChar("invest_risk_flag", ' ');
            EligInvestkindFlag = unPacker.GetChar("investor_class_flag", ' ');
            // riskmanage_flag is the source of EligTermFlag, the term-suitability flag. It is not
            // a risk-level field despite its name.
            EligTermFlag = unPacker.GetChar("riskmanage_flag", ' ');
            // forbid_purchase_flag lands in EnableFlag with its sense kept as sent. '1' means
            // buying is forbidden and '0' means it is allowed, so a true-looking EnableFlag of '1'
            // blocks purchases.
            EnableFlag = unPacker.GetChar("forbid_purchase_flag", ' ');
            // tip_link_flag sets whether the video-signing step is needed. tip_link_id on the next
            // line is its companion identifier and reads as empty when not sent.
            NeedVideoFlag = unPacker.GetChar("tip_link_flag", ' ');
            UrlId = unPacker.GetStr("tip_link_id", "");
            // The business risk level is read as a single char while the corporate level on the
            // next line is read as an int. A missing business level reads as ' ', but a missing
            // corporate level reads as 0.
            BusiRiskLevel = unPacker.GetChar("business_risklevel", ' ');
            CorpRiskLevel = unPacker.GetInt("corp_risklevel", 0);
            NeedRegisteFlag = unPacker.GetChar("regist_flag", ' ');
        }
    }
}
