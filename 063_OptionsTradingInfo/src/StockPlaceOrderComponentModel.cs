/*
 * Holds the inputs of a stock order form as bindable properties: shareholder, stock code, price
 * type, price and quantities. Each value is stored and read through ViewModelBase's GetValue and
 * SetValue. The price stays a string while both quantities are integers, so they need different
 * handling.
 */
using HSUCF.WPF.Core;
using System.Windows;

namespace OptionsTradingInfo
{
    /// <summary>
    /// 下单
    /// </summary>
    public class StockPlaceOrderComponentModel : ViewModelBase
    {
        /// <summary>
        /// 股东编号
        /// </summary>
        public string ShareholderCode
        {
            get { return GetValue(() => ShareholderCode); }
            set { SetValue(() => ShareholderCode, value); }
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
        /// 委托类型
        /// </summary>
        public string EntrustPriceType
        {
            get { return GetValue(() => EntrustPriceType); }
            set { SetValue(() => EntrustPriceType, value); }
        }

        /// <summary>
        /// 委托价格
        /// </summary>
        public string PurchasePrice
        {
            get { return GetValue(() => PurchasePrice); }
            set { SetValue(() => PurchasePrice, value); }
        }
        
        /// <summary>
        /// 最大可用数量
        /// </summary>
        public int MaxAvailableQuantity
        {
            // The maximum is stored as given and is not calculated from price or funds here.
            get { return GetValue(() => MaxAvailableQuantity); }
            set { SetValue(() => MaxAvailableQuantity, value); }
        }

        /// <summary>
        /// 购买数量
        /// </summary>
        public int PurchaseQuantity
        {
            // Nothing in this class keeps PurchaseQuantity at or below MaxAvailableQuantity or
            // above zero. Any such limit has to be applied by the code that reads or sets these
            // values.
            get { return GetValue(() => PurchaseQuantity); }
            set { SetValue(() => PurchaseQuantity, value); }
        }

    }
}
