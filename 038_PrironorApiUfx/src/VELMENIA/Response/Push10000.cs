/*
 * Holds one push message of type 10000, a trade report, read from a T2 unpacker. Its members are
 * public fields and auto-properties. A caller builds the object, whose constructor sets only
 * BrokerId, and then calls Parser with an IT2UnPacker. Parser copies each field it knows into the
 * matching property through a fixed series of typed reads. Each wire name carries a prefix (s, n,
 * f or c) that matches the getter used for it: GetStr, GetInt, GetDouble or GetChar. Members that
 * Parser never reads keep the values they had when the object was built, and the class can be
 * handled through IApiRsp.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 10000-成交回报(响应数据结构)
    /// </summary>
    public class Push10000 : IApiRsp
    {
        /// <summary>
        /// 数据是否结尾 true:数据结束,false:数据未结束
        /// </summary>
        public bool IsEnd = false;

        /// <summary>
        /// 经纪商代码
        /// </summary>
        public string BrokerId;

        /// <summary>
        /// 接入平台类型
        /// </summary>
        public char AccessPlatType;

        /// <summary>
        /// **，业务发布订阅话题名
        /// </summary>
        public string TopicName
        {
            // TopicName is the first field Parser reads. Like every auto-property below, it has a
            // public setter, so callers can also fill or overwrite it directly without going
            // through Parser.
            get;
            set;
        }

        /// <summary>
        /// **，默认1：普通个股股票 7：普通基金 8：国债逆回购
        /// </summary>
        public int IssueType
        {
            // Nothing in this class assigns the 1 named in the summary above. The only assignment
            // is in Parser, which passes 0 as the fallback for nIssueType.
            get;
            set;
        }

        /// <summary>
        /// **，初始化日期
        /// </summary>
        public int InitDate
        {
            get;
            set;
        }

        /// <summary>
        /// **，会员代码
        /// </summary>
        public string TraderId
        {
            get;
            set;
        }

        /// <summary>
        /// **，股东帐户
        /// </summary>
        public string ProdAccount
        {
            get;
            set;
        }

        /// <summary>
        /// **，资金账户
        /// </summary>
        public string FundAccount
        {
            get;
            set;
        }

        /// <summary>
        /// 营业部代码
        /// </summary>
        public int BranchNo
        {
            get;
            set;
        }

        /// <summary>
        /// **，委托序号
        /// </summary>
        public int EntrustNo
        {
            get;
            set;
        }

        /// <summary>
        /// **，币种
        /// 默认730
        /// </summary>
        public string MoneyType
        {
            // This is typed as string, although the summary gives a number as its default. Parser
            // reads it with GetStr and an empty-string fallback, and the constructor does not
            // touch it, so it is null until Parser runs.
            get;
            set;
        }

        /// <summary>
        /// **，开平标志
        /// </summary>
        public char FuturesDirection
        {
            // Char properties like this one start as '\0' by C# default. After Parser runs, each
            // holds what GetChar returns for its c-prefixed name, with a space passed as the
            // fallback.
            get;
            set;
        }

        /// <summary>
        /// **，默认1：buy
        /// </summary>
        public char EntrustBs
        {
            get;
            set;
        }

        /// <summary>
        /// **，默认1：套保 2：投机 3：套利
        /// </summary>
        public char HedgeType
        {
            get;
            set;
        }

        /// <summary>
        /// 委托状态
        /// </summary>
        public char EntrustStatus
        {
            get;
            set;
        }

        /// <summary>
        /// **，默认1：限价 
        /// </summary>
        public char EntrustType
        {
            get;
            set;
        }

        /// <summary>
        /// 强平原因
        /// </summary>
        public char ForcedropReason
        {
            get;
            set;
        }

        /// <summary>
        /// **，成交量触发条件
        /// 默认0：无
        /// </summary>
        public char VolumeCondition
        {
            get;
            set;
        }

        /// <summary>
        /// **，时间触发条件
        /// </summary>
        public char TimeCondition
        {
            get;
            set;
        }

        /// <summary>
        /// 批次号
        /// </summary>
        public int BatchNo
        {
            get;
            set;
        }


        /// <summary>
        /// 原始委托序号
        /// </summary>
        public int OrigEntrustNo
        {
            get;
            set;
        }

        /// <summary>
        /// **，委托时间
        /// </summary>
        public int EntrustTime
        {
            get;
            set;
        }

        /// <summary>
        /// **，申报时间
        /// </summary>
        public int ReportTime
        {
            get;
            set;
        }

        /// <summary>
        /// 反馈时间
        /// </summary>
        public int FeedbackTime
        {
            get;
            set;
        }

        /// <summary>
        /// 委托保证金
        /// </summary>
        public double EntrustMargin
        {
            get;
            set;
        }

        /// <summary>
        /// 委托手续费
        /// </summary>
        public double EntrustFare
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所委托保证金(公布结算用)
        /// </summary>
        public double ExchEntrustMargin
        {
            get;
            set;
        }

        /// <summary>
        /// 当前委托保证金(市值保证金PTNR)
        /// </summary>
        public double CurrEntrustMargin
        {
            get;
            set;
        }

        /// <summary>
        /// 当前委托手续费(市值保证金PTNR)
        /// </summary>
        public double CurrEntrustFare
        {
            get;
            set;
        }

        /// <summary>
        /// 当前交易所委托保证金(市值保证金PTNR)
        /// </summary>
        public double CurrExchEntrustMargin
        {
            get;
            set;
        }
            
        /// <summary>
        /// 委托价格,传入市价委托时，此字段为合约涨停板。
        /// </summary>
        public double FutuEntrustPrice
        {
            get;
            set;
        }

        /// <summary>
        /// **，成交价格
        /// </summary>
        public double BusinessBalance
        {
            get;
            set;
        }

        /// <summary>
        /// 期权“双向大边优化“期权空头仓已行权解除保证金下限，如没有则不填（XTP特有）
        /// </summary>
        public double EntrustPrice2
        {
            get;
            set;
        }

        /// <summary>
        /// **，委托数量
        /// </summary>
        public int EntrustAmount
        {
            get;
            set;
        }

        /// <summary>
        /// **，成交数量
        /// </summary>
        public int BusinessAmount
        {
            get;
            set;
        }

        /// <summary>
        /// **，撤单数量
        /// </summary>
        public int WithdrawAmount
        {
            get;
            set;
        }

        /// <summary>
        /// 最小申报数量
        /// </summary>
        public int FexMinVolume
        {
            get;
            set;
        }

        /// <summary>
        /// 操作员代码
        /// </summary>
        public string OperatorNo
        {
            get;
            set;
        }

        /// <summary>
        /// **，交易类型：普通、深股通、沪股通
        /// </summary>
        public string ExchangeType
        {
            get;
            set;
        }

        /// <summary>
        /// 期权（通常用资金账户填充，单资金账户已销户，此字段填充席位）
        /// </summary>
        public string PtinvestAccount
        {
            get;
            set;
        }

        /// <summary>
        /// **，股票代码
        /// </summary>
        public string FutuCode
        {
            get;
            set;
        }

        /// <summary>
        /// 股票名称
        /// </summary>
        public string FutuName
        {
            get;
            set;
        }

        /// <summary>
        /// **，委托属性
        /// 从左起8个字节
        /// 下标1：p-PAD盘后交易(接受盘后报价但不可成交，等待开盘时以当天收盘价撮合成交)，空白:普通交易
        /// 下标2：b-Bond质押回购报价
        /// 下标3：w-Write固定收益品种报价委托(国债现货、企业债券等)
        /// 下标4：e-质押券出库
        /// 下标5：A-接受固定收益品种借贷申报
        /// 下标6：B-固定收益品种，报价方式，基于到期收益率与基于利差
        /// 下标7：C-固定收益品种特有，Calling，对公开报价确认交易，
        /// 下标8：H-固定收益品种特有，Handling,,对公开报价确认交易
        /// 下标9：O-可否算法交易委托委托
        /// 下标10:T-T+1交易委托
        /// 下标11:U-T+0交易委托
        /// 下标12:V-融资融券交易
        /// 下标13:X-订单报价
        /// 下标14:x-ETF现金替代标志
        /// 下标15:F-投顾授权报价
        /// 下标16:K-快速订单报价
        /// 下标17:L-人民币环球市场报价
        /// 下标18:R-询价
        /// 下标19:N-申购业务
        /// 下标20:P-回购业务
        /// 下标21:M-赎回
        /// 下标22:G-股权激励行权(深交所)
        /// 下标23:I-额度授权
        /// 下标24:i-冰山订单
        /// 下标25:w-ETF账户间调拨（深交所）
        /// 下标26:l-成份股分级基金转换
        /// 下标27:D-买券还券
        /// 下标28:Y-卖券还款
        /// 下标29:E-图文报价申报
        /// 下标32:W-市价(沪A卖市价剩转限)、（深A卖市价最优五档转限价）
        /// 下标35:j-成份股分级基金配对转换
        /// </summary>
        public string EntrustProp
        {
            // Parser stores the whole sEntrustProp string as it arrives. The per-position meanings
            // listed above are not split out anywhere in this class, so code that needs one flag
            // must index into the string itself.
            get;
            set;
        }

        /// <summary>
        /// 申报确认号
        /// </summary>
        public string ConfirmId
        {
            get;
            set;
        }

        /// <summary>
        /// 错误提示信息
        /// </summary>
        public string ErrorMessage
        {
            get;
            set;
        }

        /// <summary>
        /// 交易单元属性
        /// </summary>
        public char OrganProp
        {
            get;
            set;
        }

        /// <summary>
        /// **，交易单元
        /// </summary>
        public int DirectNo
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所-应急机制标志0-非应急处置状态1-应急处置状态2-应急前盘前备份、3-应急前集中竞价备份）银期转账方向1：银行转期货 2：期货转银行S:成功
        /// </summary>
        public char WeaveType
        {
            // One char carries all the codes listed in the summary. Parser copies it from
            // cWeaveType without checking which group of codes the value belongs to.
            get;
            set;
        }

        /// <summary>
        /// 套利保值组合交易中的套利合约代码
        /// </summary>
        public string ArbitCode
        {
            get;
            set;
        }

        /// <summary>
        /// **，商品期权：二级代码
        /// </summary>
        public string SecondCode
        {
            get;
            set;
        }

        /// <summary>
        /// **，弹入价(商品期权)
        /// </summary>
        public double SpringPrice
        {
            get;
            set;
        }

        /// <summary>
        /// **，价格交易模式
        /// （1）吃单申报
        /// (2)挂单申报
        /// </summary>
        public int ValidData
        {
            // Parser does not read ValidData, so after parsing it keeps its earlier value, which
            // is 0 on a new instance.
            get;
            set;
        }

        /// <summary>
        /// **，真实交易标志:0-期权、1-实盘、2-模拟
        /// </summary>
        public char RealMode
        {
            get;
            set;
        }

        /// <summary>
        /// 错误码：0，表示成功
        /// </summary>
        public int ErrorNo
        {
            // ErrorNo, ErrorInfo and RequestID are not assigned by Parser. On a freshly built
            // push, ErrorNo and RequestID stay 0 and ErrorInfo stays null.
            get;
            set;
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get;
            set;
        }

        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID
        {
            get;
            set;
        }

        /// <summary>
        /// **，第三方委托编号
        /// </summary>
        public string PtEntrustReference
        {
            get;
            set;
        }

        /// <summary>
        /// **，期权交易：为了便于第三方识别席位号
        /// </summary>
        public int PtSessionNo
        {
            get;
            set;
        }

        /// <summary>
        /// **，委托流水号
        /// </summary>
        public int EntrustSerialNo
        {
            get;
            set;
        }

        /// <summary>
        /// **，组合编号
        /// </summary>
        public string CombiNo
        {
            get;
            set;
        }

        /// <summary>
        /// **，期货账号
        /// </summary>
        public string FuturesAccount
        {
            get;
            set;
        }

        /// <summary>
        /// **，申报编号
        /// </summary>
        public string ReportId
        {
            get;
            set;
        }

        /// <summary>
        /// **，结算公司分配编号
        /// </summary>
        public string FirmId
        {
            get;
            set;
        }

        /// <summary>
        /// 客户群组（XTP特有，深交所使用）
        /// </summary>
        public int ClientGroup
        {
            get;
            set;
        }

        /// <summary>
        /// 委托场合
        /// </summary>
        public string EntrustOccasion
        {
            get;
            set;
        }

        /// <summary>
        /// 持仓标志
        /// </summary>
        public string PositionStr
        {
            get;
            set;
        }

        /// <summary>
        /// **，本次成交手续费
        /// </summary>
        public double DeltaEntrustFare
        {
            // DeltaEntrustFare, DeltaEntrustMargin, DeltaEntrustPremium and CurrEntrustPremium are
            // not among Parser's reads. They remain 0.0 unless a caller sets them.
            get;
            set;
        }

        /// <summary>
        /// **，本次成交保证金
        /// </summary>
        public double DeltaEntrustMargin
        {
            get;
            set;
        }

        /// <summary>
        /// **，成交对应的权利金
        /// </summary>
        public double DeltaEntrustPremium
        {
            get;
            set;
        }

        /// <summary>
        /// **，撤单委托申报号
        /// </summary>
        public string WithdrawReference
        {
            get;
            set;
        }

        /// <summary>
        /// **，市值保证金，根据当前价格市值计算的保证金
        /// </summary>
        public double CurrEntrustPremium
        {
            get;
            set;
        }

        /// <summary>
        /// **，当前日期
        /// </summary>
        public int CurrDate
        {
            get;
            set;
        }

        /// <summary>
        /// 解析数据
        /// </summary>
        /// <param name="unPacker"></param>
        /// <param name="t2"></param>
        public virtual void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Every read names one wire field and passes a fallback of the property's own type: an
            // empty string, 0, 0.0 or a space. Each call overwrites the property, so parsing a
            // second message into the same object replaces these values. The t2 argument is not
            // consulted anywhere in this method.
            this.TopicName = unPacker.GetStr("sTopicName", "");
            this.IssueType = unPacker.GetInt("nIssueType", 0);
            this.InitDate = unPacker.GetInt("nInitDate", 0);
            this.TraderId = unPacker.GetStr("sTraderId", "");
            this.ProdAccount = unPacker.GetStr("sProdAccount", "");
            this.FundAccount = unPacker.GetStr("sFundAccount", "");
            this.BranchNo = unPacker.GetInt("nBranchNo", 0);

            // EntrustNo is one of three order numbers read here, together with OrigEntrustNo and
            // EntrustSerialNo. Each comes from its own field and none is derived from another.
            this.EntrustNo = unPacker.GetInt("nEntrustNo", 0);


            this.MoneyType = unPacker.GetStr("sMoneyType", "");
            // These eight flags are read in a row with a space as the fallback. A flag set through
            // Parser can therefore hold ' ', while one left untouched on a new object holds '\0'.
            this.FuturesDirection = unPacker.GetChar("cFuturesDirection", ' ');
            this.EntrustBs = unPacker.GetChar("cEntrustBs", ' ');
            this.HedgeType = unPacker.GetChar("cHedgeType", ' ');
            this.EntrustStatus = unPacker.GetChar("cEntrustStatus", ' ');
            this.EntrustType = unPacker.GetChar("cEntrustType", ' ');
            this.ForcedropReason = unPacker.GetChar("cForcedropReason", ' ');
            this.VolumeCondition = unPacker.GetChar("cVolumeCondition", ' ');
            this.TimeCondition = unPacker.GetChar("cTimeCondition", ' ');


            // BatchNo and OrigEntrustNo are plain ints with fallback 0. Parser applies no range
            // checks to them.
            this.BatchNo = unPacker.GetInt("nBatchNo", 0);
            this.OrigEntrustNo = unPacker.GetInt("nOrigEntrustNo", 0);

            // The three times are stored exactly as the unpacker returns the ints. No conversion
            // to a date or time type happens in this class.
            this.EntrustTime = unPacker.GetInt("nEntrustTime", 0);
            this.ReportTime = unPacker.GetInt("nReportTime", 0);
            this.FeedbackTime = unPacker.GetInt("nFeedbackTime", 0);

            // Nine double reads follow, from the margin and fare values through to EntrustPrice2.
            // The order matters only for readability, since each read is independent of the
            // others.
            this.EntrustMargin = unPacker.GetDouble("fEntrustMargin", 0.0);
            this.EntrustFare = unPacker.GetDouble("fEntrustFare", 0.0);
            this.ExchEntrustMargin = unPacker.GetDouble("fExchEntrustMargin", 0.0);
            this.CurrEntrustMargin = unPacker.GetDouble("fCurrEntrustMargin", 0.0);
            this.CurrEntrustFare = unPacker.GetDouble("fCurrEntrustFare", 0.0);
            this.CurrExchEntrustMargin = unPacker.GetDouble("fCurrExchEntrustMargin", 0.0);
            this.FutuEntrustPrice = unPacker.GetDouble("fFutuEntrustPrice", 0.0);
            this.BusinessBalance = unPacker.GetDouble("fBusinessBalance", 0.0);
            this.EntrustPrice2 = unPacker.GetDouble("fEntrustPrice2", 0.0);

            // The four quantities are stored separately. Parser does not check them against each
            // other, for example whether the traded amount plus the withdrawn amount stays within
            // the entrusted amount.
            this.EntrustAmount = unPacker.GetInt("nEntrustAmount", 0);
            this.BusinessAmount = unPacker.GetInt("nBusinessAmount", 0);
            this.WithdrawAmount = unPacker.GetInt("nWithdrawAmount", 0);
            this.FexMinVolume = unPacker.GetInt("nFexMinVolume", 0);

            // This block mixes strings with one char and one int. Each getter matches the prefix
            // of its name, so a new field needs the getter that fits its prefix. FutuName is not
            // read here and stays null after parsing.
            this.OperatorNo = unPacker.GetStr("sOperatorNo", "");
            this.ExchangeType = unPacker.GetStr("sExchangeType", "");
            this.PtinvestAccount = unPacker.GetStr("sPtinvestAccount", "");
            this.FutuCode = unPacker.GetStr("sFutuCode", "");
            // The whole string is kept. Its per-position flags are left for the consumer to pick
            // out.
            this.EntrustProp = unPacker.GetStr("sEntrustProp", "");
            this.ConfirmId = unPacker.GetStr("sConfirmId", "");
            this.ErrorMessage = unPacker.GetStr("sErrorMessage", "");
            // OrganProp and WeaveType use GetChar with a space fallback, while DirectNo between
            // them uses GetInt with 0.
            this.OrganProp = unPacker.GetChar("cOrganProp", ' ');
            this.DirectNo = unPacker.GetInt("nDirectNo", 0);
            this.WeaveType = unPacker.GetChar("cWeaveType", ' ');
            this.ArbitCode = unPacker.GetStr("sArbitCode", "");
            this.SecondCode = unPacker.GetStr("sSecondCode", "");
            // SpringPrice is the last double read in this method.
            this.SpringPrice = unPacker.GetDouble("fSpringPrice", 0.0);

            // RealMode is the final char read. ErrorNo, ErrorInfo and RequestID, which sit next to
            // it in the declarations, are skipped here.
            this.RealMode = unPacker.GetChar("cRealMode", ' ');

            // These three values come from the unpacker in declaration order, with the usual
            // fallbacks for a string and two ints.
            this.PtEntrustReference = unPacker.GetStr("sPtEntrustReference", "");
            this.PtSessionNo = unPacker.GetInt("nPtSessionNo", 0);
            this.EntrustSerialNo = unPacker.GetInt("nEntrustSerialNo", 0);
            // After CombiNo, Parser skips a run of members: FuturesAccount, ReportId, FirmId,
            // ClientGroup, EntrustOccasion, PositionStr, the three delta values, WithdrawReference
            // and CurrEntrustPremium.
            this.CombiNo = unPacker.GetStr("sCombiNo", "");


            // CurrDate is the last value read. Nothing after it depends on the order of the reads
            // above.
            this.CurrDate = unPacker.GetInt("nCurrDate", 0);
        }

        /// <summary>
        /// Parser does not run here, so a new instance holds only defaults: IsEnd false from its
        /// initializer, AccessPlatType '\0', numbers 0, and strings null except BrokerId.
        /// </summary>
        public Push10000()
        {
            // BrokerId is the only string set before parsing, and Parser never assigns it. It
            // therefore stays empty unless a caller sets it.
            BrokerId = string.Empty;
        }
    }
}
