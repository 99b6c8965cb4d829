using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 未成交委托
    /// </summary>
    public class Push40005 : IApiRsp
    {
        /// <summary>
        /// 是否已经推送完毕
        /// </summary>
        public bool IsEnd;

        /// <summary>
        /// 主题名字                                                         C上海
        /// </summary>
        public string TopicNmae { get; set; }

        /// <summary>
        /// 期权买卖类型 下单选项74 2、开仓下单; 3、平仓下单                        n2
        /// </summary>
        public int IssueType { get; set; }

        /// <summary>
        /// 交易日期                                                         N8
        /// </summary>
        public int InitDate { get; set; }

        /// <summary>
        /// 算法指令号                                                        C8
        /// </summary>
        public string AlgoOrdid { get; set; }

        /// <summary>
        /// 柜台组织                                                         N9
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 操作员号                                                         C9
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 交易单元                                                         C9
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 证券代码                                                         C15
        /// </summary>
        public string StockCode { get; set; }

        /// <summary>
        /// 买卖方向                                                         c1
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 委托状态                                                         c1
        /// </summary>
        public char EntrustStatus { get; set; }

        /// <summary>
        /// 委托序号                                                         N9
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 方案编码                                                         C15
        /// </summary>
        public string SchemeNo { get; set; }

        /// <summary>
        /// 方案细单编码     SchemeDetailNo                                  C25
        /// </summary>
        public string SchemedetailNo { get; set; }

        /// <summary>
        /// 投顾编码                                                         N9
        /// </summary>
        public int DirectNo { get; set; }

        /// <summary>
        /// 委托数量                                                         N9
        /// </summary>
        public int EntrustAmount { get; set; }

        /// <summary>
        /// 委托价格                                                       Fd9,3
        /// </summary>
        public double EntrustPrice { get; set; }

        /// <summary>
        /// 委托类型                                                         C1
        /// </summary>
        public char EntrustType { get; set; }

        /// <summary>
        /// 成交数量                                                         N9
        /// </summary>
        public int BusinessAmount { get; set; }

        /// <summary>
        /// 成交价格                                                       Fd9,3
        /// </summary>
        public double BusinessPrice { get; set; }

        /// <summary>
        /// 交易市场                                                         C30
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 委托时间                                                         N6
        /// </summary>
        public int EntrustTime { get; set; }

        /// <summary>
        /// 错误代码                                                         N9
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息                                                        C100
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 回报时间                                                         n8
        /// </summary>
        public int ReportTime { get; set; }

        /// <summary>
        /// 请求ID                                                           N9
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 批次号                                                           N9
        /// </summary>
        public int Batch_no { get; set; }

        /// <summary>
        /// 投资子账号                                                       c9
        /// </summary>
        public string Pt_entrust_reference { get; set; }

        /// <summary>
        /// 交易节                                                           N9
        /// </summary>
        public int Pt_session_no { get; set; }

        /// <summary>
        /// 序列号                                                           N9
        /// </summary>
        public int Entrust_serial_no { get; set; }

        /// <summary>
        /// 组合编码                                                         c15
        /// </summary>
        public string Combi_no { get; set; }

        /// <summary>
        /// 申报账号
        /// </summary>
        public string ReportAccount { get; set; }

        /// <summary>
        /// 申报编号
        /// </summary>
        public int ReportNo { get; set; }

        /// <summary>
        /// 解析服务器回报的数据（应答或推送相依）
        /// </summary>
        /// <param name="unPacker"></param>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Each read passes a fallback value as its second argument: 0 for numbers, "" for
            // strings, a space for chars. A 0 here cannot be told apart from a real branch number
            // of 0.
            BranchNo = unPacker.GetInt("branch_no", 0);
            // The topic name is read from the field "s1", not from a field named after the
            // property, so renaming the key here would break topic matching.
            TopicNmae = unPacker.GetStr("s1", "");
            IssueType = unPacker.GetInt("issue_type", 0);
            // InitDate is a packed integer trade date (N8). It is stored as received, not
            // converted to a DateTime.
            InitDate = unPacker.GetInt("init_date", 0);
            AlgoOrdid = unPacker.GetStr("algo_ordid", "");
            OperatorNo = unPacker.GetStr("operator_no", "");
            TradeUnit = unPacker.GetStr("trade_unit", "");
            StockCode = unPacker.GetStr("stock_code", "");
            // Char fields fall back to a space, so a space in EntrustBs, EntrustStatus or
            // EntrustType means the fallback value was used, not a real code.
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            EntrustNo = unPacker.GetInt("entrust_no", 0);
            SchemeNo = unPacker.GetStr("scheme_no", "");
            SchemedetailNo = unPacker.GetStr("schemedetail_no", "");
            DirectNo = unPacker.GetInt("direct_no", 0);
            EntrustAmount = unPacker.GetInt("entrust_amount", 0);
            // Prices are read as double (Fd9,3 in the field list), so compare them with a
            // tolerance rather than exact equality.
            EntrustPrice = unPacker.GetDouble("entrust_price", 0);
            EntrustType = unPacker.GetChar("entrust_type", ' ');
            // BusinessAmount is the filled quantity for the same order as EntrustAmount. For
            // example, an order of 1000 with 300 filled leaves 700 open.
            BusinessAmount = unPacker.GetInt("business_amount", 0);
            BusinessPrice = unPacker.GetDouble("business_price", 0);
            // ReportTime is kept as the raw packed integer from the push (n8), with no time
            // parsing.
            ReportTime = unPacker.GetInt("report_time", 0);
            // ErrorNo and ErrorInfo are read together. An ErrorNo of 0 with an empty ErrorInfo can
            // also mean both fields were absent.
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            Batch_no = unPacker.GetInt("batch_no", 0);
            // The wire name is pt_entrust_reference, but the field list describes it as the
            // investment sub-account.
            Pt_entrust_reference = unPacker.GetStr("pt_entrust_reference", "");
            Pt_session_no = unPacker.GetInt("pt_session_no", 0);
            Entrust_serial_no = unPacker.GetInt("entrust_serial_no", 0);
            // Combi_no is the last field read. Parser does not set IsEnd, ExchangeType,
            // EntrustTime, RequestID, ReportAccount or ReportNo, so those keep whatever values
            // they already had.
            Combi_no = unPacker.GetStr("combi_no", "");
        }
    }
}
