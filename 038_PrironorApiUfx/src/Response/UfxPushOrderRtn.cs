namespace Prironor.Api.Ufx.Response
{
    public class UfxPushOrderRtn
    {
        // IsEnd	bool	是否是最后一条
        public bool IsEnd;
        // TopicName	string	归属于topic
        public string TopicName { get; set; }
        /**
        * @brief 主题类型
        * @details 从用户登录成功开始无订阅服务主动推送：
        1-订单表、10-成交表、15-适当性等级、20-买持仓明细表、30-委托额度明细、40-风控指标、70-股东账户表、530-币种汇率表
        从用户订阅客户私有数据跟随主动推送：
        50-客户账户信息
        订阅行情跟随主动推送：
        500-行情快照
        从订阅代码开始无订阅服务主动推送：
        80-代码信息表
        成功注册系统整理数据后主动推送：
        2-当日委托日志、11-当日成交日志
        */
        // IssueType	int	1
        public int IssueType { get; set; }
        // InitDate	int	
        public int InitDate { get; set; }
        // TradeUnit	string	单元代码
        public string TradeUnit { get; set; }
        // BranchNo	int	
        public int BranchNo { get; set; }
        // EntrustNo	int	柜台委托号
        public int EntrustNo { get; set; }
        /**
        * @brief 币种
        * @details RMB 人民币  HKD 港币  USD 美元
        */
        // MoneyType	string	
        public string MoneyType { get; set; }
        /**
        * @brief 多空方向
        * @details 股票填空
        合约有多空之分
        0:多
        1:空
        */
        // FuturesDirection	char	0
        public char FuturesDirection { get; set; }
        /**
        * @brief 买卖方向标志
        * @details 0:买入 1:卖出 
        2:产品申购 3:产品赎回 
        4:开户 5:指定 6:转托管
        7:撤指定 8:质押入库 9:质押出库
        A:担保品划转 B:对冲 C:转归集
        D:债券转出 E:债券送入
        G:行权 I:融资借入 J:融券借入
        K:期权锁定 M:买入质押
        N:申购
        O:赎回
        S:修改
        Q:申报
        q:做市申报
        R:撤单
        */
        // EntrustBs	char	0
        public char EntrustBs { get; set; }
        /**
        * @brief 投机套保标志
        * @details 股票填空
        合约套期保值时填写
        0:投机 1:套保 2:套利
        */
        // HedgeType	char	0
        public char HedgeType { get; set; }
        /**
        * @brief 委托状态
        * @details 
        0未报
        1待报
        2已报
        3已报待撤
        4部成待撤
        5部撤
        6已撤
        7部成
        8已成
        9废单
        */
        // EntrustStatus	char	0
        public char EntrustStatus { get; set; }
        /**
        * @brief 委托方式
        * @details 委托通道标志
        0 自主委托
        1 客户端委托
        3 电话委托
        5 网上委托
        9 合格投资者（员工）委托
        */
        // EntrustType	char	0
        public char EntrustType { get; set; }
        /**
        * @brief 强减原因
        * @details 
        0 正常
        1 风险仓位强减
        2 超时申报强减
        3 风险追免交割强减
        4 执行到期强减
        5 指派平仓强减
        */
        // ForcedropReason	char	0
        public char ForcedropReason { get; set; }
        /**
        * @brief 成交量条件
        * @details 
        0 默认（无要求）
        1 任何数量
        2 全部数量
        */
        // VolumeCondition	char	0
        public char VolumeCondition { get; set; }
        /**
        * @brief 时间条件
        * @details 
        0 默认
        1 竞价成交
        2 即刻成交或撤销
        3 即刻全部成交或撤销
        4 当日有效
        5 指定日期前有效
        */
        // TimeCondition	char	4
        public char TimeCondition { get; set; }
        // BatchNo	int	
        public int BatchNo { get; set; }
        // OrigEntrustNo	int	
        public int OrigEntrustNo { get; set; }
        // EntrustTime	int	格式HHmmSS
        public int EntrustTime { get; set; }
        // ReportTime	int	格式HHmmSS
        public int ReportTime { get; set; }
        // FeedbackTime	int	格式YYYYMMDD或者HHmmSS
        public int FeedbackTime { get; set; }
        // EntrustMargin	double	
        public double EntrustMargin { get; set; }
        // EntrustFare	double	
        public double EntrustFare { get; set; }
        // ExchEntrustMargin	double	
        public double ExchEntrustMargin { get; set; }
        // CurrEntrustMargin	double	
        public double CurrEntrustMargin { get; set; }
        // CurrEntrustFare	double	
        public double CurrEntrustFare { get; set; }
        // CurrExchEntrustMargin	double	
        public double CurrExchEntrustMargin { get; set; }
		// FutuEntrustPrice	double	委托买/卖
        public double FutuEntrustPrice { get; set; }
        // BusinessBalance	double	成交金额
        public double BusinessBalance { get; set; }
        // EntrustPrice2	double	操作均价
        public double EntrustPrice2 { get; set; }
        // EntrustAmount	int	
        public int EntrustAmount {get; set; }
        // CurrEntrustAmount	int	当前有效委托量
        public int CurrEntrustAmount { get; set; }
        // BusinessAmount	int	
        public int BusinessAmount { get; set; }
        // WithdrawAmount	int	
        public int WithdrawAmount { get; set; }
        // FexMinVolume	int	变动的数量/被撤的数量
        public int FexMinVolume { get; set; }
        // OperatorNo	string	
        public string OperatorNo { get; set; }
        /**
         * @brief 交易类别
         * @details 股票填空
        期货或合约类型：可填写
        T （T+0交易）
        P （普通成交单）
         */
        // ExchangeType	string	T  or  P
        public string ExchangeType { get; set; }
        // PtinvestAccount	string	目标股东账户
        public string PtinvestAccount { get; set; }
        // FutuCode	string	证券代码
        public string FutuCode { get; set; }
        // FutuName	string	证券名称
        public string FutuName { get; set; }
        /**
         * @brief 委托类型
         * @details 0 限价委托
        1 市价委托
        2 限价转港币交易
        3 限价止损委托
        4 市价止损委托
        5 竞价限价委托
        6 限价转人民币交易
        7 市价撤销委托
        8 报价
        L 本地报价
        9 五档即时成交剩余撤销
        A 五档即时成交剩转限价
        B 对手方最优价格委托
        C 本方最优价格委托
        D 最优五档即时成交剩余撤销
        E 最优五档即时成交剩转限价
        F 全额成交或撤单
        */
        // EntrustProp	string	0
        public string EntrustProp { get; set; }
        // ConfirmId	string	
        public string ConfirmId { get; set; }
        // ErrorMessage	string	柜台返回码
        public string ErrorMessage { get; set; }
        /**
         * @brief 机构标志
         * @details 
        0:个人
        1:机构 
        */
        // OrganProp	char	0
        public char OrganProp { get; set; }
        // DirectNo	int	账户序号
        public int DirectNo { get; set; }
        /**
         * @brief 交易分组类型
         * @details 0：普通交易
        1：组合交易
        2：条件单
		3：篮子
        */
        // WeaveType	char	0
        public char WeaveType { get; set; }
        // ArbitCode	string	主合约（跨品种）
        public string ArbitCode { get; set; }
        // SecondCode	string	次合约（跨品种）
        public string SecondCode { get; set; }
        // SpringPrice	double	跨月价差
        public double SpringPrice { get; set; }
        // ValidData	int	有效天数
        public int ValidData { get; set; }
        /**
         * @brief 真实成交模式
         * @details 股票填空
        期货或合约填：
        0:一般成交
        1:交易账号成交
        2:对手账号成交
        3:商品组合成交
        */
        // RealMode	char	0
        public char RealMode { get; set; }
        // ErrorNo	int	
        public int ErrorNo { get; set; }
        // ErrorInfo	string	
        public string ErrorInfo { get; set; }
        // RequestID	int	
        public int RequestID { get; set; }
        // PtEntrustReference	string	合同号
        public string PtEntrustReference { get; set; }
        // SessionNo	int	会话序号
        public int SessionNo { get; set; }
        /**
         * @brief 委托流水号
         * @details 股票用于撤单 
        期权用于全部的事务
        */
        // EntrustSerialNo	int	
        public int EntrustSerialNo { get; set; }
        // CombiNo	string	组合编码
        public string CombiNo { get; set; }
        // FuturesAccount	string	资金账号
        public string FuturesAccount { get; set; }
        // ReportId	string	申报编号
        public string ReportId { get; set; }
        // FirmId	string	会员编号
        public string FirmId { get; set; }
        // ClientGroup	int	资产单元
        public int ClientGroup { get; set; }
        // AmountPerHand	double	每手金额
        public double AmountPerHand { get; set; }
        // EntrustOccasion	string	委托场合
        public string EntrustOccasion { get; set; }
        /**
         * @brief 撤单原因
         * @details 0—手工撤单，1—证券交易所垄断交易异常，2—证券交易所停市或休市，3—证券交易所网络故障，4—报盘系统通讯故障，5—报盘系统硬件或软件故障，6—系统控制指令立即撤单
         */
        // WithdrawReason	char	
        public char WithdrawReason { get; set; }
        // PositionStr	string	持仓编号
        public string PositionStr { get; set; }
        // DeltaEntrustFare	double	变动的总体费用
        public double DeltaEntrustFare { get; set; }
        // DeltaEntrustMargin	double	变动的总体保证金
        public double DeltaEntrustMargin { get; set; }
        // DeltaEntrustPremium	double	变动的总体权利金
        public double DeltaEntrustPremium { get; set; }
        // WithdrawReference	string	撤单参考
        public string WithdrawReference { get; set; }
        // CurrEntrustPremium	double	当前总体权利金
        public double CurrEntrustPremium { get; set; }
        // CurrDate	int	格式 YYYYMMDD
        public int CurrDate { get; set; }
    };
}
