/*
 * Tracks one price row of a contract's order ladder: market buy and sell volume at that price,
 * plus the session's own resting buy and sell orders. SetQryOrder keeps two dictionaries keyed by
 * order key up to date from order query responses. It then recomputes that side's resting total
 * from scratch and pushes it into OrderBuyVolume or OrderSaleVolume, whose setters also refresh
 * the string forms. Each dictionary is locked on its own instance during updates and snapshots, so
 * GetBuyOrders and GetSaleOrders return a copy taken while no update on that side is running.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using HSUCF.WPF.Core;
using Prironor.DataModel.Rsponse;
using System.Linq.Expressions;

namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 表述某个合约上的挂单情况
    /// </summary>
    class OrderVolume : ViewModelBase
    {
        /// <summary>
        /// 价格
        /// </summary>
        private decimal _price;

        /// <summary>
        /// 卖出量。
        /// </summary>
        private uint _saleVolume;

        /// <summary>
        /// 买入量
        /// </summary>
        private uint _buyVolume;

        /// <summary>
        /// 当前会话此价位的买单(用于涨跌停判断)
        /// </summary>
        private int _orderBuyVolume;

        /// <summary>
        /// 当前会话此价位的卖单(用于涨跌停判断)
        /// </summary>
        private int _orderSaleVolume;

        /// <summary>
        /// 买盘当前挂单
        /// </summary>
        private Dictionary<BusinessOrderKey, RspQryOrder> _buyGuadan;

        /// <summary>
        /// 卖盘当前挂单
        /// </summary>
        private Dictionary<BusinessOrderKey, RspQryOrder> _saleGuadan;

        /// <summary>
        /// 构造函数
        /// </summary>
        public OrderVolume()
        {
            // Both dictionaries start empty, so SetQryOrder and the Get methods can lock and
            // enumerate them without null checks.
            _buyGuadan = new Dictionary<BusinessOrderKey, RspQryOrder>();
            _saleGuadan = new Dictionary<BusinessOrderKey, RspQryOrder>();
        }

        /// <summary>
        /// 买盘当前挂单
        /// </summary>
        public Dictionary<BusinessOrderKey, RspQryOrder> BuyGuadan
        {
            get { return _buyGuadan; }
            set { _buyGuadan = value; }
        }

        /// <summary>
        /// 卖盘当前挂单
        /// </summary>
        public Dictionary<BusinessOrderKey, RspQryOrder> SaleGuadan
        {
            get { return _saleGuadan; }
            set { _saleGuadan = value; }
        }

        /// <summary>
        /// 价格。
        /// </summary>
        public decimal Price
        {
            get { return _price; }
            set
            {
                // The decimal equality check avoids raising a Price notification when the same
                // level is assigned again.
                if (_price != value)
                {
                    _price = value;
                    OnPropertyChanged("Price");
                }
            }
        }

        /// <summary>
        /// 卖出量。
        /// </summary>
        public uint SaleVolume
        {
            get { return _saleVolume; }
            set
            {
                if (value != _saleVolume)
                {
                    _saleVolume = value;
                    OnPropertyChanged("SaleVolume");
                    // StrSaleVolume is computed from SaleVolume, so its change must be announced
                    // with it for bound text to update.
                    OnPropertyChanged("StrSaleVolume");
                }
            }
        }

        /// <summary>
        /// 字符卖出量。
        /// </summary>
        public string StrSaleVolume
        {
            get
            {
                // For the unsigned volume this holds only at zero, which shows as an empty cell
                // rather than "0".
                if (SaleVolume <= 0)
                {
                    return "";
                }

                return SaleVolume.ToString();
            }
        }

        /// <summary>
        /// 买入量
        /// </summary>
        public uint BuyVolume
        {
            get { return _buyVolume; }
            set
            {
                if (_buyVolume != value)
                {
                    _buyVolume = value;
                    OnPropertyChanged("BuyVolume");
                    OnPropertyChanged("StrBuyVolume");
                }
            }
        }

        /// <summary>
        /// 字符买入量
        /// </summary>
        public string StrBuyVolume
        {
            get
            {
                if (BuyVolume <= 0)
                {
                    return "";
                }

                return BuyVolume.ToString();
            }
        }

        /// <summary>
        /// 当前会话此价位的买单(用于涨跌停判断)
        /// </summary>
        public int OrderBuyVolume
        {
            get { return _orderBuyVolume; }
            set
            {
                if (_orderBuyVolume != value)
                {
                    _orderBuyVolume = value;
                    OnPropertyChanged("OrderBuyVolume");
                }

                // This is raised outside the equality check, so the string form is re-announced on
                // every assignment, including when SetQryOrder recomputes an unchanged total.
                OnPropertyChanged("StrOrderBuyVolume");
            }
        }

        /// <summary>
        /// 字符查询买单总量
        /// </summary>
        public string StrOrderBuyVolume
        {
            get
            {
                // A zero or negative total shows as empty text.
                if (OrderBuyVolume <= 0)
                {
                    return "";
                }

                return OrderBuyVolume.ToString();
            }
        }

        /// <summary>
        /// 当前会话此价位的卖单(用于涨跌停判断)
        /// </summary>
        public int OrderSaleVolume
        {
            get { return _orderSaleVolume; }
            set
            {
                if (_orderSaleVolume != value)
                {
                    _orderSaleVolume = value;
                    OnPropertyChanged("OrderSaleVolume");
                }

                OnPropertyChanged("StrOrderSaleVolume");
            }
        }

        /// <summary>
        /// 字符查询卖单总量
        /// </summary>
        public string StrOrderSaleVolume
        {
            get
            {
                if (OrderSaleVolume <= 0)
                {
                    return "";
                }

                return OrderSaleVolume.ToString();
            }
        }

        /// <summary>
        /// 设置订单列表
        /// </summary>
        /// <param name="order">订单信息.</param>
        public void SetQryOrder(RspQryOrder order)
        {
            // Only EntrustBs '1' goes to the buy side; every other value is filed under the sale
            // side.
            if (order.EntrustBs == '1')
            {
                lock (BuyGuadan)
                {
                    // A known order is dropped once it reaches a final state, or else replaced
                    // with the newer response. An unknown order is added only while it is still
                    // live, so a final-state report for an order never seen is ignored.
                    if (BuyGuadan.ContainsKey(order.Key))
                    {
                        if (order.IsFinalState)
                        {
                            //移除报单
                            BuyGuadan.Remove(order.Key);
                        }
                        else
                        {
                            //替换旧的
                            BuyGuadan[order.Key] = order;
                        }
                    }
                    else
                    {
                        if (!order.IsFinalState)
                        {
                            //新报单
                            BuyGuadan.Add(order.Key, order);
                        }
                    }

                    //统计当前买单数量
                    int total = 0;
                    // The total is rebuilt by summing GuadanAmount over all live buy orders rather
                    // than adjusted step by step, so replacements and removals cannot make it
                    // drift. For example, live orders of 3 and 5 give 8; a final-state update for
                    // the 3-lot order removes it, and the total becomes 5.
                    foreach (var item in BuyGuadan.Values)
                    {
                        total += item.GuadanAmount;
                    }

                    //更新当前买单总量
                    OrderBuyVolume = total;
                }
            }
            else
            {
                // The sale side follows the same add, replace and remove rules under its own lock,
                // so buy and sale updates do not block each other.
                lock (SaleGuadan)
                {
                    if (SaleGuadan.ContainsKey(order.Key))
                    {
                        if (order.IsFinalState)
                        {
                            //移除报单
                            SaleGuadan.Remove(order.Key);
                        }
                        else
                        {
                            //替换旧的
                            SaleGuadan[order.Key] = order;
                        }
                    }
                    else
                    {
                        if (!order.IsFinalState)
                        {
                            //新报单
                            SaleGuadan.Add(order.Key, order);
                        }
                    }

                    //统计当前卖单数量
                    int total = 0;
                    foreach (var item in SaleGuadan.Values)
                    {
                        total += item.GuadanAmount;
                    }

                    //更新当前卖单总量
                    OrderSaleVolume = total;
                }
            }
        }

        /// <summary>
        /// 获得买单列表
        /// </summary>
        /// <returns>买单列表</returns>
        public List<RspQryOrder> GetBuyOrders()
        {
            lock (BuyGuadan)
            {
                // Copying into a new list inside the lock gives the caller a snapshot it can
                // enumerate while later SetQryOrder calls change the dictionary.
                List<RspQryOrder> lstOrders = new List<RspQryOrder>(BuyGuadan.Values);
                return lstOrders;
            }
        }

        /// <summary>
        /// 获得卖单列表
        /// </summary>
        /// <returns>卖单列表</returns>
        public List<RspQryOrder> GetSaleOrders()
        {
            lock (SaleGuadan)
            {
                // Sale orders use the same snapshot approach; an empty side yields an empty list,
                // not null.
                List<RspQryOrder> lstOrders = new List<RspQryOrder>(SaleGuadan.Values);
                return lstOrders;
            }
        }
    }
}
