/*
 * Keeps a price ladder for one account and one contract, and shows market depth and the account's
 * working orders beside each price. BuildPriceList makes rows from the snapshot's limit-down price
 * up to its limit-up price, or 100 steps either side of the last price. UpdateDepth copies bid and
 * offer volumes onto matching rows. Subscribe loads existing non-final orders into the rows and
 * attaches OnOrderNotify to the shared ClientService. Each later notify for this contract and user
 * refreshes one row and recomputes both totals. Unsubscribe detaches the handler, so it should
 * follow each Subscribe.
 */
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.Keys;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Prironor.Plugin.Trade.Widgets
{
    class OrderBookViewModel : HSUCF.WPF.Core.ViewModelBase
    {
        UserBase _user;
        RspQryHQSnapshot _hq;
        ObservableCollection<PriceUnit> _priceList;
        /// <summary>
        /// Set by Subscribe and cleared by Unsubscribe; UpdateDepth reads it to decide whether a
        /// rebuilt ladder needs its orders loaded again.
        /// </summary>
        bool _subscribed;

        public OrderBookViewModel(UserBase user, RspQryHQSnapshot hq)
        {
            // Key, BuildPriceList and the order filters all dereference both arguments, so a null
            // for either is rejected before any of them run.
            if (null == user || null == hq)
                throw new Exception("GRN0h220Jhaeqse10SmNJEtDcNAmTVCCLKMsGbPREjd");

            User = user;
            HQ = hq;

            PriceList = new ObservableCollection<PriceUnit>();

            // If BuildPriceList returns early, the empty collection assigned above stays in place.
            BuildPriceList(hq);
        }

        public String Key
        {
            // Joins the account ID and the contract code with no separator between them.
            get { return User.AccountID + HQ.Code; }
        }

        public UserBase User
        {
            get { return _user; }
            set
            {
                if (_user != value)
                {
                    _user = value;
                    OnPropertyChanged("KwOaXQh6ekdFExMoo2VEim");
                }
            }
        }

        public RspQryHQSnapshot HQ
        {
            get { return _hq; }
            set
            {
                if (_hq != value)
                {
                    _hq = value;
                    OnPropertyChanged("dQfYsN8SYhavSA2F2rZ");
                }
            }
        }

        public ObservableCollection<PriceUnit> PriceList
        {
            get { return _priceList; }
            set
            {
                // Unlike the other setters, this one raises a notification even when the same
                // instance is assigned again.
                _priceList = value;
                OnPropertyChanged("PriceList");
            }
        }

        int _totalBuyVolume;
        public int TotalBuyVolume
        {
            get { return _totalBuyVolume; }
            set
            {
                if (_totalBuyVolume != value)
                {
                    _totalBuyVolume = value;
                    OnPropertyChanged("k6OimWhrqeO8MiHatPZ");
                }
                // This second notification is raised on every assignment, even when the value is
                // unchanged.
                OnPropertyChanged("daQtH0qQBgpsWhuJfW");
            }
        }

        public string StrTotalBuyVolume
        {
            get
            {
                string result = "";
                // A total of zero or less gives an empty string; a positive total is placed
                // between two fixed strings.
                if (TotalBuyVolume > 0)
                {
                    result = "mNY8LbM2lqu58FLiqbz" + TotalBuyVolume.ToString() + "MBiXTaXLl6UXm2IO0ux";
                }

                return result;
            }
        }

        int _totalSaleVolume;
        public int TotalSaleVolume
        {
            get { return _totalSaleVolume; }
            set
            {
                if (_totalSaleVolume != value)
                {
                    _totalSaleVolume = value;
                    OnPropertyChanged("TfWXiWecRpQjCD6eUu");
                }
                OnPropertyChanged("tMgh1Fr1ldtPvyhgyZ");
            }
        }

        public string StrTotalSaleVolume
        {
            get
            {
                string result = "";
                if (TotalSaleVolume > 0)
                {
                    result = "mNY8LbM2lqu58FLiqbz" + TotalSaleVolume.ToString() + "MBiXTaXLl6UXm2IO0ux";
                }

                return result;
            }
        }

        /// <summary>
        /// With no limit prices, a last price of 10.0 and a step of 0.5 give rows from 60.0 down to
        /// -40.0, which is 201 rows. A zero step, or no last price and no limit prices, leaves the
        /// list empty. An ObservableCollection is built first and assigned once, so PriceList raises
        /// one change notification.
        /// </summary>
        void BuildPriceList(RspQryHQSnapshot snapshot)       //生成价格列表,从涨停价到跌停价;无停板价时以最新价为基准上下各 100个档位
        {
            // A zero step would leave price stuck at upper, and the while loop below would never
            // end.
            if (IsZero(snapshot.PriceStep))
                return;

            // With no last price and no limit range, there is no base price to build rows from.
            if (IsZero(snapshot.LastPx) && IsZero((snapshot.UpPx - snapshot.DownPx)))
                return;

            var list = new ObservableCollection<PriceUnit>();

            decimal upper, lower;
            // Equal limit prices, including both zero, mean there are no usable limits, so the
            // last price plus or minus 100 steps is used instead.
            if (IsZero((snapshot.UpPx - snapshot.DownPx)))
            {
                upper = (decimal)snapshot.LastPx + 100 * (decimal)snapshot.PriceStep;
                lower = (decimal)snapshot.LastPx - 100 * (decimal)snapshot.PriceStep;
            }
            else
            {
                upper = (decimal)snapshot.UpPx;
                lower = (decimal)snapshot.DownPx;
            }

            decimal step = (decimal)snapshot.PriceStep;
            decimal price = upper; ;
            // The walk runs downward and includes the lower bound, in decimal so that repeated
            // subtraction does not drift. Example: upper 10.5, lower 9.5 and step 0.5 give the
            // rows 10.5, 10.0 and 9.5.
            while (price >= lower)
            {
                PriceUnit item = new PriceUnit
                {
                    Price = price,
                };

                list.Add(item);

                price -= step;
            }

            PriceList = list;
        }

        private void OnOrderNotify(RspQryOrder order)
        {
            // Ignores orders for another contract, or for a user key other than this ladder's
            // user.
            if (order.EntrustCode != HQ.Code
                || Prironor.DataModel.Rsponse.RspQryOrderEx.GetUserKey(order) != Prironor.DataModel.Common.UserBaseEx.GetUserKey(User))
                return;

            try
            {
                // Single throws when no row matches the price or more than one does. The empty
                // catch then drops the notify and leaves the totals unchanged.
                var item = PriceList.Single(p => IsZero((double)p.Price - order.EntrustPrice));
                item.UpdateEntrust(order);
                var totalBuy = 0;
                var totalSale = 0;
                // The totals are summed again over every row rather than adjusted by the change in
                // one row.
                for (var i = 0; i < PriceList.Count; i++)
                {
                    totalBuy += PriceList[i].OrderBuyVolume;
                    totalSale += PriceList[i].OrderSaleVolume;
                }

                TotalBuyVolume = totalBuy;
                TotalSaleVolume = totalSale;
            }
            catch
            {
            }
        }

        public void Subscribe()
        {
            // The handler is attached before the existing orders are read.
            ClientService.GetInstance().OrderNotify += OnOrderNotify;
            _subscribed = true;

            try
            {
                int totalBuy = 0;
                int totalSale = 0;

                // Keeps only this contract's orders that are not in a final state, grouped by
                // their exact double entrust price.
                var groups = ClientService.GetInstance().GetOrderByUserBase(User, User.TraderID).Where(p => p.EntrustCode == HQ.Code && !p.IsFinalState).GroupBy(order => order.EntrustPrice);
                for (var i = 0; i < PriceList.Count; i++)
                {
                    var buyOrders = new Dictionary<BusinessOrderKey, RspQryOrder>();
                    var saleOrders = new Dictionary<BusinessOrderKey, RspQryOrder>();
                    int buyVolume = 0;
                    int saleVolume = 0;
                    if (null != groups && groups.Count() > 0)
                    {
                        // Matches a group whose price is within 0.000001 of the row's price. If
                        // two groups match, SingleOrDefault throws, and the catch leaves that row
                        // and every later row without new counts or totals.
                        var g = groups.SingleOrDefault(p => IsZero(p.Key - (double)PriceList[i].Price));
                        if (null != g)
                        {
                            foreach (var order in g)
                            {
                                // Side '1' counts as a buy; any other side value is counted as a
                                // sale.
                                if (order.EntrustBs == '1')
                                {
                                    // Dictionary.Add throws on a duplicate order key, which ends
                                    // the loop through the catch.
                                    buyOrders.Add(order.Key, order);
                                    buyVolume += order.GuadanAmount;
                                }
                                else
                                {
                                    saleOrders.Add(order.Key, order);
                                    saleVolume += order.GuadanAmount;
                                }
                            }
                        }
                    }
                    // Each row is overwritten even when it has no orders, so counts left from an
                    // earlier load are cleared.
                    PriceList[i].OrderBuyVolume = buyVolume;
                    PriceList[i].OrderSaleVolume = saleVolume;
                    PriceList[i].SetBuyEntrust(buyOrders);
                    PriceList[i].SetSaleEntrust(saleOrders);
                    totalBuy += PriceList[i].OrderBuyVolume;
                    totalSale += PriceList[i].OrderSaleVolume;
                }

                TotalBuyVolume = totalBuy;
                TotalSaleVolume = totalSale;
            }
            catch
            {
            }
        }

        public void Unsubscribe()
        {
            ClientService.GetInstance().OrderNotify -= OnOrderNotify;
            _subscribed = false;
        }

        public int GetPriceIndex(double price)
        {
            int count = PriceList.Count;
            // An empty ladder gives index 0.
            if (count <= 0)
                return 0;

            for (var i = 0; i < count; i++)
            {
                if (Math.Abs(PriceList[i].Price - (decimal)price) < 0.000001M)
                    return i;
            }

            // When no row matches, the middle index is returned. Example: 201 rows give Floor(202
            // / 2.0) = 101, and 4 rows give Floor(5 / 2.0) = 2.
            return (int)Math.Floor((count + 1) / 2.0D);
        }

        /// <summary>
        /// A list with one row or fewer is rebuilt from the snapshot first, so a ladder whose first
        /// snapshot had no step can fill in later; a subscribed ladder then loads its orders again.
        /// </summary>
        internal void UpdateDepth(RspQryHQSnapshot snapshot)
        {
            if (PriceList.Count <= 1)
            {
                BuildPriceList(snapshot);
                if (_subscribed && PriceList.Count > 1)
                {
                    // Unsubscribing first keeps a single handler attached while the orders are
                    // loaded onto the new rows.
                    Unsubscribe();
                    Subscribe();
                }
            }

            for (var i = 0; i < PriceList.Count; i++)
            {
                bool matched = false;
                if (snapshot.OfferGrp.Count >= 1)
                {
                    foreach (FiveRangeHQ d in snapshot.OfferGrp)
                    {
                        if (Math.Abs(PriceList[i].Price - (decimal)d.EntrustPx) < 0.000001M)
                        {
                            // A price on the offer side shows sale volume and clears buy volume.
                            // If the same price is also in BidGrd, the bid match below overwrites
                            // both values.
                            PriceList[i].SaleVolume = d.EntrustCount;
                            PriceList[i].BuyVolume = 0;
                            matched = true;
                            break;
                        }
                    }
                }

                if (snapshot.BidGrd.Count >= 1)
                {
                    foreach (FiveRangeHQ d in snapshot.BidGrd)
                    {
                        if (Math.Abs(PriceList[i].Price - (decimal)d.EntrustPx) < 0.000001M)
                        {
                            PriceList[i].BuyVolume = d.EntrustCount;
                            PriceList[i].SaleVolume = 0;
                            matched = true;
                            break;
                        }
                    }
                }

                // Rows that are in neither group are cleared, so depth from an earlier snapshot
                // does not remain.
                if (!matched)
                {
                    PriceList[i].SaleVolume = 0;
                    PriceList[i].BuyVolume = 0;
                }
            }
        }

        private bool IsZero(double value)
        {
            // Uses the same 0.000001 tolerance as the decimal price comparisons in GetPriceIndex
            // and UpdateDepth.
            return Math.Abs(value) < 0.000001;
        }
    }
}
