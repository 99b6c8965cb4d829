using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Log;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Handler for pushed order-status reports. Only the fields read in Parser are filled from the
    /// message. IsEnd, RequestID and the other properties keep their defaults unless set elsewhere.
    /// </summary>
    public class Push23 : IApiRsp
    {
        /// <summary>
        ///         委托回报数据推送
        ///     订阅方式说明:订阅方式为3：query，测试时候可以使用
        ///     当前UFX推送的是是表示该backtodealer推送是最后一个推送
        /// </summary>
        public bool IsEnd = false;

        /// <summary>
        /// 功能                   域名JZDM
        /// 主题名
        /// </summary>
        public string TopicNmae {get; set; }
        /// <summary>
        /// 业务类型               域名YWLX
        /// </summary>
        public int IssueType { get; set; }
        /// <summary>
        /// 初始日期
        /// </summary>
        public int InitDate { get; set; }
        /// <summary>
        /// 算法ID                域名XEDM
        /// </summary>
        public string AlgoOrdid { get; set; }
        /// <summary>
        /// 分支机构               域名FZJGH
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 操作员号               域名CZYH
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 交易单元代码           域名JYDYDM
        /// </summary>
        public string TradeUnit { get; set; }
        /// <summary>
        /// 证券代码               域名ZQDM
        /// </summary>
        public string StockCode { get; set; }
        /// <summary>
        /// 委托数量               域名WTSL
        /// </summary>
        public int EntrustAmount { get; set; }
        /// <summary>
        /// 委托价格               域名WTJG
        /// </summary>
        public double EntrustPrice { get; set; }
        /// <summary>
        /// 买卖标志               域名MMBZ
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 委托号                 域名WTH
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 方案号                 域名FAH
        /// </summary>
        public string SchemeNo { get; set; }
        /// <summary>
        /// 方案明细号             域名FAMXH
        /// </summary>
        public string SchemedetailNo { get; set; }
        /// <summary>
        /// 直投委托号             域名ZTWTH
        /// </summary>
        public int DirectNo { get; set; }
        /// <summary>
        /// 委托类型               域名WTLB
        /// </summary>
        public char EntrustType { get; set; }
        /// <summary>
        /// 委托状态               域名WTZT
        /// </summary>
        public char EntrustStatus { get; set; }
        /// <summary>
        /// 成交件数               域名CJJS
        /// </summary>
        public int BusinessAmount { get; set; }
        /// <summary>
        /// 成交价格               域名CJJG
        /// </summary>
        public double BusinessPrice { get; set; }
        /// <summary>
        /// 交易市场(类型)         域名TYPE
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 错误代码               域名CWXX
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息               域名CWXX
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 申报时间               域名SBSJ
        /// </summary>
        public int ReportTime { get; set; }
        /// <summary>
        /// 请求编号               域名QQBH
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 批次号                 域名PCH
        /// </summary>
        public int Batch_no { get; set; }

        /// <summary>
        /// PT委托参考号           域名WTCKH
        /// </summary>
        public string Pt_entrust_reference { get; set; }

        /// <summary>
        /// PT会话序号             域名HHXH  
        /// </summary>
        public int Pt_session_no { get; set; }

        /// <summary>
        /// 单元内顺序号           域名DYNSXH
        /// </summary>
        public int Entrust_serial_no { get; set; }

        /// <summary>
        /// 多腿合约编号           域名DLHYBH
        /// </summary>
        public string Combi_no { get; set; }

        /// <summary>
        /// 申报证券代码           域名SBZQDM
        /// </summary>
        public string ReportAccount { get; set; }

        /// <summary>
        /// 申报序号               域名SBXH
        /// </summary>
        public int ReportNo { get; set; }

        /// <summary>
        /// Copies the order number, price, quantity, side, type, status and exchange details from
        /// the current record of the unpacker. t2 is not used here.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The error number and message come from the same record as the order fields. A
            // rejected order can still carry its stock code and order number.
            ErrorNo = unPacker.GetInt(T2Const.T2ERRORNO);
            ErrorInfo = unPacker.GetStr(T2Const.T2ERRORMSG);
            TradeUnit = unPacker.GetStr(T2Const.T2TREAUNIT);
            BranchNo = unPacker.GetInt(T2Const.T2BRANCHNO);
            StockCode = unPacker.GetStr(T2Const.T2STKCODE);
            EntrustPrice = unPacker.GetDouble(T2Const.T2ENTRUSTPRICE);
            EntrustAmount = unPacker.GetInt(T2Const.T2ENTRUSTAMOUNT);
            EntrustBs = unPacker.GetChar(T2Const.T2ENTRUSTBS);
            EntrustNo = unPacker.GetInt(T2Const.T2ENTRUSTNO);
            EntrustType = unPacker.GetChar(T2Const.T2ENTRUSTTYPE);
            EntrustStatus = unPacker.GetChar(T2Const.T2ENTRUSTSTATUS);
            ReportNo = unPacker.GetInt(T2Const.T2REPORTNO);
            Batch_no = unPacker.GetInt(T2Const.T2BATCH_NO);
            ExchangeType = unPacker.GetStr(T2Const.T2TYPE);
            ReportAccount = unPacker.GetStr(T2Const.T2REPORTACCOUNT);
            ReportTime = unPacker.GetInt(T2Const.T2REPORTTIME);
        }
    }
}
