/*
 * Holds one order placed during the current day as a row object with a check flag for selection.
 * Most fields go through the inherited GetValue and SetValue helpers with a lambda naming the
 * property. WithdrawFlag, AccountId and CancelDateTime are plain auto-properties outside that
 * path. Prices, amounts and the price step are strings. Nothing here computes one field from
 * another, so values such as DealAveragePrice and Status stay as the caller last wrote them.
 */
using System;
using HSUCF.WPF.Core;
using System.Linq.Expressions;

namespace OptionsTradingInfo
{
    public class CurrentDayEntrustModel : ViewModelBase
    {
        /// <summary>
        /// 是否选中
        /// </summary>

        public bool IsCheck
        {
            // IsCheck passes bool as the type argument to both GetValue and SetValue. If its type
            // changes, both type arguments must change with it.
            get { return GetValue<bool>(() => IsCheck); }
            set { SetValue<bool>(() => IsCheck, value); }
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
        /// 委托编号
        /// </summary>
        public string EntrustNum
        {
            get { return GetValue<string>(() => EntrustNum); }
            set { SetValue<string>(() => EntrustNum, value); }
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
        /// 委托价
        /// </summary>
        public string EntrustPrice
        {
            get { return GetValue<string>(() => EntrustPrice); }
            set { SetValue<string>(() => EntrustPrice, value); }
        }
        /// <summary>
        /// 成交数量
        /// </summary>
        public string DealAmount
        {
            // DealAmount and EntrustAmount are independent strings. Nothing here keeps the filled
            // amount at or below the ordered amount.
            get { return GetValue<string>(() => DealAmount); }
            set { SetValue<string>(() => DealAmount, value); }
        }
        public string EntrustAmount
        {
            get { return GetValue<string>(() => EntrustAmount); }
            set { SetValue<string>(() => EntrustAmount, value); }
        }
        /// <summary>
        /// 成交均价
        /// </summary>
        public string DealAveragePrice
        {
            // DealAveragePrice is not computed from fills. It is stored as given and stays as last
            // assigned.
            get { return GetValue<string>(() => DealAveragePrice); }
            set { SetValue<string>(() => DealAveragePrice, value); }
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
        /// 委托状态
        /// </summary>
        public string Status
        {
            get { return GetValue<string>(() => Status); }
            set { SetValue<string>(() => Status, value); }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string Reamrk
        {
            get { return GetValue<string>(() => Reamrk); }
            set { SetValue<string>(() => Reamrk, value); }
        }

        /// <summary>
        /// 撤单标记
        /// </summary>
        public string WithdrawFlag { get; set; }

        /// <summary>
        /// Like WithdrawFlag above it, AccountId is a plain auto-property, so setting it bypasses
        /// SetValue and any change handling there.
        /// </summary>
        public string AccountId { get; set; }

        public string ExchangeType
        {
            get { return GetValue<string>(() => ExchangeType); }
            set { SetValue<string>(() => ExchangeType, value); }
        }

        /// <summary>
        /// CancelDateTime is a DateTime auto-property, so until it is assigned it holds
        /// DateTime.MinValue. Code that reads it can use that value to recognise an unset time.
        /// </summary>
        public DateTime CancelDateTime { get; set; }

        /// <summary>
        /// OptPriceStep is held as text like the prices, so any arithmetic with it needs parsing
        /// first.
        /// </summary>
        public string OptPriceStep
        {
            get { return GetValue<string>(() => OptPriceStep); }
            set { SetValue<string>(() => OptPriceStep, value); }
        }
    }
}
