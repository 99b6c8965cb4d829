/*
 * Holds one row of the current day's orders for the stock order component as bindable properties.
 * Most properties read and store their value through ViewModelBase's GetValue and SetValue,
 * passing a lambda that names the property itself. WithdrawFlag, AccountId and ExchangeType are
 * plain auto-properties that bypass that mechanism. Prices and quantities are kept as strings.
 * Each code field sits beside a separate text field, and the two are set independently. No logic
 * links any fields, so whoever fills a row must keep its codes, texts and figures consistent.
 */
using HSUCF.WPF.Core;

namespace OptionsTradingInfo
{
    /// <summary>
    /// 股票下单组件中的当日委托Model
    /// </summary>
    public class StockCurrentDayEntrustModel:ViewModelBase
    {

        /// <summary>
        /// Does no initialisation. Properties backed by GetValue return whatever that method gives
        /// before their first set, and the auto-properties start at null or false.
        /// </summary>
        public StockCurrentDayEntrustModel()
        {
        }

        /// <summary>
        ///   委托时间
        /// </summary>
        public string EntrustTime
        {
            get { return GetValue(() => EntrustTime); }
            set { SetValue(() => EntrustTime, value); }
        }

        /// <summary>
        /// 市场名称
        /// </summary>
        public string MarketName
        {
            get { return GetValue(() => MarketName); }
            set { SetValue(() => MarketName, value); }
        }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode
        {
            get { return GetValue(() => StockCode); }
            set { SetValue(() => StockCode, value); }
        }

        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName
        {
            get { return GetValue(() => StockName); }
            set { SetValue(() => StockName, value); }
        }

        /// <summary>
        /// 委托类型代码
        /// </summary>
        public string EntrustType
        {
            // The type code and its display text in EntrustTypeStr are stored separately, so
            // setting this property leaves the text unchanged. The same holds for EntrustStatus
            // and EntrustBs with their Str counterparts.
            get { return GetValue(() => EntrustType); }
            set { SetValue(() => EntrustType, value); }
        }

        /// <summary>
        /// 委托类型
        /// </summary>
        public string EntrustTypeStr
        {
            get { return GetValue(() => EntrustTypeStr); }
            set { SetValue(() => EntrustTypeStr, value); }
        }

        /// <summary>
        /// 委托状态
        /// </summary>
        public string EntrustStatus
        {
            get { return GetValue(() => EntrustStatus); }
            set { SetValue(() => EntrustStatus, value); }
        }

        /// <summary>
        /// 委托状态中文
        /// </summary>
        public string EntrustStatusStr
        {
            get { return GetValue(() => EntrustStatusStr); }
            set { SetValue(() => EntrustStatusStr, value); }
        }


        /// <summary>
        /// 委托方向代码
        /// </summary>
        public string EntrustBs
        {
            get { return GetValue(() => EntrustBs); }
            set { SetValue(() => EntrustBs, value); }
        }

        /// <summary>
        /// 委托方向中文值
        /// </summary>
        public string EntrustBsStr
        {
            get { return GetValue(() => EntrustBsStr); }
            set { SetValue(() => EntrustBsStr, value); }
        }

        /// <summary>
        /// 委托价格
        /// </summary>
        public string EntrustPrice
        {
            // The price is a string, so it must be parsed before any arithmetic. Sorting it as
            // text misorders values: an ordinal comparison puts "100" before "9".
            get { return GetValue(() => EntrustPrice); }
            set { SetValue(() => EntrustPrice, value); }
        }

        /// <summary>
        /// This is a quantity kept as a string like the other figures, and it goes through the same
        /// GetValue and SetValue pair.
        /// </summary>
        public string  EntrustAmount
        {
            get { return GetValue(() => EntrustAmount); }
            set { SetValue(() => EntrustAmount, value); }
        }


        /// <summary>
        /// 委托编号
        /// </summary>
        public string EntrustNo
        {
            // EntrustNo and EntrustNum are two separate stored values, and setting one does not
            // change the other.
            get { return GetValue(() => EntrustNo); }
            set { SetValue(() => EntrustNo, value); }
        }

        /// <summary>
        /// 成交均价
        /// </summary>
        public string DealAveragePrice
        {
            get { return GetValue(() => DealAveragePrice); }
            set { SetValue(() => DealAveragePrice, value); }
        }

        /// <summary>
        /// 成交数量
        /// </summary>
        public string DealQuantity
        {
            get { return GetValue(() => DealQuantity); }
            set { SetValue(() => DealQuantity, value); }
        }

        /// <summary>
        /// 撤销数量
        /// </summary>
        public string CancellationQuantity
        {
            // DealQuantity and CancellationQuantity are stored independently. Nothing in this
            // class derives the unfilled remainder from them and EntrustAmount.
            get { return GetValue(() => CancellationQuantity); }
            set { SetValue(() => CancellationQuantity, value); }
        }

        /// <summary>
        /// 股东编码
        /// </summary>
        public string ShareholderCode
        {
            get { return GetValue(() => ShareholderCode); }
            set { SetValue(() => ShareholderCode, value); }
        }

        /// <summary>
        /// 委托号
        /// </summary>
        public string EntrustNum
        {
            get { return GetValue(() => EntrustNum); }
            set { SetValue(() => EntrustNum, value); }
        }

        /// <summary>
        /// 是否发送了撤单请求
        /// </summary>
        public bool WithdrawFlag { get; set; }

        /// <summary>
        /// 选中标志
        /// </summary>
        public bool IsCheck
        {
            // Unlike WithdrawFlag, selection goes through SetValue, so changes to IsCheck pass
            // through the base class while WithdrawFlag changes do not.
            get { return GetValue(() => IsCheck); }
            set { SetValue(() => IsCheck, value); }
        }

        /// <summary>
        /// 客户端资金账号
        /// </summary>
        public string AccountId { get; set; }

        /// <summary>
        /// 市场代码
        /// </summary>
        public string ExchangeType { get; set; }
    }
}
