/*
 * Keeps a live record of trade fills for the current user or trader. It holds them both as
 * individual fills and as aggregates per entrust, per contract, and per contract at one price,
 * plus running counts and amounts by ExchangeType code. SetUserBase sets the user and trader
 * filter and queues CacheUpdataNotify on the UI thread, which reloads the fills from ClientService
 * and rebuilds every list and counter in one batch. After that, each fill raised by TradeNotify
 * goes through PushBusiness. PushBusiness filters and de-duplicates the fill in
 * InsertBusinessDetail, then updates the counters, the ContractInfo text and the aggregates one
 * fill at a time. Each aggregate kind has a cache list that is searched and merged in place and a
 * display list for binding, both holding the same entry objects; PushBusiness, the reload and the
 * clear done for a null user run under the lock that GetDataLock exposes.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class OptionQryTradeVM : ValidationData
    {
        /// <summary>
        /// Backing field for ContractSummaryVisibility. Its default is Visibility.Visible (enum
        /// value 0), so the summary shows unless the constructor or Change collapses it.
        /// </summary>
        public Visibility _ContractSummaryVisibility;

        /// <summary>
        /// Summary text rebuilt by TotalBusinessNotifyExe from the counters below.
        /// </summary>
        private string contractInfo;
        
        /// <summary>
        /// Sum of BusinessAmount over BusinessDetailsList, recomputed by TotalBusinessNotifyAmount;
        /// ResetTotals leaves it alone.
        /// </summary>
        private int totalBusinessAmount;

        /// <summary>
        /// Grand totals derived in StatisticsBusiness: totalBusinessMoney sums BusinessAmount and
        /// totalBusinessNum counts fills across the five categories.
        /// </summary>
        private int totalBusinessMoney;
        private int totalBusinessNum;

        /// <summary>
        /// In each category pair, the Money field adds up BusinessAmount and the BusinessAmount
        /// field counts fills. For example, one "W" fill of 3 gives totalBuyMoneyOpen 3 and
        /// totalBusinessAmountBuyOpen 1.
        /// </summary>
        private int totalBuyMoneyOpen;
        private int totalBusinessAmountBuyOpen;
        private int totalSellMoneyOpen;
        private int totalBusinessAmountSellOpen;
        private int totalBuyMoneyClose;
        private int totalBusinessAmountBuyClose;
        private int totalSellMoneyClose;
        private int totalBusinessAmountSellClose;
        private int totalNoneMoney;
        private int totalBusinessAmountNone;

        /// <summary>
        /// Trader filter for incoming fills; null or blank means fills are filtered by user only.
        /// </summary>
        private string traderId;

        /// <summary>
        /// Current user; while null, InsertBusinessDetail rejects every pushed fill.
        /// </summary>
        private UserBase userBase;

        /// <summary>
        /// Guards the lists and counters between PushBusiness, SetUserBase and CacheUpdataNotify.
        /// </summary>
        private object lockData;

        /// <summary>
        /// Individual fills, kept in descending Key order by InsertBusinessDetail.
        /// </summary>
        private ObservableCollection<RspQryBusiness> businessDetailsList;

        /// <summary>
        /// Per-entrust aggregates searched and merged by UpdataBussinessSummary; reachable only
        /// through the private EntrustDetailsList property.
        /// </summary>
        private ObservableCollection<RspQryBusiness> entrustDetailsList;

        /// <summary>
        /// Bound per-entrust list; it holds the same entry objects as entrustDetailsList.
        /// </summary>
        private ObservableCollection<RspQryBusiness> bussinessEntrustList;

        /// <summary>
        /// Per-contract-and-price cache, exposed as bussinessPriceList; its display twin is
        /// priceDisplayList.
        /// </summary>
        private ObservableCollection<RspQryBusiness> priceCacheList;

        private ObservableCollection<RspQryBusiness> priceDisplayList;

        /// <summary>
        /// Per-contract cache, exposed as bussinessContractList; its display twin is
        /// contractDisplayList.
        /// </summary>
        private ObservableCollection<RspQryBusiness> contractCacheList;

        private ObservableCollection<RspQryBusiness> contractDisplayList;

        /// <summary>
        /// Subscribes Change to config notifications and PushBusiness to trade notifications, and
        /// collapses the summary when the business config turns it off.
        /// </summary>
        public OptionQryTradeVM()
        {
            businessDetailsList = new ObservableCollection<RspQryBusiness>();
            entrustDetailsList = new ObservableCollection<RspQryBusiness>();
            bussinessEntrustList = new ObservableCollection<RspQryBusiness>();
            priceCacheList = new ObservableCollection<RspQryBusiness>();
            priceDisplayList = new ObservableCollection<RspQryBusiness>();
            contractCacheList = new ObservableCollection<RspQryBusiness>();
            contractDisplayList = new ObservableCollection<RspQryBusiness>();
            lockData = new object();
            ConfigManager.GetInstance().ConfigChangeNofity -= new Action<object>(Change);
            ConfigManager.GetInstance().ConfigChangeNofity += new Action<object>(Change);
            ClientService.GetInstance().TradeNotify -= new Action<RspQryBusiness>(PushBusiness);
            ClientService.GetInstance().TradeNotify += new Action<RspQryBusiness>(PushBusiness);
            if (!ConfigManager.GetInstance().BizConfig.ContractSummaryDisplay)
            {
                ContractSummaryVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Notifications that are not a BizConfig are ignored, so the visibility only follows the
        /// ContractSummaryDisplay flag.
        /// </summary>
        private void Change(object c)
        {
            BizConfig bizConfig = c as BizConfig;
            if (bizConfig != null)
            {
                ContractSummaryVisibility = bizConfig.ContractSummaryDisplay ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Does nothing when run; each read of the property builds a new command.
        /// </summary>
        public ICommand LoadCommand
        {
            get { return new RelayCommand(delegate { }); }
        }

        public ICommand UnLoadCommand
        {
            get { return new RelayCommand(new Action(UnloadExe)); }
        }

        public Visibility ContractSummaryVisibility
        {
            get
            {
                return _ContractSummaryVisibility;
            }
            set
            {
                _ContractSummaryVisibility = value; NotifyPropertyChange("ContractSummaryVisibility");
            }
        }

        public String ContractInfo
        {
            get { return contractInfo; }
            set { contractInfo = value; NotifyPropertyChange("ContractInfo"); }
        }

        /// <summary>
        /// Raises the change notification only when the value actually changes.
        /// </summary>
        public Int32 TotalBusinessAmount
        {
            get { return totalBusinessAmount; }
            set { if (totalBusinessAmount != value) { totalBusinessAmount = value; NotifyPropertyChange("TotalBusinessAmount"); } }
        }

        /// <summary>
        /// Code outside this class that reads or changes the lists can lock on this object to stay
        /// in step with the push and reload paths.
        /// </summary>
        public object GetDataLock()
        {
            return lockData;
        }

        public ObservableCollection<RspQryBusiness> BusinessDetailsList
        {
            get { return businessDetailsList; }
            set { businessDetailsList = value; }
        }

        private ObservableCollection<RspQryBusiness> EntrustDetailsList
        {
            get { return entrustDetailsList; }
            set { entrustDetailsList = value; }
        }

        public ObservableCollection<RspQryBusiness> BussinessEntrustList
        {
            get { return bussinessEntrustList; }
            set { bussinessEntrustList = value; }
        }

        /// <summary>
        /// The lowercase property exposes the cache list and the capitalised one the display list;
        /// the names differ only by case.
        /// </summary>
        public ObservableCollection<RspQryBusiness> bussinessPriceList
        {
            get { return priceCacheList; }
            set { priceCacheList = value; }
        }

        public ObservableCollection<RspQryBusiness> BussinessPriceList
        {
            get { return priceDisplayList; }
            set { priceDisplayList = value; }
        }

        public ObservableCollection<RspQryBusiness> bussinessContractList
        {
            get { return contractCacheList; }
            set { contractCacheList = value; }
        }

        public ObservableCollection<RspQryBusiness> BussinessContractList
        {
            get { return contractDisplayList; }
            set { contractDisplayList = value; }
        }

        /// <summary>
        /// Runs for every fill raised by ClientService.TradeNotify. Counters must be updated before
        /// TotalBusinessNotifyExe formats them, and rejected or duplicate fills skip all three
        /// updates.
        /// </summary>
        private void PushBusiness(RspQryBusiness trade)
        {
            lock (lockData)
            {
                if (InsertBusinessDetail(trade))
                {
                    StatisticsBusiness(trade);
                    TotalBusinessNotifyExe();
                    UpdataBussinessSummary(trade);
                }
            }
        }

        /// <summary>
        /// Returns true only when the fill passes the user/trader filter and its Key is not already
        /// listed. Without a trader ID, account "100" accepts any fill and other accounts need a
        /// matching user key. With a trader ID, TraderId must match too.
        /// </summary>
        private bool InsertBusinessDetail(RspQryBusiness trade)
        {
            if (userBase == null)
            {
                return false;
            }
            if (string.IsNullOrWhiteSpace(traderId) && userBase.AccountID != "100" && userBase.GetUserKey() != trade.GetUserKey())
            {
                return false;
            }
            if (!string.IsNullOrWhiteSpace(traderId))
            {
                if (trade.TraderId != traderId)
                {
                    return false;
                }
                if (userBase.AccountID != "100" && userBase.GetUserKey() != trade.GetUserKey())
                {
                    return false;
                }
            }
            // Walks the descending list to find the first smaller Key. For example, with keys 9,
            // 5, 2 a fill with Key 6 goes in at index 1.
            for (int i = 0; i < businessDetailsList.Count; i++)
            {
                if (trade.Key > businessDetailsList[i].Key)
                {
                    // The insert is queued to the UI thread, and the index is chosen at queue
                    // time. Returning right away keeps the captured i at the found position.
                    Application.Current.Dispatcher.BeginInvoke(new Action(delegate
                    {
                        businessDetailsList.Insert(i, trade);
                        TotalBusinessNotifyAmount();
                    }), new object[0]);
                    return true;
                }
                // A duplicate Key returns false, so PushBusiness does not count it into the
                // statistics and summaries again.
                if (trade.Key == businessDetailsList[i].Key)
                {
                    return false;
                }
            }
            // Reached for an empty list or a Key smaller than all listed, so the fill goes at the
            // end.
            Application.Current.Dispatcher.BeginInvoke(new Action(delegate
            {
                businessDetailsList.Add(trade);
                TotalBusinessNotifyAmount();
            }), new object[0]);
            return true;
        }

        /// <summary>
        /// A real change of user or trader reloads everything asynchronously through
        /// CacheUpdataNotify.
        /// </summary>
        internal void SetUserBase(UserBase user)
        {
            // A null user clears every list and counter and drops the previous user and trader ID.
            if (user == null)
            {
                lock (lockData)
                {
                    traderId = null;
                    userBase = null;
                    StandardBusiness();
                    ResetTotals();
                    TotalBusinessNotifyExe();
                    TotalBusinessNotifyAmount();
                }
                return;
            }
            // Passing the same user again (compared with ==) is a no-op when it has no trader ID
            // or its trader ID equals the stored one.
            if (string.IsNullOrWhiteSpace(user.TraderID) && user == userBase)
            {
                return;
            }
            if (!string.IsNullOrWhiteSpace(user.TraderID) && user == userBase && user.TraderID == traderId)
            {
                return;
            }
            // Filter fields are set here, outside the lock, before the reload is queued so
            // CacheUpdataNotify reads the new values.
            traderId = user.TraderID;
            userBase = user;
            Application.Current.Dispatcher.BeginInvoke(new Action(CacheUpdataNotify), new object[0]);
        }

        /// <summary>
        /// Zeroes every category and grand-total counter; TotalBusinessAmount is recomputed
        /// separately from the detail list.
        /// </summary>
        private void ResetTotals()
        {
            totalBusinessMoney = 0;
            totalBusinessNum = 0;
            totalBuyMoneyOpen = 0;
            totalBusinessAmountBuyOpen = 0;
            totalSellMoneyOpen = 0;
            totalBusinessAmountSellOpen = 0;
            totalBuyMoneyClose = 0;
            totalBusinessAmountBuyClose = 0;
            totalSellMoneyClose = 0;
            totalBusinessAmountSellClose = 0;
            totalNoneMoney = 0;
            totalBusinessAmountNone = 0;
        }

        /// <summary>
        /// Clears all seven collections, cache and display alike, before a rebuild or when the user
        /// is cleared.
        /// </summary>
        private void StandardBusiness()
        {
            businessDetailsList.Clear();
            EntrustDetailsList.Clear();
            bussinessEntrustList.Clear();
            bussinessContractList.Clear();
            BussinessContractList.Clear();
            bussinessPriceList.Clear();
            BussinessPriceList.Clear();
        }

        /// <summary>
        /// Ignores its parameter and only sends a business query with QueryMode '1' and RequestNum
        /// 500; nothing here handles a reply.
        /// </summary>
        public ICommand RefreshBusinessCommand
        {
            get { return new RelayCommand<object>(delegate(object object_0)
			{
				ReqQryField req = new ReqQryField
				{
					QueryMode = '1',
					RequestNum = 500
				};
				ClientService.GetInstance().QryBusiness(req);
			}); }
        }

        /// <summary>
        /// Adds the fill to one category by ExchangeType code: "W", "C", "J", "P" or "OTHER". Any
        /// other code changes no category, so the grand totals stay the same. For example, a "W"
        /// fill of 3 and a "C" fill of 2 give totalBusinessNum 2 and totalBusinessMoney 5.
        /// </summary>
        private void StatisticsBusiness(RspQryBusiness trade)
        {

            switch (trade.ExchangeType)
            {
                case "W":
                    totalBusinessAmountBuyOpen++;
                    totalBuyMoneyOpen += trade.BusinessAmount;
                    break;
                case "C":
                    totalBusinessAmountSellOpen++;
                    totalSellMoneyOpen += trade.BusinessAmount;
                    break;
                case "J":
                    totalBusinessAmountBuyClose++;
                    totalBuyMoneyClose += trade.BusinessAmount;
                    break;
                case "P":
                    totalBusinessAmountSellClose++;
                    totalSellMoneyClose += trade.BusinessAmount;
                    break;
                case "OTHER":
                    totalBusinessAmountNone++;
                    totalNoneMoney += trade.BusinessAmount;
                    break;
            }
            // Grand totals are recomputed from the categories each time rather than incremented.
            totalBusinessNum = totalBusinessAmountBuyOpen + totalBusinessAmountSellOpen + totalBusinessAmountBuyClose + totalBusinessAmountSellClose + totalBusinessAmountNone;
            totalBusinessMoney = totalBuyMoneyOpen + totalSellMoneyOpen + totalBuyMoneyClose + totalSellMoneyClose + totalNoneMoney;
        }

        /// <summary>
        /// Each figure is the summed BusinessAmount followed in brackets by the fill count: first
        /// the grand totals, then the four categories, then other.
        /// </summary>
        private void TotalBusinessNotifyExe()
        {
            ContractInfo = string.Concat(new object[]
			{
				"合约汇总[成交量]:",
				totalBusinessMoney,
				"  [",
				totalBusinessNum,
				"]  开仓-买:",
				totalBuyMoneyOpen,
				"  [",
				totalBusinessAmountBuyOpen,
				"]  开仓-卖:",
				totalSellMoneyOpen,
				"  [",
				totalBusinessAmountSellOpen,
				"]  平仓-买:",
				totalBuyMoneyClose,
				"  [",
				totalBusinessAmountBuyClose,
				"]  平仓-卖:",
				totalSellMoneyClose,
				"  [",
				totalBusinessAmountSellClose,
				"]  其他-",
				totalNoneMoney,
				"  [",
				totalBusinessAmountNone,
				"]"
			});
        }

        /// <summary>
        /// An empty detail list leaves the aggregate lists untouched; the reload path has already
        /// cleared them by then.
        /// </summary>
        private void ResultVisual()
        {
            if (businessDetailsList != null && businessDetailsList.Count > 0)
            {
                // Sorting by EntrustCode also orders the groups, since GroupBy keeps the order in
                // which each key first appears.
                List<RspQryBusiness> list = (from x in businessDetailsList
                                             orderby x.EntrustCode
                                             select x).ToList<RspQryBusiness>();
                UpdataBussinessEntrustList(list);
                UpdataBussinessContractList(list);
                UpdataBussinessPriceList(list);
            }
        }

        /// <summary>
        /// Incremental counterpart of the three batch rebuilds, for one new fill. A new key gets a
        /// fresh entry added to the cache list now and to the display list through the dispatcher;
        /// an existing entry is merged in place.
        /// </summary>
        private void UpdataBussinessSummary(RspQryBusiness trade)
        {
            // Contract key: ExchangeType, EntrustCode, EntrustBs, EntrustKp and HedgeType.
            RspQryBusiness rspQryBusiness = bussinessContractList.FirstOrDefault((RspQryBusiness x) => x.ExchangeType == trade.ExchangeType && x.EntrustCode == trade.EntrustCode && x.EntrustBs == trade.EntrustBs && x.EntrustKp == trade.EntrustKp && x.HedgeType == trade.HedgeType);
            if (rspQryBusiness == null)
            {
                RspQryBusiness collBusiness = new RspQryBusiness
                {
                    CodeName = trade.CodeName,
                    BusinessAmount = trade.BusinessAmount,
                    BusinessPrice = trade.BusinessPrice,
                    BusinessFare = trade.BusinessFare,
                    EntrustBs = trade.EntrustBs,
                    ExchangeType = trade.ExchangeType,
                    EntrustCode = trade.EntrustCode,
                    EntrustKp = trade.EntrustKp,
                    HedgeType = trade.HedgeType
                };
                this.bussinessContractList.Add(collBusiness);
                // The display list gets the same object, so later merges into the cache entry also
                // change the displayed item.
                Application.Current.Dispatcher.BeginInvoke(new Action(() => this.BussinessContractList.Add(collBusiness)), new object[0]);
            }
            else
            {
                MergeBusiness(rspQryBusiness, trade);
            }
            // Entrust key here: EntrustNo, ExchangeType, EntrustCode and FundAccount.
            rspQryBusiness = EntrustDetailsList.FirstOrDefault((RspQryBusiness x) => x.EntrustNo == trade.EntrustNo && x.ExchangeType == trade.ExchangeType && x.EntrustCode == trade.EntrustCode && x.FundAccount == trade.FundAccount);
            if (rspQryBusiness == null)
            {
                RspQryBusiness collBusiness = new RspQryBusiness
                {
                    FundAccount = trade.FundAccount,
                    EntrustNo = trade.EntrustNo,
                    CodeName = trade.CodeName,
                    BusinessAmount = trade.BusinessAmount,
                    BusinessPrice = trade.BusinessPrice,
                    BusinessFare = trade.BusinessFare,
                    EntrustBs = trade.EntrustBs,
                    ExchangeType = trade.ExchangeType,
                    EntrustCode = trade.EntrustCode,
                    EntrustKp = trade.EntrustKp,
                    HedgeType = trade.HedgeType
                };
                this.EntrustDetailsList.Add(collBusiness);
                Application.Current.Dispatcher.BeginInvoke(new Action(() => this.BussinessEntrustList.Add(collBusiness)), new object[0]);
            }
            else
            {
                MergeBusiness(rspQryBusiness, trade);
            }
            // Price key: the contract key plus BusinessPrice, compared exactly with no rounding.
            rspQryBusiness = bussinessPriceList.FirstOrDefault((RspQryBusiness x) => x.ExchangeType == trade.ExchangeType && x.EntrustCode == trade.EntrustCode && x.EntrustKp == trade.EntrustKp && x.EntrustBs == trade.EntrustBs && x.HedgeType == trade.HedgeType && x.BusinessPrice == trade.BusinessPrice);
            if (rspQryBusiness == null)
            {
                RspQryBusiness collBusiness = new RspQryBusiness
                {
                    CodeName = trade.CodeName,
                    BusinessAmount = trade.BusinessAmount,
                    BusinessPrice = trade.BusinessPrice,
                    BusinessFare = trade.BusinessFare,
                    EntrustBs = trade.EntrustBs,
                    ExchangeType = trade.ExchangeType,
                    EntrustCode = trade.EntrustCode,
                    EntrustKp = trade.EntrustKp,
                    HedgeType = trade.HedgeType
                };
                bussinessPriceList.Add(collBusiness);
                Application.Current.Dispatcher.BeginInvoke(new Action(() => this.BussinessPriceList.Add(collBusiness)), new object[0]);
                return;
            }
            // BusinessPrice is part of the match, so only fare and amount accumulate and no
            // averaging is needed.
            rspQryBusiness.BusinessFare += trade.BusinessFare;
            rspQryBusiness.BusinessAmount += trade.BusinessAmount;
        }

        /// <summary>
        /// Folds a fill into an aggregate with an amount-weighted price. For example, price 10 for
        /// 2 plus price 13 for 1 gives (20 + 13) / 3 = 11 for 3.
        /// </summary>
        private void MergeBusiness(RspQryBusiness aggregate, RspQryBusiness fill)
        {
            // The price must be computed before BusinessAmount is increased, or the old amount
            // would be counted twice. A combined amount of zero makes this a double division by
            // zero.
            aggregate.BusinessPrice = (aggregate.BusinessPrice * aggregate.BusinessAmount + fill.BusinessPrice * fill.BusinessAmount) / (aggregate.BusinessAmount + fill.BusinessAmount);
            aggregate.BusinessFare += fill.BusinessFare;
            aggregate.BusinessAmount += fill.BusinessAmount;
        }

        private void UpdataBussinessEntrustList(List<RspQryBusiness> trades)
        {
            // Batch rebuild of the per-entrust aggregates, grouped by account, entrust number,
            // contract, direction fields and hedge type.
            var enumerable =
                from x in trades
                group x by new
                {
                    FundAccount = x.FundAccount,
                    EntrustNo = x.EntrustNo,
                    ExchangeType = x.ExchangeType,
                    EntrustCode = x.EntrustCode,
                    EntrustKp = x.EntrustKp,
                    EntrustBs = x.EntrustBs,
                    HedgeType = x.HedgeType
                }
                into x
                select new
                {
                    // BusinessPrice is the amount-weighted average, sum of price times amount over
                    // total amount. CodeName comes from the group's first fill.
                    FundAccount = x.Key.FundAccount,
                    EntrustNo = x.Key.EntrustNo,
                    EntrustCode = x.Key.EntrustCode,
                    EntrustKp = x.Key.EntrustKp,
                    EntrustBs = x.Key.EntrustBs,
                    HedgeType = x.Key.HedgeType,
                    ExchangeType = x.Key.ExchangeType,
                    CodeName = x.FirstOrDefault<RspQryBusiness>().CodeName,
                    BusinessPrice = x.Sum((RspQryBusiness y) => y.BusinessPrice * y.BusinessAmount) / (double)x.Sum((RspQryBusiness y) => y.BusinessAmount),
                    BusinessFare = x.Sum((RspQryBusiness y) => y.BusinessFare),
                    BusinessAmount = x.Sum((RspQryBusiness y) => y.BusinessAmount)
                };
            // Both entrust collections are cleared so the rebuild replaces rather than appends;
            // each new entry is then added to both.
            EntrustDetailsList.Clear();
            bussinessEntrustList.Clear();
            foreach (var type_ in enumerable)
            {
                // The last quote snapshot is used only to fill a blank CodeName, and only when the
                // snapshot has one.
                RspQryHQSnapshot lastHq = PublicDataService.GetInstance().GetLastHQ(type_.EntrustCode, type_.ExchangeType);
                RspQryBusiness rspQryBusiness = new RspQryBusiness
                {
                    FundAccount = type_.FundAccount,
                    CodeName = type_.CodeName,
                    BusinessAmount = type_.BusinessAmount,
                    BusinessPrice = type_.BusinessPrice,
                    BusinessFare = type_.BusinessFare,
                    EntrustBs = type_.EntrustBs,
                    ExchangeType = type_.ExchangeType,
                    EntrustCode = type_.EntrustCode,
                    EntrustKp = type_.EntrustKp,
                    EntrustNo = type_.EntrustNo,
                    HedgeType = type_.HedgeType
                };
                if (lastHq != null && !string.IsNullOrWhiteSpace(lastHq.CodeName) && string.IsNullOrWhiteSpace(rspQryBusiness.CodeName))
                {
                    rspQryBusiness.CodeName = lastHq.CodeName;
                }
                this.EntrustDetailsList.Add(rspQryBusiness);
                this.BussinessEntrustList.Add(rspQryBusiness);
            }
        }

        private void UpdataBussinessPriceList(List<RspQryBusiness> trades)
        {
            // Prices are scaled by 1e6 and rounded before grouping, so values that differ only
            // beyond six decimals fall into one group.
            double mul = 1000000.0;
            var enumerable =
                from x in trades
                group x by new
                {
                    // For example, 0.1234567 becomes key 123457 and is shown as 0.123457.
                    // Math.Round defaults to rounding half to even.
                    ExchangeType = x.ExchangeType,
                    EntrustCode = x.EntrustCode,
                    EntrustKp = x.EntrustKp,
                    EntrustBs = x.EntrustBs,
                    HedgeType = x.HedgeType,
                    BusinessPrice = Math.Round(x.BusinessPrice * mul)
                }
                into x
                select new
                {
                    EntrustCode = x.Key.EntrustCode,
                    EntrustKp = x.Key.EntrustKp,
                    EntrustBs = x.Key.EntrustBs,
                    HedgeType = x.Key.HedgeType,
                    BusinessPrice = x.Key.BusinessPrice,
                    ExchangeType = x.Key.ExchangeType,
                    CodeName = x.FirstOrDefault<RspQryBusiness>().CodeName,
                    BusinessFare = x.Sum<RspQryBusiness>((RspQryBusiness y) => y.BusinessFare),
                    BusinessAmount = x.Sum((RspQryBusiness y) => y.BusinessAmount)
                };
            this.bussinessPriceList.Clear();
            this.BussinessPriceList.Clear();
            foreach (var type_ in enumerable)
            {
                // The displayed price is the rounded key divided back by mul, not an average of
                // the group's raw prices.
                RspQryBusiness item = new RspQryBusiness
                {
                    CodeName = type_.CodeName,
                    BusinessAmount = type_.BusinessAmount,
                    BusinessPrice = type_.BusinessPrice / mul,
                    BusinessFare = type_.BusinessFare,
                    EntrustBs = type_.EntrustBs,
                    ExchangeType = type_.ExchangeType,
                    EntrustCode = type_.EntrustCode,
                    EntrustKp = type_.EntrustKp,
                    HedgeType = type_.HedgeType
                };
                this.bussinessPriceList.Add(item);
                this.BussinessPriceList.Add(item);
            }
        }

        /// <summary>
        /// Batch rebuild of the per-contract aggregates, with the same weighted price and CodeName
        /// fallback as the entrust rebuild.
        /// </summary>
        private void UpdataBussinessContractList(List<RspQryBusiness> trades)
        {
            var enumerable =
                from x in trades
                group x by new
                {
                    ExchangeType = x.ExchangeType,
                    EntrustCode = x.EntrustCode,
                    EntrustKp = x.EntrustKp,
                    EntrustBs = x.EntrustBs,
                    HedgeType = x.HedgeType
                }
                into x
                select new
                {
                    EntrustCode = x.Key.EntrustCode,
                    EntrustKp = x.Key.EntrustKp,
                    EntrustBs = x.Key.EntrustBs,
                    HedgeType = x.Key.HedgeType,
                    ExchangeType = x.Key.ExchangeType,
                    CodeName = x.FirstOrDefault<RspQryBusiness>().CodeName,
                    BusinessPrice = x.Sum((RspQryBusiness y) => y.BusinessPrice * y.BusinessAmount) / (double)x.Sum((RspQryBusiness y) => y.BusinessAmount),
                    BusinessFare = x.Sum((RspQryBusiness y) => y.BusinessFare),
                    BusinessAmount = x.Sum((RspQryBusiness y) => y.BusinessAmount)
                };
            bussinessContractList.Clear();
            BussinessContractList.Clear();
            foreach (var type_ in enumerable)
            {
                RspQryHQSnapshot lastHq = PublicDataService.GetInstance().GetLastHQ(type_.EntrustCode, type_.ExchangeType);
                RspQryBusiness rspQryBusiness = new RspQryBusiness
                {
                    CodeName = type_.CodeName,
                    BusinessAmount = type_.BusinessAmount,
                    BusinessPrice = type_.BusinessPrice,
                    BusinessFare = type_.BusinessFare,
                    EntrustBs = type_.EntrustBs,
                    ExchangeType = type_.ExchangeType,
                    EntrustCode = type_.EntrustCode,
                    EntrustKp = type_.EntrustKp,
                    HedgeType = type_.HedgeType
                };
                if (lastHq != null && !string.IsNullOrWhiteSpace(lastHq.CodeName) && string.IsNullOrWhiteSpace(rspQryBusiness.CodeName))
                {
                    rspQryBusiness.CodeName = lastHq.CodeName;
                }
                bussinessContractList.Add(rspQryBusiness);
                BussinessContractList.Add(rspQryBusiness);
            }
        }

        /// <summary>
        /// Sums BusinessAmount over the detail list; it runs wherever that list changes, including
        /// inside the queued UI-thread inserts.
        /// </summary>
        private void TotalBusinessNotifyAmount()
        {
            TotalBusinessAmount = businessDetailsList.Sum((RspQryBusiness x) => x.BusinessAmount);
        }

        /// <summary>
        /// Only drops this instance's EventAggregator subscriptions.
        /// </summary>
        private void UnloadExe()
        {
            HSUCF.WPF.Core.UcfContext.EventAggregator.Unsubscribe(this);
        }

        /// <summary>
        /// Queued on the UI thread by SetUserBase. Account "100" gets every trade for the trader
        /// ID; any other account gets trades fetched by user. The fetch happens before the lock is
        /// taken.
        /// </summary>
        private void CacheUpdataNotify()
        {
            UserBase userBase = this.userBase;
            List<RspQryBusiness> list = (((userBase != null) ? userBase.AccountID : null) == "100") ? ClientService.GetInstance().GetAllTrades(traderId) : ClientService.GetInstance().GetBusByUserBase(userBase, traderId);
            lock (lockData)
            {
                StandardBusiness();
                ResetTotals();
                // StatisticsBusiness runs before the user-key check, so the counters include every
                // fetched fill while the detail list keeps only the matching ones.
                foreach (RspQryBusiness rspQryBusiness_ in list)
                {
                    StatisticsBusiness(rspQryBusiness_);
                    UserBase userBase2 = this.userBase;
                    if (((userBase2 != null) ? userBase2.AccountID : null) != "100")
                    {
                        string userKey_ = rspQryBusiness_.GetUserKey();
                        UserBase userBase3 = this.userBase;
                        if (userKey_ != ((userBase3 != null) ? userBase3.GetUserKey() : null))
                        {
                            continue;
                        }
                    }
                    // Inserting each fill at index 0 reverses the fetched order in the detail
                    // list.
                    businessDetailsList.Insert(0, rspQryBusiness_);
                }
                // Counters are formatted first, then the aggregates are rebuilt from the filled
                // detail list, then the total amount is recomputed.
                TotalBusinessNotifyExe();
                ResultVisual();
                TotalBusinessNotifyAmount();
            }
        }
    }
}
