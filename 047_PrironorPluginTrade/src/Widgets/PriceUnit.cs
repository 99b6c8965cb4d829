using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using System.Collections.Generic;
using System.Linq;

namespace Prironor.Plugin.Trade.Widgets
{
    /// <summary>
    /// 价格档位: one row of the order book ladder, the market depth quoted at its price and the
    /// account's resting buy and sell orders there.
    /// </summary>
    class PriceUnit : HSUCF.WPF.Core.ViewModelBase
    {
        Dictionary<BusinessOrderKey, RspQryOrder> _buyOrders = new Dictionary<BusinessOrderKey, RspQryOrder>();
        Dictionary<BusinessOrderKey, RspQryOrder> _saleOrders = new Dictionary<BusinessOrderKey, RspQryOrder>();

        /// <summary>
        /// Held while the buy orders are read or replaced.
        /// </summary>
        public object BuysL { get; } = new object();

        /// <summary>
        /// Held while the sell orders are read or replaced.
        /// </summary>
        public object SalesL { get; } = new object();

        public decimal Price
        {
            get { return GetValue(() => Price); }
            set { SetValue(() => Price, value); }
        }

        /// <summary>
        /// 买盘量 quoted at this price.
        /// </summary>
        public uint BuyVolume
        {
            get { return GetValue(() => BuyVolume); }
            set { SetValue(() => BuyVolume, value); }
        }

        /// <summary>
        /// 卖盘量 quoted at this price.
        /// </summary>
        public uint SaleVolume
        {
            get { return GetValue(() => SaleVolume); }
            set { SetValue(() => SaleVolume, value); }
        }

        /// <summary>
        /// Resting (挂单) volume of the account's buy orders at this price.
        /// </summary>
        public int OrderBuyVolume
        {
            get { return GetValue(() => OrderBuyVolume); }
            set { SetValue(() => OrderBuyVolume, value); }
        }

        /// <summary>
        /// Resting (挂单) volume of the account's sell orders at this price.
        /// </summary>
        public int OrderSaleVolume
        {
            get { return GetValue(() => OrderSaleVolume); }
            set { SetValue(() => OrderSaleVolume, value); }
        }

        public List<RspQryOrder> GetBuyEntrust()
        {
            lock (BuysL)
            {
                return _buyOrders.Values.ToList();
            }
        }

        public List<RspQryOrder> GetSaleEntrust()
        {
            lock (SalesL)
            {
                return _saleOrders.Values.ToList();
            }
        }

        public void SetBuyEntrust(Dictionary<BusinessOrderKey, RspQryOrder> orders)
        {
            lock (BuysL)
            {
                _buyOrders = orders;
            }
        }

        public void SetSaleEntrust(Dictionary<BusinessOrderKey, RspQryOrder> orders)
        {
            lock (SalesL)
            {
                _saleOrders = orders;
            }
        }

        /// <summary>
        /// Takes in a pushed order at this price: a live order is kept (replacing its older
        /// state), an order in a final state is dropped, and the side's volume is recounted.
        /// </summary>
        public void UpdateEntrust(RspQryOrder order)
        {
            if (order.EntrustBs == '1')
            {
                lock (BuysL)
                {
                    OrderBuyVolume = Update(_buyOrders, order);
                }
            }
            else
            {
                lock (SalesL)
                {
                    OrderSaleVolume = Update(_saleOrders, order);
                }
            }
        }

        static int Update(Dictionary<BusinessOrderKey, RspQryOrder> orders, RspQryOrder order)
        {
            if (order.IsFinalState)
            {
                orders.Remove(order.Key);
            }
            else
            {
                orders[order.Key] = order;
            }
            return orders.Values.Sum(o => o.GuadanAmount);
        }
    }
}
