/*
 * Holds one executed trade from the current day as a row object. Every field except ExchangeType
 * is read and written through the inherited GetValue and SetValue helpers, and each accessor
 * passes a lambda that names its own property. Prices, amounts and money are all kept as strings,
 * so nothing here parses, checks or computes them. A caller that sums DealMoney or compares prices
 * must convert the text first. No property depends on another, so the order in which fields are
 * assigned does not matter.
 */
using HSUCF.WPF.Core;
using System.Linq.Expressions;

namespace OptionsTradingInfo
{
    /// <summary>
    /// 当日成交模型对象
    /// </summary>
    public class CurrentDayDealModel : ViewModelBase
    {
        /// <summary>
        /// Unlike the rest, this is a plain auto-property, so assigning it does not go through
        /// SetValue. Any change handling that SetValue performs does not happen for this field.
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 成交时间
        /// </summary>
        public string DealTime
        {
            // The getter and setter both name DealTime in their lambdas and both use the string
            // type argument. When adding a property by copying this pair, change the name and the
            // type in both accessors together.
            get { return GetValue<string>(() => DealTime); }
            set { SetValue<string>(() => DealTime, value); }
        }
        /// <summary>
        /// 市场
        /// </summary>
        public string MarketName
        {
            get { return GetValue<string>(() => MarketName); }
            set { SetValue<string>(() => MarketName, value); }
        }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string OptionCode
        {
            get { return GetValue<string>(() => OptionCode); }
            set { SetValue<string>(() => OptionCode, value); }
        }
        /// <summary>
        /// 合约名称
        /// </summary>
        public string OptionName
        {
            get { return GetValue<string>(() => OptionName); }
            set { SetValue<string>(() => OptionName, value); }
        }
        /// <summary>
        /// 买/卖
        /// </summary>
        public string BuyOrSale
        {
            get { return GetValue<string>(() => BuyOrSale); }
            set { SetValue<string>(() => BuyOrSale, value); }
        }
        /// <summary>
        /// 开平
        /// </summary>
        public string EntrustOc
        {
            get { return GetValue<string>(() => EntrustOc); }
            set { SetValue<string>(() => EntrustOc, value); }
        }
        /// <summary>
        /// 成交价
        /// </summary>
        public string DealPrice
        {
            get { return GetValue<string>(() => DealPrice); }
            set { SetValue<string>(() => DealPrice, value); }
        }
        /// <summary>
        /// 成交数量
        /// </summary>
        public string DealAmount
        {
            get { return GetValue<string>(() => DealAmount); }
            set { SetValue<string>(() => DealAmount, value); }
        }
        /// <summary>
        /// 委托价
        /// </summary>
        public string EntrustPrice
        {
            get { return GetValue<string>(() => EntrustPrice); }
            set { SetValue<string>(() => EntrustPrice, value); }
        }
        /// <summary>
        /// EntrustAmount and DealAmount are separate strings, and nothing here relates the filled
        /// amount to the ordered amount.
        /// </summary>
        public string EntrustAmount
        {
            get { return GetValue<string>(() => EntrustAmount); }
            set { SetValue<string>(() => EntrustAmount, value); }
        }
        /// <summary>
        /// 成交金额
        /// </summary>
        public string DealMoney
        {
            // DealMoney is not derived from DealPrice times DealAmount. It is stored exactly as
            // assigned, so a caller that changes the price or amount must set it again.
            get { return GetValue<string>(() => DealMoney); }
            set { SetValue<string>(() => DealMoney, value); }
        }
        /// <summary>
        /// 委托类型
        /// </summary>
        public string EntrustType
        {
            get { return GetValue<string>(() => EntrustType); }
            set { SetValue<string>(() => EntrustType, value); }
        }
        /// <summary>
        /// 备兑属性
        /// </summary>
        public string CoveredProperty
        {
            get { return GetValue<string>(() => CoveredProperty); }
            set { SetValue<string>(() => CoveredProperty, value); }
        }
        /// <summary>
        /// 委托编号
        /// </summary>
        public string EntrustNum
        {
            get { return GetValue<string>(() => EntrustNum); }
            set { SetValue<string>(() => EntrustNum, value); }
        }
        /// <summary>
        /// 委托时间
        /// </summary>
        public string EntrustTime
        {
            get { return GetValue<string>(() => EntrustTime); }
            set { SetValue<string>(() => EntrustTime, value); }
        }
        /// <summary>
        /// 成交编号
        /// </summary>
        public string DealNum
        {
            get { return GetValue<string>(() => DealNum); }
            set { SetValue<string>(() => DealNum, value); }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string Reamrk
        {
            // Reamrk is spelled this way in the property name and in both lambdas, and any binding
            // path must use the same spelling.
            get { return GetValue<string>(() => Reamrk); }
            set { SetValue<string>(() => Reamrk, value); }
        }
    }
}
