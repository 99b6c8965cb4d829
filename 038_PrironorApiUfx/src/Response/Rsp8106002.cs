/*
 * Holds one record of a futures order query reply and fills it from a T2 unpacker. Parser copies
 * each field by its wire name, such as "entrust_no" into EntrustNo, and passes a default on every
 * read: an empty string for text, a space for one-character codes, 0 for integers and 0.0 for
 * doubles. RequestID, ErrorNo and ErrorInfo come from IApiRsp and Parser leaves them untouched, so
 * whatever sets them works apart from the field copying.
 */
using Prironor.Log;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 期货委托查询
    /// </summary>
    public class Rsp8106002 : IApiRsp
    {
        /// <summary>
        /// 响应请求编号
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
        /// 交易员代码
        /// </summary>
        public string TraderId { get; set; }
        /// <summary>
        /// 账户代码
        /// </summary>
        public string ProdAccount { get; set; }
        /// <summary>
        /// 券商机构代码
        /// </summary>
        public string BrokerId { get; set; }
        /// <summary>
        /// 访问平台类型
        /// </summary>
        public char AccessPlatType { get; set; }
        /// <summary>
        /// 资金账户
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }
        /// <summary>
        /// 委托序号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 平台委托参照
        /// </summary>
        public string PtEntrustReference { get; set; }
        /// <summary>
        /// 平台站点号
        /// </summary>
        public int PtSessionNo { get; set; }
        /// <summary>
        /// 营业部内委托申报号
        /// </summary>
        public int BusinessSerialNo { get; set; }
        /// <summary>
        /// 场内市场类别
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 币种类别
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 期货方向
        /// </summary>
        public char FuturesDirection { get; set; }
        /// <summary>
        /// 委托方向
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 投保标志
        /// </summary>
        public char HedgeType { get; set; }
        /// <summary>
        /// 期货委托价格
        /// </summary>
        public double FutuBusinessPrice { get; set; }
        /// <summary>
        /// 委托类型
        /// </summary>
        public char EntrustType { get; set; }
        /// <summary>
        /// 委托时间
        /// </summary>
        public int BusinessTime { get; set; }
        /// <summary>
        /// Read from the business_amount field as an int, while the price, fee, margin and balance
        /// read beside it are doubles; a zero here is the same as the default passed to GetInt.
        /// </summary>
        public int BusinessAmount { get; set; }
        /// <summary>
        /// 委托费用
        /// </summary>
        public double BusinessFare { get; set; }
        /// <summary>
        /// 业务代码
        /// </summary>
        public string BusinessId { get; set; }
        /// <summary>
        /// 保证金金额
        /// </summary>
        public double BusinessMargin { get; set; }
        /// <summary>
        /// 委托金额
        /// </summary>
        public double BusinessBalance { get; set; }
        /// <summary>
        /// 平台组合编号
        /// </summary>
        public string PtcombiNo { get; set; }
        /// <summary>
        /// 合约起始日期
        /// </summary>
        public int JoinInitDate { get; set; }
        /// <summary>
        /// 期货委托日期
        /// </summary>
        public int BusinessDate { get; set; }
        /// <summary>
        /// 交易日期
        /// </summary>
        public int InitDate { get; set; }
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 当前日期
        /// </summary>
        public int CurrDate { get; set; }

        /// <summary>
        /// Assigns the 30 payload properties one after another, each from a single unpacker call
        /// with a literal field name. Nothing is checked or converted beyond the unpacker's typed
        /// getters, so each property holds exactly what its getter returns.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            TraderId = unPacker.GetStr("trader_id", "");
            ProdAccount = unPacker.GetStr("prod_account", "");
            BrokerId = unPacker.GetStr("broker_id", "");
            // Single-character code fields default to a space, so a code that falls back to the
            // default reads back as ' ' rather than '\0'.
            AccessPlatType = unPacker.GetChar("access_plat_type", ' ');
            FundAccount = unPacker.GetStr("fund_account", "");
            TradeUnit = unPacker.GetStr("trade_unit", "");
            // Integer identifiers default to 0, so a zero EntrustNo, PtSessionNo or
            // BusinessSerialNo cannot by itself be told apart from the default.
            EntrustNo = unPacker.GetInt("entrust_no", 0);
            PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
            PtSessionNo = unPacker.GetInt("pt_session_no", 0);
            BusinessSerialNo = unPacker.GetInt("business_serial_no", 0);
            ExchangeType = unPacker.GetStr("exchange_type", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            MoneyType = unPacker.GetStr("money_type", "");
            FuturesDirection = unPacker.GetChar("futures_direction", ' ');
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            HedgeType = unPacker.GetChar("hedge_type", ' ');
            // The price is kept as the double the unpacker returns, with no rounding or scaling
            // applied here.
            FutuBusinessPrice = unPacker.GetDouble("futu_business_price", 0.0);
            EntrustType = unPacker.GetChar("entrust_type", ' ');
            // The time stays the raw integer the unpacker returns; nothing here turns it into a
            // time type.
            BusinessTime = unPacker.GetInt("business_time", 0);
            BusinessAmount = unPacker.GetInt("business_amount", 0);
            BusinessFare = unPacker.GetDouble("business_fare", 0.0);
            BusinessId = unPacker.GetStr("business_id", "");
            BusinessMargin = unPacker.GetDouble("business_margin", 0.0);
            BusinessBalance = unPacker.GetDouble("business_balance", 0.0);
            PtcombiNo = unPacker.GetStr("ptcombi_no", "");
            // JoinInitDate, BusinessDate, InitDate and CurrDate all stay plain integers, and
            // nothing here parses them into dates.
            JoinInitDate = unPacker.GetInt("join_init_date", 0);
            BusinessDate = unPacker.GetInt("business_date", 0);
            InitDate = unPacker.GetInt("init_date", 0);
            // The position string is stored as text exactly as returned, with an empty string as
            // its default.
            PositionStr = unPacker.GetStr("position_str", "");
            CurrDate = unPacker.GetInt("curr_date", 0);
        }
    }
}
