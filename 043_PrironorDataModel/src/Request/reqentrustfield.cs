using Prironor.DataModel.Common;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 报单录入字段
    /// </summary>
    public class ReqEntrustField : ReqLMEStrategyVerify
    {
        /// <summary>
        /// 交易员代码
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 操作员分支机构代码
        /// </summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        /// 资金账户内的客户分支机构代码
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 交易员委托方式（默认为境内公网）
        /// </summary>
        public char OpEntrustWay { get; set; } = '5';

        /// <summary>
        /// 交易所
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string EntrustCode { get; set; }

        /// <summary>
        /// 合约名称
        /// </summary>
        public string CodeName { get; set; } = "";

        /// <summary>
        /// 委托方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 开平标志
        /// </summary>
        public char EntrustKp { get; set; }

        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount { get; set; } = 1;

        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice { get; set; }

        /// <summary>
        /// 投机保值
        /// </summary>
        public char Hedge { get; set; } = '0';

        /// <summary>
        /// 委托属性
        /// </summary>
        public string EntrustProp { get; set; } = "0";

        /// <summary>
        /// 席位代码
        /// </summary>
        public int DirectNo { get; set; }

        /// <summary>
        /// 批号
        /// </summary>
        public int BatchNo { get; set; }

        /// <summary>
        /// qdp.RequestID
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 委托参考
        /// </summary>
        public string EntrustReference { get; set; }

        /// <summary>
        /// 止损止盈委托号
        /// </summary>
        public string StpOrderRef { get; set; }

        /// <summary>
        /// 时间条件
        /// </summary>
        public char Time_condition { get; set; }

        /// <summary>
        /// 成交量约束（最小成交量）  标志位 
        /// </summary>
        public char Volume_condition { get; set; }

        /// <summary>
        /// 最小成交量
        /// </summary>
        public int Fex_min_volume { get; set; }

        /// <summary>
        /// 成交方式
        /// </summary>
        public char Weave_type { get; set; } = '0';

        /// <summary>
        /// 有效日期
        /// </summary>
        public int ValidDate { get; set; }

        /// <summary>
        /// 备兑标志
        /// </summary>
        public char CoveredFlag { get; set; }

        /// <summary>
        /// 委托数量（上次回报的撤单方式或者输入程序生成）如果不指定则根据委托情况全撤
        /// </summary>
        public int WithDrawNum { get; set; }

        /// <summary>
        /// Not set in this class, so it stays null until a caller assigns it.
        /// </summary>
        public string UserToken { get; set; }

        public string SecondCode { get; set; }

        public string ArbitCode { get; set; }

        /// <summary>
        /// 交易场合
        /// </summary>
        public string EntrustOccasion { get; set; }

        /// <summary>
        /// 委托号
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 止损等内部委托时填入
        /// </summary>
        public double Addticks { get; set; }

        /// <summary>
        /// 委托类型
        /// </summary>
        public PriceType Pt { get; set; }

        /// <summary>
        /// 策略号
        /// </summary>
        public string CombiNo { get; set; }

        /// <summary>
        /// Defaults to 0 when not assigned.
        /// </summary>
        public int InitDate { get; set; }
        public double SpringPrice { get; set; }

        public string ConfirmId { get; set; }

        public int SessionNo { get; set; }

        public string WithdrawReference { get; set; }

        /// <summary>
        /// Nullable, so a request can leave the extended order command unset, unlike OrderCommand
        /// below, which always holds a value.
        /// </summary>
        public OrderCommandExt? OrderCommandExt { get; set; }

        public OrderCommand OrderCommand { get; set; }

        public string CombPositionID { get; set; }

        /// <summary>
        /// 交易ID
        /// </summary>
        public string TraderId { get; set; }
        /// <summary>
        /// 客户号(资金账户)
        /// </summary>
        public string ProdAccount { get; set; }
        /// <summary>
        /// 代理人
        /// </summary>
        public string BrokerId { get; set; }
        /// <summary>
        /// 客户账号
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// A char with no initializer starts as '\0', unlike OpEntrustWay, Hedge and Weave_type,
        /// which have explicit defaults.
        /// </summary>
        public char AccessPlatType { get; set; }
        public int SubSysId { get; set; }
        public string TelePhone { get; set; }

        /// <summary>
        /// 算法委托是否已全部成交
        /// </summary>
        public bool IsFinshed { get; set; }

        /// <summary>
        /// Shallow copy: value fields are copied, but string and other reference members are shared
        /// with the original, and no constructor or initializer runs again, so defaults come from
        /// the source object.
        /// </summary>
        public ReqEntrustField Clone()
        {
            // MemberwiseClone returns an object of this runtime type, so the cast never yields
            // null; a subclass instance comes back as that subclass.
            return this.MemberwiseClone() as ReqEntrustField;
        }
    }

    public static class RspReqEntrustFieldEx
    {
        /// <summary>
        /// The key is built from FundAccount alone, so two requests for the same fund account map
        /// to the same key whatever their branch, operator or contract.
        /// </summary>
        public static string GetUserKey(this ReqEntrustField req)
        {
            // With FundAccount "1001" the key is "user_1001"; a null FundAccount formats as an
            // empty string, giving "user_".
            return string.Format("user_{0}", req.FundAccount);
        }
    }
}
