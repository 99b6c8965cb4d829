using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 实时回报请求
    /// </summary>
    public class Push40006 : IApiRsp
    {
        public bool IsEnd;

        /// <summary>
        /// 订阅源主题代码
        /// </summary>
        public string TopicName { get; set; }

        /// <summary>
        /// 业务类型
        /// </summary>
        public int IssueType { get; set; }

        /// <summary>
        /// 入库日期
        /// </summary>
        public int InitDate { get; set; }

        /// <summary>
        /// 分支机构
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 操作工号
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 实时类型
        /// </summary>
        public char RealType { get; set; }

        /// <summary>
        /// 实时状态
        /// </summary>
        public char RealStatus { get; set; }

        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { get; set; }

        /// <summary>
        /// 证券类别
        /// </summary>
        public string StockType { get; set; }

        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName { get; set; }

        /// <summary>
        /// 委托方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 委托状态
        /// </summary>
        public char EntrustStatus { get; set; }

        /// <summary>
        /// 合同序号
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 成交序号
        /// </summary>
        public int BusinessNo { get; set; }

        /// <summary>
        /// 成交编号
        /// </summary>
        public string BusinessId { get; set; }

        /// <summary>
        /// 成交数量
        /// </summary>
        public int BusinessAmount { get; set; }

        /// <summary>
        /// 成交价格
        /// </summary>
        public double BusinessPrice { get; set; }

        /// <summary>
        /// 成交金额
        /// </summary>
        public double BusinessBalance { get; set; }

        /// <summary>
        /// 成交时间
        /// </summary>
        public int BusinessTime { get; set; }

        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount { get; set; }

        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice { get; set; }

        /// <summary>
        /// 报价方式
        /// </summary>
        public char EntrustType { get; set; }

        /// <summary>
        /// 批次号
        /// </summary>
        public int BatchNo { get; set; }

        /// <summary>
        /// 委托属性
        /// </summary>
        public string EntrustProp { get; set; }

        /// <summary>
        /// 开平标志
        /// </summary>
        public char OfFlag { get; set; }

        /// <summary>
        /// 证券名称
        /// </summary>
        public string CodeName { get; set; }

        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 发送方请求序号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 普通委托系统号
        /// </summary>
        public string PtEntrustReference { get; set; }

        /// <summary>
        /// 普通委托席位号
        /// </summary>
        public int PtSessionNo { get; set; }

        /// <summary>
        /// 十档委托流水号
        /// </summary>
        public int EntrustSerialNo { get; set; }

        /// <summary>
        /// 十档成交流水号
        /// </summary>
        public int BusinessSerialNo { get; set; }

        /// <summary>
        /// 组合编号
        /// </summary>
        public string CombiNo { get; set; }

        /// <summary>
        /// 申报席位
        /// </summary>
        public string ReportSeat { get; set; }

        /// <summary>
        /// 申报序号
        /// </summary>
        public int ReportNo { get; set; }

        /// <summary>
        /// 申报账号
        /// </summary>
        public string ReportAccount { get; set; }

        /// <summary>
        /// 记录号
        /// </summary>
        public int RecordNo { get; set; }

        /// <summary>
        /// 申报买卖方向
        /// </summary>
        public char ReportBs { get; set; }

        /// <summary>
        /// 外部委托9501报文返回id
        /// </summary>
        public string ExternCode { get; set; }

        /// <summary>
        /// 申报时间
        /// </summary>
        public int ReportTime { get; set; }

        /// <summary>
        /// 系统委托号
        /// </summary>
        public string OrderId { get; set; }

        /// <summary>
        /// 挂撤对应的系统委托号
        /// </summary>
        public string OrigOrderId { get; set; }

        /// <summary>
        /// 清算金额
        /// </summary>
        public double ClearBalance { get; set; }

        /// <summary>
        /// Copies one pushed report into the fields by wire key name. A key that is absent falls
        /// back to 0, an empty string or a space, so a zero, an empty string or a blank afterwards
        /// cannot tell a missing value from a sent one. Parser sets no field it does not list.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
           InitDate=unPacker.GetInt("init_date",0);
           // The topic property is filled from the sub_topic_no key, not a key named after the
           // property. Keep that key if the property is renamed.
           TopicName=unPacker.GetStr("sub_topic_no","");
           IssueType=unPacker.GetInt("issue_type",0);
           BranchNo=unPacker.GetInt("branch_no",0);
           // OperatorNo takes op_station. The property name and the wire key differ, so match on
           // the key string when comparing with gateway field lists.
           OperatorNo=unPacker.GetStr("op_station","");
           // TradeUnit is read from fund_code. Changing either side breaks the mapping silently,
           // because an unknown key yields the empty default rather than an error.
           TradeUnit=unPacker.GetStr("fund_code","");
           // A space is the fallback for every char field here. Code that branches on these codes
           // should treat a space as "not sent" rather than as a real status.
           RealType=unPacker.GetChar("real_type",' ');
           RealStatus=unPacker.GetChar("real_status",' ');
           ExchangeType=unPacker.GetStr("exchange_type","");
           StockCode=unPacker.GetStr("stock_code","");
           StockType=unPacker.GetStr("stock_type","");
           StockName=unPacker.GetStr("stock_name","");
           EntrustBs=unPacker.GetChar("entrust_bs",' ');
           EntrustStatus=unPacker.GetChar("entrust_status",' ');
           // Integer identifiers default to 0. A report carrying no entrust or business number
           // therefore looks like number 0, and lookups keyed on these fields should skip zero.
           EntrustNo=unPacker.GetInt("entrust_no",0);
           BusinessNo=unPacker.GetInt("business_no",0);
           BusinessId=unPacker.GetStr("business_id","");
           BusinessAmount=unPacker.GetInt("business_amount",0);
           // Prices and amounts arrive as double. Both a missing price and a real zero price give
           // 0.0, so a zero price alone does not prove the fill had no price.
           BusinessPrice=unPacker.GetDouble("business_price",0);
           BusinessBalance=unPacker.GetDouble("business_balance",0);
           // Time and date fields stay as plain integers, as sent, with no conversion to DateTime.
           // Any formatting or arithmetic on them belongs to the caller.
           BusinessTime=unPacker.GetInt("business_time",0);
           EntrustAmount=unPacker.GetInt("entrust_amount",0);
           EntrustPrice=unPacker.GetDouble("entrust_price",0);
           EntrustType=unPacker.GetChar("entrust_type",' ');
           BatchNo=unPacker.GetInt("batch_no",0);
           OfFlag=unPacker.GetChar("of_flag",' ');
           EntrustProp=unPacker.GetStr("entrust_prop","");
           PtEntrustReference=unPacker.GetStr("pt_entrust_reference","");
           PtSessionNo=unPacker.GetInt("pt_session_no",0);
           EntrustSerialNo=unPacker.GetInt("entrust_serial_no",0);
           BusinessSerialNo=unPacker.GetInt("business_serial_no",0);
           // CombiNo is read from combi_prod_cde, another name mismatch to keep in step with the
           // gateway's key list.
           CombiNo=unPacker.GetStr("combi_prod_cde","");
        }
    }
}
