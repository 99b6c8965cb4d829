/*
 * Keeps a live view of trade records for the current user or trader. Incoming trades from
 * ClientService are filtered, inserted into a Key-ordered detail list, counted per exchange type
 * and merged into three summary lists, grouped by contract, by order and by price. A full reload
 * (RefreshBusiness) fetches the trade list from ClientService, clears every list and counter, and
 * rebuilds the summaries with LINQ grouping. Both paths run as WPF dispatcher work and take
 * _dataLock. Each summary has a working list, which is searched and merged, and a bound view list;
 * both hold the same row objects, so merging into a working row also changes what the view shows.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Linq;

namespace Prironor.Plugin.Trade.ViewModel.QueryVM
{
    public class QryTradeVM : ValidationData
    {
        #region 构造函数

        public QryTradeVM()
        {
            _businessDetailsList = new ObservableCollection<RspQryBusiness>();
            _entrustList = new ObservableCollection<RspQryBusiness>();
            _entrustViewList = new ObservableCollection<RspQryBusiness>();
            _priceList = new ObservableCollection<RspQryBusiness>();
            _priceViewList = new ObservableCollection<RspQryBusiness>();
            _contractList = new ObservableCollection<RspQryBusiness>();
            _contractViewList = new ObservableCollection<RspQryBusiness>();
            _dataLock = new object();

            // Each handler is removed before it is added, so this instance is subscribed at most
            // once; Load repeats the same pairs.
            ConfigManager.GetInstance().ConfigChangeNofity -= OnConfigChanged;
            ConfigManager.GetInstance().ConfigChangeNofity += OnConfigChanged;

            ClientService.GetInstance().TradeNotify -= OnTradeNotify;
            ClientService.GetInstance().TradeNotify += OnTradeNotify;

            ClientService.GetInstance().TraderInfoNotify -= OnTraderInfoNotify;
            ClientService.GetInstance().TraderInfoNotify += OnTraderInfoNotify;

            ClientService.GetInstance().UserChangeNotify -= UserChangedRecv;
            ClientService.GetInstance().UserChangeNotify += UserChangedRecv;

            // Picks up a user who is already logged in; if one exists and differs from the stored
            // one, a reload is queued on the dispatcher.
            CheckUserChanged();

            // The backing field starts as Visibility.Visible, the enum's default, so only the
            // hidden case needs setting here; OnConfigChanged keeps it in step later.
            if (!ConfigManager.GetInstance().BizConfig.ContractSummaryDisplay)
            {
                ContractSummaryVisibility = Visibility.Collapsed;
            }

        }

        private void OnConfigChanged(object c)
        {
            // Notifications carrying anything other than a BizConfig are ignored.
            BizConfig value = c as BizConfig;
            if (value != null)
            {
                ContractSummaryVisibility = value.ContractSummaryDisplay ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        #endregion


        #region 外部属性、方法

        /// <summary>
        /// _traderId and _userBase are set only by CheckUserChanged. They steer both the live
        /// filter in AddBusinessDetail and the fetch in RefreshBusiness.
        /// </summary>
        private string _traderId;

        private UserBase _userBase;

        /// <summary>
        /// Each read of the property returns a new RelayCommand wrapping the same method.
        /// </summary>
        public ICommand LoadCommand
        {
            get { return new RelayCommand(Load); }
        }

        public ICommand UnLoadCommand
        {
            get { return new RelayCommand(UnLoad); }
        }

        public Visibility _ContractSummaryVisibility;

        public Visibility ContractSummaryVisibility
        {
            get { return _ContractSummaryVisibility; }
            set { _ContractSummaryVisibility = value; NotifyPropertyChange("ContractSummaryVisibility"); }
        }

        public string ContractInfo
        {
            get { return _contractInfo; }
            set { _contractInfo = value; NotifyPropertyChange("ContractInfo"); }
        }
        /// <summary>
        /// Holds the sum of BusinessAmount over the detail list, written by
        /// UpdateTotalBusinessAmount; change notification fires only when the value differs.
        /// </summary>
        public int TotalBusinessAmount
        {
            get { return _totalBusinessAmount; }
            set { if (_totalBusinessAmount != value) { _totalBusinessAmount = value; NotifyPropertyChange("TotalBusinessAmount"); } }
        }

        /// <summary>
        /// Returns the same object that OnTradeNotify and RefreshBusiness lock on, so outside code
        /// that reads the lists can hold it too.
        /// </summary>
        public object GetDataLock()
        {
            return this._dataLock;
        }

        public ObservableCollection<RspQryBusiness> BusinessDetailsList
        {
            get { return _businessDetailsList; }
            set { _businessDetailsList = value; }
        }

        /// <summary>
        /// This is the working copy for per-order rows, paired with the bound BussinessEntrustList.
        /// The lowercase price and contract lists below play the same role for their summaries.
        /// </summary>
        private ObservableCollection<RspQryBusiness> bussinessEntrustList
        {
            get { return _entrustList; }
            set { _entrustList = value; }
        }

        public ObservableCollection<RspQryBusiness> BussinessEntrustList
        {
            get { return _entrustViewList; }
            set { _entrustViewList = value; }
        }

        public ObservableCollection<RspQryBusiness> bussinessPriceList
        {
            get { return _priceList; }
            set { _priceList = value; }
        }

        public ObservableCollection<RspQryBusiness> BussinessPriceList
        {
            get { return _priceViewList; }
            set { _priceViewList = value; }
        }

        public ObservableCollection<RspQryBusiness> bussinessContractList
        {
            get { return _contractList; }
            set { _contractList = value; }
        }

        public ObservableCollection<RspQryBusiness> BussinessContractList
        {
            get { return _contractViewList; }
            set { _contractViewList = value; }
        }

        private void OnTradeNotify(RspQryBusiness c)
        {
            // The work runs on the UI thread in arrival order, so the detail list it searches is current.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                lock (_dataLock)
                {
                    // Counting, the summary text and the merge run only for trades that
                    // AddBusinessDetail accepts, and in that order, so ContractInfo already
                    // includes this trade's counts.
                    if (AddBusinessDetail(c))
                    {
                        CountBusiness(c);
                        UpdateContractInfo();
                        MergeBusiness(c);
                    }
                }
            }));
        }

        /// <summary>
        /// This returns false when the trade is filtered out. It returns true when the trade is
        /// inserted or its Key is already in the list. An AccountID of "0" switches off
        /// the per-user check, so trades from every user pass.
        /// </summary>
        private bool AddBusinessDetail(RspQryBusiness c)
        {
            // With no trader id set, the trade needs AccountID "0" or a matching user key. If no
            // user is stored yet, both null-conditional tests yield null, so the trade is dropped
            // unless its own user key is also null.
            if (string.IsNullOrWhiteSpace(_traderId) && _userBase?.AccountID != "0" && _userBase?.GetUserKey() != c.GetUserKey())
            {
                return false;
            }

            //新增：筛选交易员对应的成交信息
            if (!string.IsNullOrWhiteSpace(_traderId))
            {
                if (c.TraderId != _traderId)
                {
                    return false;
                }
                if (_userBase.AccountID != "0" && _userBase.GetUserKey() != c.GetUserKey())
                {
                    return false;
                }
            }

            // The list is kept in descending Key order, and the trade goes before the first
            // smaller Key. Example: keys 9, 7, 3 with a new Key of 5 gives an insert at index 2,
            // making 9, 7, 5, 3.
            for (int i = 0; i < BusinessDetailsList.Count; i++)
            {
                if (c.Key > BusinessDetailsList[i].Key)
                {
                    // This runs on the UI thread, because the list is bound to the view.
                    // UpdateTotalBusinessAmount follows the insert, so the sum includes the new row.
                    BusinessDetailsList.Insert(i, c);
                    UpdateTotalBusinessAmount();

                    return true;
                }
                else if (c.Key == BusinessDetailsList[i].Key)
                {
                    return true;
                }
            }

            // This is reached when the list is empty or every listed Key is larger, so the trade
            // goes last.
            BusinessDetailsList.Add(c);
            UpdateTotalBusinessAmount();

            return true;
        }

        private void CheckUserChanged()
        {
            UserBase userBase = ClientService.GetInstance().CurUserBase;

            // With no logged-in user, the stored state and the lists are left as they are.
            if (userBase == null)
            {
                return;
            }

            // Nothing has changed: it is the same user by == and, when that user has a trader id,
            // the same id as the one stored. No reload is queued.
            if (string.IsNullOrWhiteSpace(userBase.TraderID) && userBase == _userBase)
            {
                return;
            }

            if (!string.IsNullOrWhiteSpace(userBase.TraderID) && userBase == _userBase && userBase.TraderID == _traderId)
            {
                return;
            }

            // Both values are stored before the reload is queued, so RefreshBusiness and later
            // live trades filter on the new values.
            this._traderId = userBase.TraderID;
            this._userBase = userBase;

            // RefreshBusiness clears and fills lists bound to the view, so it is queued on the
            // dispatcher and runs after the current dispatcher work.
            Application.Current.Dispatcher.BeginInvoke(new Action(RefreshBusiness));
        }

        private void OnTraderInfoNotify(TraderInfo c)
        {
            // A repeat of the same TraderInfo (by ==) is skipped. Otherwise it is only stored
            // here, and the user check decides whether to reload.
            if (_traderInfo == c)
            {
                return;
            }

            this._traderInfo = c;

            CheckUserChanged();
        }

        private TraderInfo _traderInfo;

        /// <summary>
        /// The argument is ignored; CheckUserChanged re-reads ClientService.CurUserBase itself.
        /// </summary>
        public void UserChangedRecv(UserBase user)
        {
            CheckUserChanged();
        }

        public ICommand RefreshBusinessCommand
        {
            get
            {
                return new RelayCommand<object>((obj) =>
                {
                    // This command only sends the query through ClientService; nothing in it reads
                    // or applies a reply.
                    ReqQryField req = new ReqQryField();
                    req.QueryMode = '1';
                    req.RequestNum = 500;
                    ClientService.GetInstance().QryBusiness(req);
                });
            }
        }

        private void CountBusiness(RspQryBusiness c)
        {
            // Exchange types H, Z, I, G and S add one trade and its BusinessAmount to the _sh,
            // _sz, _cffex, _shfe and _czce counters respectively. Any other value changes no
            // counter.
            switch (c.ExchangeType)
            {
                case "H":
                    this._shCount += 1;
                    this._shAmount += c.BusinessAmount;
                    break;
                case "Z":
                    this._szCount += 1;
                    this._szAmount += c.BusinessAmount;
                    break;
                case "I":
                    this._cffexCount += 1;
                    this._cffexAmount += c.BusinessAmount;
                    break;
                case "G":
                    this._shfeCount += 1;
                    this._shfeAmount += c.BusinessAmount;
                    break;
                case "S":
                    this._czceCount += 1;
                    this._czceAmount += c.BusinessAmount;
                    break;
                default:
                    break;
            }
            // Totals are recomputed from the five groups after each trade. Example: _shAmount 30
            // and _szAmount 20, with the rest zero, give _totalAmount 50.
            this._totalCount = this._shCount + this._szCount + this._cffexCount + this._shfeCount + this._czceCount;
            this._totalAmount = this._shAmount + this._szAmount + this._cffexAmount + this._shfeAmount + this._czceAmount;
        }

        private void UpdateContractInfo()
        {
            // The text is rebuilt in full from the counters on each call: a totals line first,
            // then one line per counter group in the order _sh, _sz, _cffex, _shfe, _czce.
            ContractInfo = "总成交手数: " + _totalAmount + "　总成交笔数: " + _totalCount + "\r\n" +
                           "(沪市 手数: " + _shAmount + " 笔数: " + _shCount + ";\r\n"
                           + "深市 手数: " + _szAmount + " 笔数: " + _szCount + ";\r\n"
                           + "中金 手数: " + _cffexAmount + " 笔数: " + _cffexCount + ";\r\n"
                           + "上期 手数: " + _shfeAmount + " 笔数: " + _shfeCount + ";\r\n"
                           + "郑州 手数: " + _czceAmount + " 笔数: " + _czceCount + ")";
        }
        #endregion
        #region 内部属性、方法

        private void RebuildSummaries()
        {
            // When the detail list is empty the summaries are left alone; RefreshBusiness has
            // already cleared them by then.
            if (this.BusinessDetailsList?.Count > 0)
            {
                // LINQ emits groups in the order their keys first appear. Sorting by EntrustCode
                // first makes the summary rows come out in code order.
                var businessList = this.BusinessDetailsList.OrderBy(x => x.EntrustCode).ToList();
                BuildEntrustSummary(businessList);
                BuildContractSummary(businessList);
                BuildPriceSummary(businessList);
            }
        }

        /// <summary>
        /// Runs for each accepted live trade, under _dataLock on the dispatcher thread. Each of the
        /// three lookups either finds a working row with matching fields and adds the trade into
        /// it, or creates a new row. A new row goes into the working list at once and into the view
        /// list in a later dispatcher pass.
        /// </summary>
        private void MergeBusiness(RspQryBusiness c)
        {
            RspQryBusiness collBusiness;
            // Contract rows are matched on ExchangeType, EntrustCode, EntrustBs, EntrustKp and
            // HedgeType.
            collBusiness = bussinessContractList.FirstOrDefault(x => x.ExchangeType == c.ExchangeType && x.EntrustCode == c.EntrustCode && x.EntrustBs == c.EntrustBs && x.EntrustKp == c.EntrustKp && x.HedgeType == c.HedgeType);
            if (collBusiness == null)
            {
                RspQryBusiness contractBusiness = new RspQryBusiness()
                {
                    CodeName = c.CodeName,
                    BusinessAmount = c.BusinessAmount,
                    BusinessPrice = c.BusinessPrice,
                    BusinessFare = c.BusinessFare,
                    EntrustBs = c.EntrustBs,
                    ExchangeType = c.ExchangeType,
                    EntrustCode = c.EntrustCode,
                    EntrustKp = c.EntrustKp,
                    HedgeType = c.HedgeType
                };

                // The working list gets the row now, so the next trade can find it. The view copy
                // is queued; because it is the same object, merges made before it is shown still
                // appear.
                bussinessContractList.Add(contractBusiness);
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    BussinessContractList.Add(contractBusiness);
                }));
            }
            else
            {
                MergeInto(collBusiness, c);
            }

            // Order rows are matched on EntrustNo, ExchangeType, EntrustCode and FundAccount.
            collBusiness = bussinessEntrustList.FirstOrDefault(x => x.EntrustNo == c.EntrustNo && x.ExchangeType == c.ExchangeType && x.EntrustCode == c.EntrustCode && x.FundAccount == c.FundAccount);
            if (collBusiness == null)
            {
                RspQryBusiness entrustBusiness = new RspQryBusiness()
                {
                    FundAccount = c.FundAccount,
                    EntrustNo = c.EntrustNo,
                    CodeName = c.CodeName,
                    BusinessAmount = c.BusinessAmount,
                    BusinessPrice = c.BusinessPrice,
                    BusinessFare = c.BusinessFare,
                    EntrustBs = c.EntrustBs,
                    ExchangeType = c.ExchangeType,
                    EntrustCode = c.EntrustCode,
                    EntrustKp = c.EntrustKp,
                    HedgeType = c.HedgeType
                };

                bussinessEntrustList.Add(entrustBusiness);
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    BussinessEntrustList.Add(entrustBusiness);
                }));
            }
            else
            {
                MergeInto(collBusiness, c);
            }

            // Price rows match on the contract fields plus the exact BusinessPrice value, while
            // BuildPriceSummary groups on the price rounded to six decimals. A match here only
            // adds fare and amount, because the matched price is already equal.
            collBusiness = bussinessPriceList.FirstOrDefault(x => x.ExchangeType == c.ExchangeType && x.EntrustCode == c.EntrustCode && x.EntrustKp == c.EntrustKp && x.EntrustBs == c.EntrustBs && x.HedgeType == c.HedgeType && x.BusinessPrice == c.BusinessPrice);

            if (collBusiness == null)
            {
                RspQryBusiness priceBusiness = new RspQryBusiness()
                {
                    CodeName = c.CodeName,
                    BusinessAmount = c.BusinessAmount,
                    BusinessPrice = c.BusinessPrice,
                    BusinessFare = c.BusinessFare,
                    EntrustBs = c.EntrustBs,
                    ExchangeType = c.ExchangeType,
                    EntrustCode = c.EntrustCode,
                    EntrustKp = c.EntrustKp,
                    HedgeType = c.HedgeType
                };

                bussinessPriceList.Add(priceBusiness);
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    BussinessPriceList.Add(priceBusiness);
                }));
            }
            else
            {
                collBusiness.BusinessFare += c.BusinessFare;
                collBusiness.BusinessAmount += c.BusinessAmount;
            }

        }

        /// <summary>
        /// Folds newBusiness into row c with an amount-weighted average price. The price must be
        /// computed before BusinessAmount grows, because it uses c's old amount. Example: c holds
        /// 100 at 10 and the new trade is 50 at 13, giving (10*100 + 13*50) / 150 = 11; the amount
        /// then becomes 150.
        /// </summary>
        private void MergeInto(RspQryBusiness c, RspQryBusiness newBusiness)
        {
            c.BusinessPrice = (c.BusinessPrice * c.BusinessAmount + newBusiness.BusinessPrice * newBusiness.BusinessAmount) / (c.BusinessAmount + newBusiness.BusinessAmount);
            c.BusinessFare += newBusiness.BusinessFare;
            c.BusinessAmount += newBusiness.BusinessAmount;
        }

        /// <summary>
        /// Builds the per-order rows in full from the sorted copy made by RebuildSummaries. Rows
        /// are grouped on seven fields; the price is the amount-weighted average of the group, and
        /// fare and amount are summed.
        /// </summary>
        private void BuildEntrustSummary(List<RspQryBusiness> businessList)
        {
            var BussinessEntrustColl = from a in businessList
                                       group a by new { a.FundAccount, a.EntrustNo, a.EntrustCode, a.EntrustKp, a.EntrustBs, a.HedgeType, a.ExchangeType } into g
                                       select new
                                       {
                                           g.Key.FundAccount,
                                           g.Key.EntrustNo,
                                           g.Key.EntrustCode,
                                           g.Key.EntrustKp,
                                           g.Key.EntrustBs,
                                           g.Key.HedgeType,
                                           g.Key.ExchangeType,
                                           CodeName = g.FirstOrDefault().CodeName,
                                           BusinessPrice = g.Sum(y => y.BusinessAmount * y.BusinessPrice) / g.Sum(y => y.BusinessAmount),
                                           BusinessFare = g.Sum(y => y.BusinessFare),
                                           BusinessAmount = g.Sum(y => y.BusinessAmount)
                                       };

            // Both lists are cleared and refilled with the same new objects, so the working and
            // view lists stay paired for later merges.
            this.bussinessEntrustList.Clear();
            this.BussinessEntrustList.Clear();
            foreach (var item in BussinessEntrustColl)
            {
                //获取最新价格
                var newHq = PublicDataService.GetInstance().GetLastHQ(item.EntrustCode, item.ExchangeType);
                RspQryBusiness entrustInfo = new RspQryBusiness()
                {
                    FundAccount = item.FundAccount,
                    CodeName = item.CodeName,
                    BusinessAmount = item.BusinessAmount,
                    BusinessPrice = item.BusinessPrice,
                    BusinessFare = item.BusinessFare,
                    EntrustBs = item.EntrustBs,
                    ExchangeType = item.ExchangeType,
                    EntrustCode = item.EntrustCode,
                    EntrustKp = item.EntrustKp,
                    EntrustNo = item.EntrustNo,
                    HedgeType = item.HedgeType
                };
                // The latest quote only supplies a CodeName, and only when the group's first row
                // has none; no price from the quote is used.
                if (newHq != null && !string.IsNullOrWhiteSpace(newHq.CodeName) && string.IsNullOrWhiteSpace(entrustInfo.CodeName))
                {
                    entrustInfo.CodeName = newHq.CodeName;
                }
                this.bussinessEntrustList.Add(entrustInfo);
                this.BussinessEntrustList.Add(entrustInfo);
            }
        }

        private void BuildPriceSummary(List<RspQryBusiness> businessList)
        {
            // Prices are grouped on their value times one million, rounded, so prices that differ
            // only beyond six decimals share a row. Example: 10.5000001 and 10.5 both give the key
            // 10500000.
            double mul = 1000000;
            var bussinessPriceColl = from x in businessList
                                     group x by new { x.EntrustCode, x.EntrustKp, x.EntrustBs, x.HedgeType, BusinessPrice = Math.Round(x.BusinessPrice * mul), x.ExchangeType } into g
                                     select new
                                     {
                                         g.Key.EntrustCode,
                                         g.Key.EntrustKp,
                                         g.Key.EntrustBs,
                                         g.Key.HedgeType,
                                         g.Key.BusinessPrice,
                                         g.Key.ExchangeType,
                                         CodeName = g.FirstOrDefault().CodeName,
                                         BusinessFare = g.Sum(y => y.BusinessFare),
                                         BusinessAmount = g.Sum(y => y.BusinessAmount)
                                     };
            this.bussinessPriceList.Clear();
            this.BussinessPriceList.Clear();
            foreach (var item in bussinessPriceColl)
            {
                // The key is divided back by mul, so the stored price is the rounded value
                // (10500000 / 1000000 = 10.5 in the example above), not any single trade's price.
                RspQryBusiness RspQryBusiness = new RspQryBusiness()
                {
                    CodeName = item.CodeName,
                    BusinessAmount = item.BusinessAmount,
                    BusinessPrice = item.BusinessPrice / mul,
                    BusinessFare = item.BusinessFare,
                    EntrustBs = item.EntrustBs,
                    ExchangeType = item.ExchangeType,
                    EntrustCode = item.EntrustCode,
                    EntrustKp = item.EntrustKp,
                    HedgeType = item.HedgeType
                };
                this.bussinessPriceList.Add(RspQryBusiness);
                this.BussinessPriceList.Add(RspQryBusiness);
            }
        }

        /// <summary>
        /// Uses the same five grouping fields that MergeBusiness matches contract rows on. The
        /// price is the amount-weighted average, and fare and amount are summed.
        /// </summary>
        private void BuildContractSummary(List<RspQryBusiness> businessList)
        {
            var bussinessContractColl = from x in businessList
                                        group x by new { x.ExchangeType, x.EntrustCode, x.EntrustKp, x.EntrustBs, x.HedgeType } into g
                                        select new
                                        {
                                            g.Key.EntrustCode,
                                            g.Key.EntrustKp,
                                            g.Key.EntrustBs,
                                            g.Key.HedgeType,
                                            g.Key.ExchangeType,
                                            CodeName = g.FirstOrDefault().CodeName,
                                            BusinessPrice = g.Sum(y => y.BusinessAmount * y.BusinessPrice) / g.Sum(y => y.BusinessAmount),
                                            BusinessFare = g.Sum(y => y.BusinessFare),
                                            BusinessAmount = g.Sum(y => y.BusinessAmount)
                                        };
            this.bussinessContractList.Clear();
            this.BussinessContractList.Clear();
            foreach (var item in bussinessContractColl)
            {
                //获取最新价格
                var newHq = PublicDataService.GetInstance().GetLastHQ(item.EntrustCode, item.ExchangeType);
                RspQryBusiness contractInfo = new RspQryBusiness()
                {
                    CodeName = item.CodeName,
                    BusinessAmount = item.BusinessAmount,
                    BusinessPrice = item.BusinessPrice,
                    BusinessFare = item.BusinessFare,
                    EntrustBs = item.EntrustBs,
                    ExchangeType = item.ExchangeType,
                    EntrustCode = item.EntrustCode,
                    EntrustKp = item.EntrustKp,
                    HedgeType = item.HedgeType
                };

                // This is the same name fallback as in the per-order summary.
                if (newHq != null && !string.IsNullOrWhiteSpace(newHq.CodeName) && string.IsNullOrWhiteSpace(contractInfo.CodeName))
                {
                    contractInfo.CodeName = newHq.CodeName;
                }

                this.bussinessContractList.Add(contractInfo);
                this.BussinessContractList.Add(contractInfo);
            }
        }
        /// <summary>
        /// Amount fields sum BusinessAmount and Count fields count trades, per exchange group.
        /// CountBusiness adds to them, RefreshBusiness zeroes them and UpdateContractInfo prints
        /// them.
        /// </summary>
        private int _totalAmount;
        private int _totalCount;
        private int _shAmount;
        private int _shCount;
        private int _szAmount;
        private int _szCount;
        private int _cffexAmount;
        private int _cffexCount;
        private int _shfeAmount;
        private int _shfeCount;
        private int _czceAmount;
        private int _czceCount;
        private string _contractInfo;
        /// <summary>
        /// This is recomputed from the detail list and not taken from the counters above.
        /// </summary>
        private int _totalBusinessAmount;
        private ObservableCollection<RspQryBusiness> _businessDetailsList;
        private ObservableCollection<RspQryBusiness> _entrustList;
        private ObservableCollection<RspQryBusiness> _entrustViewList;
        private ObservableCollection<RspQryBusiness> _priceList;
        private ObservableCollection<RspQryBusiness> _priceViewList;
        private ObservableCollection<RspQryBusiness> _contractList;
        private ObservableCollection<RspQryBusiness> _contractViewList;
        private object _dataLock;


        private void UpdateTotalBusinessAmount()
        {
            // The whole detail list is re-summed on every call.
            TotalBusinessAmount = this.BusinessDetailsList.Sum(x => x.BusinessAmount);
        }

        /// <summary>
        /// Runs when the view loads. It re-subscribes each handler once, removing it first so
        /// repeated loads do not stack, then checks the user and queues a full reload even when the
        /// user is unchanged.
        /// </summary>
        private void Load()
        {
            ConfigManager.GetInstance().ConfigChangeNofity -= OnConfigChanged;
            ConfigManager.GetInstance().ConfigChangeNofity += OnConfigChanged;
            ClientService.GetInstance().TradeNotify -= OnTradeNotify;
            ClientService.GetInstance().TradeNotify += OnTradeNotify;
            ClientService.GetInstance().TraderInfoNotify -= OnTraderInfoNotify;
            ClientService.GetInstance().TraderInfoNotify += OnTraderInfoNotify;
            ClientService.GetInstance().UserChangeNotify -= UserChangedRecv;
            ClientService.GetInstance().UserChangeNotify += UserChangedRecv;
            CheckUserChanged();
            Application.Current.Dispatcher.BeginInvoke(new Action(RefreshBusiness));
        }

        private void UnLoad()
        {
            // After this, no live trades, config changes or user changes reach the instance until
            // Load runs again.
            UcfContext.EventAggregator.Unsubscribe(this);
            ConfigManager.GetInstance().ConfigChangeNofity -= OnConfigChanged;
            ClientService.GetInstance().TradeNotify -= OnTradeNotify;
            ClientService.GetInstance().TraderInfoNotify -= OnTraderInfoNotify;
            ClientService.GetInstance().UserChangeNotify -= UserChangedRecv;
        }

        private void RefreshBusiness()
        {
            List<RspQryBusiness> businessList;
            // With no user, or an AccountID of "0", trades of every user for the current trader id
            // are fetched; otherwise only the current user's trades are fetched.
            if (ClientService.GetInstance().CurUserBase == null || ClientService.GetInstance().CurUserBase?.AccountID == "0")
            {
                businessList = ClientService.GetInstance().GetAllTrades(_traderId);
            }
            else
            {
                businessList = ClientService.GetInstance().GetBusByUserBase(ClientService.GetInstance().CurUserBase, _traderId);
            }
            // The fetch happens outside the lock. Clearing, counting and rebuilding happen inside
            // it, so live-trade work holding the same lock sees either the old lists or the new
            // ones.
            lock (_dataLock)
            {
                this.BusinessDetailsList.Clear();
                this.bussinessEntrustList.Clear();
                this.BussinessEntrustList.Clear();
                this.bussinessContractList.Clear();
                this.BussinessContractList.Clear();
                this.bussinessPriceList.Clear();
                this.BussinessPriceList.Clear();

                // Counters restart from zero because CountBusiness only ever adds.
                this._totalAmount = 0;
                this._totalCount = 0;
                this._shAmount = 0;
                this._shCount = 0;
                this._szAmount = 0;
                this._szCount = 0;
                this._cffexAmount = 0;
                this._cffexCount = 0;
                this._shfeAmount = 0;
                this._shfeCount = 0;
                this._czceAmount = 0;
                this._czceCount = 0;

                foreach (RspQryBusiness model in businessList)
                {
                    this.CountBusiness(model);
                    if (_userBase?.AccountID != "0" && model.GetUserKey() != _userBase?.GetUserKey())
                    {
                        continue;
                    }
                    // Inserting at index 0 reverses the fetched order: trades fetched as A, B, C
                    // end up as C, B, A.
                    this.BusinessDetailsList.Insert(0, model);
                }

                // The text, the summaries and the total are rebuilt after the refill, so all three
                // reflect the new list.
                this.UpdateContractInfo();
                RebuildSummaries();
                UpdateTotalBusinessAmount();

            }
        }
        #endregion
    }
}
