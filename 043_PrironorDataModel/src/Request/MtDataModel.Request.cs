using System.Xml.Serialization;
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 大宗确认字段
    /// </summary>
    public class SpeedReqBillConfirmField:IRequest
    {

        /// <summary>
        /// 请求id
        /// </summary>
        public int RequestID
        {
            set;
            get;
        }

        /// <summary>
        /// The constructor sets no fields, so RequestID starts at 0 until the caller assigns one.
        /// The base() call reaches object's constructor, because IRequest is an interface and not a
        /// base class. XmlSerializer needs a public parameterless constructor like this one, so
        /// removing it would stop these types from serializing.
        /// </summary>
        public SpeedReqBillConfirmField()
            : base()
        {
        }
    }

    /// <summary>
    /// 取得产品的手续费率
    /// </summary>
    public class SpeedReqQryCommissionField:IRequest
    {

        /// <summary>
        /// 请求id
        /// </summary>
        public int RequestID
        {
            // Each request type carries its own RequestID. Nothing in these classes assigns or
            // checks it, so keeping it unique is up to the sender.
            set;
            get;
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            // If InstrumentID is never set, it stays null rather than an empty string.
            set;
            get;
        }

        /// <summary>
        /// 产品类型
        /// </summary>
        public char ProductType
        {
            // If ProductType is never set, it stays '\0', since char defaults to the null
            // character.
            set;
            get;
        }

        /// <summary>
        /// 标的合约
        /// </summary>
        public string UnderlyingInstrID
        {
            set;
            get;
        }

        public SpeedReqQryCommissionField()
            : base()
        {
        }
    }

    /// <summary>
    /// 系统设置查询
    /// </summary>
    public class SpeedReqQrySysConfigField:IRequest
    {

        /// <summary>
        /// 请求id
        /// </summary>
        public int RequestID
        {
            set;
            get;
        }

        public SpeedReqQrySysConfigField()
            : base()
        {
        }
    }

    /// <summary>
    /// 明细查询
    /// </summary>
    public class SpeedReqQryPositionDetailField:IRequest
    {

        /// <summary>
        /// 请求id
        /// </summary>
        public int RequestID
        {
            set;
            get;
        }

        public SpeedReqQryPositionDetailField()
            : base()
        {
        }
    }

    /// <summary>
    /// 请求查询行情响应
    /// </summary>
    public class SpeedReqQryDepthMarketDataField:IRequest
    {

        /// <summary>
        /// 请求id
        /// </summary>
        public int RequestID
        {
            set;
            get;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            // If ExchangeID is never set, it stays null. The same holds for InstrumentID below.
            set;
            get;
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            set;
            get;
        }

        public SpeedReqQryDepthMarketDataField()
            : base()
        {
        }
    }

    /// <summary>
    /// 复合指标分时请求
    /// </summary>
    public class ReqFensMinloadsQry
    {

        /// <summary>
        /// 请求id
        /// </summary>
        public int RequestID
        {
            // Unlike the SpeedReq classes above, this type and the ones after it do not implement
            // IRequest, so code that accepts only IRequest cannot take them.
            set;
            get;
        }

        /// <summary>
        /// 指标类型
        /// </summary>
        public char ArType
        {
            // ArType holds a single character and defaults to '\0' when not assigned.
            set;
            get;
        }

        public ReqFensMinloadsQry()
            : base()
        {
        }
    }

    /// <summary>
    /// 询价录入请求
    /// </summary>
    public class ReqForQuoteInsert
    {

        /// <summary>
        /// 请求id
        /// </summary>
        public int RequestID
        {
            set;
            get;
        }

        /// <summary>
        /// 交易所类别
        /// </summary>
        public string ExchangeType
        {
            set;
            get;
        }

        /// <summary>
        /// 期货资金账户
        /// </summary>
        public string FuturesAccount
        {
            set;
            get;
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string Code
        {
            set;
            get;
        }

        /// <summary>
        /// 询价引用
        /// </summary>
        public string ForquoteReference
        {
            set;
            get;
        }

        public ReqForQuoteInsert()
            : base()
        {
        }
    }

    /// <summary>
    /// 资金划拨
    /// </summary>
    public class ReqFundDrawer
    {

        /// <summary>
        /// 请求id
        /// </summary>
        public int RequestID
        {
            set;
            get;
        }

        /// <summary>
        /// 出入金方向
        /// </summary>
        public char DrawerDirection
        {
            // If DrawerDirection is never set, it stays '\0'.
            set;
            get;
        }

        /// <summary>
        /// 发生金额
        /// </summary>
        public double OccurBalance
        {
            // OccurBalance is a double and defaults to 0.0 when not assigned.
            set;
            get;
        }

        public ReqFundDrawer()
            : base()
        {
        }
    }

    /// <summary>
    /// 查询投资者在CFMMC下的秘钥序列号
    /// </summary>
    public class ReqCFMMCTradingAccountKeyQry
    {

        /// <summary>
        /// 请求id
        /// </summary>
        public int RequestID
        {
            set;
            get;
        }

        /// <summary>
        /// 中期业务区分
        /// </summary>
        public char DealFlag
        {
            // DealFlag holds one character and defaults to '\0'.
            set;
            get;
        }

        public ReqCFMMCTradingAccountKeyQry()
            : base()
        {
        }
    }

    /// <summary>
    /// 套利组合代码查询
    /// </summary>
    public class ReqCheckCombineCode
    {

        /// <summary>
        /// 请求id
        /// </summary>
        public int RequestID
        {
            set;
            get;
        }

        /// <summary>
        /// 期货资金账户
        /// </summary>
        public string FuturesAccount
        {
            set;
            get;
        }

        /// <summary>
        /// 交易所类别
        /// </summary>
        public string ExchangeType
        {
            set;
            get;
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string Code
        {
            set;
            get;
        }

        /// <summary>
        /// 委托买卖方向
        /// </summary>
        public char EntrustBs
        {
            // EntrustBs and EntrustKp below each hold a single character and default to '\0'.
            set;
            get;
        }

        /// <summary>
        /// 委托开平方向
        /// </summary>
        public char EntrustKp
        {
            set;
            get;
        }

        /// <summary>
        /// 套利合约二合约代码
        /// </summary>
        public string SecondCode
        {
            // SecondCode is a separate string from Code. Both default to null when not assigned.
            set;
            get;
        }

        /// <summary>
        /// 套利组合代码
        /// </summary>
        public string ArbitCode
        {
            set;
            get;
        }

        public ReqCheckCombineCode()
            : base()
        {
        }
    }

    /// <summary>
    /// 密码检验
    /// </summary>
    public class ReqCheckPassword
    {

        /// <summary>
        /// 请求id
        /// </summary>
        public int RequestID
        {
            set;
            get;
        }

        /// <summary>
        /// 资金账户
        /// </summary>
        public string FundAccount
        {
            set;
            get;
        }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password
        {
            // Password is held as an ordinary string with a public getter and setter, so a
            // serializer of this type can read it like any other field.
            set;
            get;
        }

        /// <summary>
        /// 密码类型
        /// </summary>
        public char PasswordType
        {
            // If PasswordType is never set, it stays '\0'.
            set;
            get;
        }

        public ReqCheckPassword()
            : base()
        {
        }
    }

    /// <summary>
    /// 出入金客户端基本信息请求
    /// </summary>
    public class ReqClientInfoQry
    {

        /// <summary>
        /// 请求id
        /// </summary>
        public int RequestID
        {
            set;
            get;
        }

        /// <summary>
        /// 查询方式
        /// </summary>
        public char QueryMode
        {
            // If QueryMode is never set, it stays '\0'.
            set;
            get;
        }

        public ReqClientInfoQry()
            : base()
        {
        }
    }

    /// <summary>
    /// ==划拨类请求==
    /// </summary>
    public class ReqFundTransField
    {

        /// <summary>
        /// 请求id
        /// </summary>
        public int RequestID
        {
            set;
            get;
        }

        /// <summary>
        /// 币种代码
        /// </summary>
        public char CurrencyID
        {
            // CurrencyID is a char, so it fits a one-character code only and cannot hold a
            // multi-letter currency name.
            set;
            get;
        }

        /// <summary>
        /// 发生金额
        /// </summary>
        public double OccurBalance
        {
            set;
            get;
        }

        /// <summary>
        /// 出入金方向
        /// </summary>
        public char TransDirection
        {
            // If TransDirection is never set, it stays '\0'. It is a separate field from
            // ReqFundDrawer.DrawerDirection.
            set;
            get;
        }

        public ReqFundTransField()
            : base()
        {
        }
    }

    /// <summary>
    /// 香港优先品种查询请求
    /// </summary>
    public class ReqHighSidePreferFutucodeQry
    {

        /// <summary>
        /// 请求id
        /// </summary>
        public int RequestID
        {
            set;
            get;
        }

        /// <summary>
        /// 请求条数
        /// </summary>
        public int RequestNum
        {
            // RequestNum defaults to 0 when not assigned. Nothing here rejects zero or negative
            // counts.
            set;
            get;
        }

        /// <summary>
        /// 定位字符串
        /// </summary>
        public string PositionStr
        {
            // PositionStr defaults to null when not assigned.
            set;
            get;
        }

        public ReqHighSidePreferFutucodeQry()
            : base()
        {
        }
    }
}
