/*
 * A view model holding one row of display text for an unmatched bond entrust: trade type, both
 * counterparties, their amounts and prices, a brush for each price, and a time. Every property
 * stores its value through the base class's GetValue and SetValue rather than a backing field.
 */
using System.Windows.Media;
using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote
{
    public class BondUnMatchEntrustVM : ViewModelBase
    {
        /// <summary>
        ///     交易类别
        /// </summary>
        public string TradeType
        {
            // The lambda naming this same property is what GetValue and SetValue receive, so the
            // getter and setter must name the same property.
            get { return GetValue(() => TradeType); }
            set { SetValue(() => TradeType, value); }
        }

        /// <summary>
        ///     出价方
        /// </summary>
        public string Buyer
        {
            get { return GetValue(() => Buyer); }
            set { SetValue(() => Buyer, value); }
        }

        /// <summary>
        ///     出价方数量
        /// </summary>
        public string BuyAmount
        {
            // Amounts and prices are plain strings, so any number formatting must happen before
            // assignment; nothing here parses or checks them.
            get { return GetValue(() => BuyAmount); }
            set { SetValue(() => BuyAmount, value); }
        }

        /// <summary>
        /// 买入价格
        /// </summary>
        public string BuyPrice
        {
            get { return GetValue(() => BuyPrice); }
            set { SetValue(() => BuyPrice, value); }
        }

        /// <summary>
        /// 买入价格颜色
        /// </summary>
        public SolidColorBrush BuyPriceBrush
        {
            // The brush is set on its own, and nothing in this class keeps it in step with
            // BuyPrice.
            get { return GetValue(() => BuyPriceBrush); }
            set { SetValue(() => BuyPriceBrush, value); }
        }

        /// <summary>
        ///     卖出价格
        /// </summary>
        public string SellPrice
        {
            get { return GetValue(() => SellPrice); }
            set { SetValue(() => SellPrice, value); }
        }

        /// <summary>
        ///     卖出价格颜色
        /// </summary>
        public SolidColorBrush SellPriceBrush
        {
            get { return GetValue(() => SellPriceBrush); }
            set { SetValue(() => SellPriceBrush, value); }
        }

        /// <summary>
        ///     受价方数量
        /// </summary>
        public string SellAmount
        {
            get { return GetValue(() => SellAmount); }
            set { SetValue(() => SellAmount, value); }
        }

        /// <summary>
        ///     受价方
        /// </summary>
        public string Seller
        {
            get { return GetValue(() => Seller); }
            set { SetValue(() => Seller, value); }
        }

        /// <summary>
        /// 时间
        /// </summary>
        public string DateTime
        {
            // Inside this class the simple name DateTime means this string property, so the System
            // type must be written as System.DateTime here.
            get { return GetValue(() => DateTime); }
            set { SetValue(() => DateTime, value); }
        }
    }
}
