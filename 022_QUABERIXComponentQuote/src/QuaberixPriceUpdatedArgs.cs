/*
 * Routed event data for a full quote refresh of one product, taking the product code and both
 * sides' bid/offer view model lists in one constructor.
 */
using QUABERIX.Common.Models;
using System.Collections.ObjectModel;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 全量行情更新事件参数
    /// </summary>
    public class QuaberixPriceUpdatedArgs : RoutedEventArgs
    {
        /// <summary>
        /// 产品
        /// </summary>
        public QuoteCode Product { get; set; }

        /// <summary>
        /// 买方价格信息
        /// </summary>
        public ObservableCollection<QuaberixQuoteBidOfferVM> BuyList { get; private set; }

        /// <summary>
        /// 卖方价格信息
        /// </summary>
        public ObservableCollection<QuaberixQuoteBidOfferVM> SellList { get; private set; }

        /// <summary>
        /// 行情事件更新封装
        /// </summary>
        /// <param name="key"></param>
        /// <param name="buyList"></param>
        /// <param name="sellList"></param>
        public QuaberixPriceUpdatedArgs(QuoteCode key, ObservableCollection<QuaberixQuoteBidOfferVM> buyList, ObservableCollection<QuaberixQuoteBidOfferVM> sellList)
            : base()
        {
            // Product stays publicly settable, while both lists can be assigned only here.
            Product = key;
            // The collection references are stored as given, without copying or null checks, so
            // handlers see any later changes made to these same lists.
            BuyList = buyList;
            SellList = sellList;
        }
    }
}
