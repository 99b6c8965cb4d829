/*
 * View model that shows fund balance rows for the trading accounts. On construction it fills
 * FundLst with the client service's fund info for every user and then subscribes to fund-query
 * notifications. Each notification either appends a new row or copies changed balance fields onto
 * the row with the same account and money type, marshalling the change onto the UI dispatcher.
 * RefreshBalanceCommand sends a fund query through the same service singleton, and
 * UserChangedHandler clears and reloads the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using HSUCF.WPF.Core;
using QUABERIX.Common.Keys;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Request;

namespace Prironor.Plugin.Trade.ViewModel
{
    internal  class ExchangeFundVm : ViewModelBase
    {

        #region Property
        /// <summary>
        /// 用户绑定集合
        /// </summary>
        private ObservableCollection<UserBase> bindUserBases;

        /// <summary>
        /// 外汇账号兑换币种额度Lst
        /// </summary>
        public ObservableCollection<RspFutuQryFund> FundLst
        {
            get { return GetValue(() => FundLst); }
            set { SetValue(() => FundLst, value); }
        }
        /// <summary>
        /// 绑定的用户（类别）
        /// </summary>
        public UserBase BindUserBase
        {
            get { return GetValue(() => BindUserBase); }
            set { SetValue(() => BindUserBase, value); }
        }
        public ObservableCollection<UserBase> BindUserBases
        {
            get { return bindUserBases; }
            set { bindUserBases = value; }
        }
        #endregion

        public ExchangeFundVm()
        {
            // The collection must exist before GetCashList adds to it and before any notification
            // can look rows up in it.
            FundLst = new ObservableCollection<RspFutuQryFund>();
            GetCashList();
            // Subscribing after the initial fill means incoming notifications are matched against
            // rows already loaded.
            ClientService.GetInstance().RspFutuQryFundNotify += ExchangeFundVm_RspFutuQryFundNotify;
        }

        public void UserChangedHandler(UserBase userBase)
        {
            // The list is rebuilt for all users the service returns, whatever user is passed in.
            if (FundLst.Count > 0)
            {
                FundLst.Clear();
            }
            GetCashList();
        }
        public ICommand LoadCommand
        {
            get
            {
                return new RelayCommand(() =>
                 {

                 });
            }
        }

        public void ExchangeFundVm_RspFutuQryFundNotify(RspFutuQryFund value, UserBase user)
        {
            // A result without an account cannot be matched to a row, so it is dropped.
            if (value == null || value.FundAccount == null)
            {
                return;
            }

            // Rows are keyed by account and money type together, so one account with two different
            // money types gets two rows.
            RspFutuQryFund rspFutuQryFund = FundLst.FirstOrDefault(p => p.FundAccount == value.FundAccount && p.MoneyType == value.MoneyType);

            if (rspFutuQryFund == null)
            {
                // Changes to an ObservableCollection bound to controls must run on the UI thread,
                // so the add goes through a synchronous Invoke and the notifying thread waits for
                // it.
                System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                {
                    FundLst.Add(value);
                }));
                return;
            }

            if (rspFutuQryFund.EnableBalance!=value.EnableBalance||
                rspFutuQryFund.TotalIncome != value.TotalIncome || rspFutuQryFund.MarketBalance != value.MarketBalance || 
                rspFutuQryFund.BeginEquityBalance != value.BeginEquityBalance || rspFutuQryFund.EquityBalance != value.EquityBalance ||
                rspFutuQryFund.StaticBalance != value.StaticBalance || rspFutuQryFund.ClientRiskRate != value.ClientRiskRate || rspFutuQryFund.MoneyType != value.MoneyType)

            {
                // Fields are copied onto the existing object instead of replacing the list entry,
                // so the collection itself raises no CollectionChanged for an update.
                var index = FundLst.IndexOf(rspFutuQryFund);
                System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                {
                    FundLst[index].EnableBalance = value.EnableBalance;
                    FundLst[index].TotalIncome = value.TotalIncome;
                    FundLst[index].MarketBalance = value.MarketBalance;
                    FundLst[index].BeginEquityBalance = value.BeginEquityBalance;
                    FundLst[index].EquityBalance = value.EquityBalance;
                    FundLst[index].StaticBalance = value.StaticBalance;
                    FundLst[index].ClientRiskRate = value.ClientRiskRate;
                    FundLst[index].MoneyType = value.MoneyType;
                }));
            }
        }

        /// <summary>
        /// 获取现金RspFutuQryFund量
        /// </summary>
        private void GetCashList()
        {
            var curUser = ClientService.GetInstance().CurUserBase;
            var userBases = ClientService.GetInstance().GetAllUsers();
            foreach (UserBase stock in userBases)
            {
                // Each user adds at most one row and null results are skipped; these adds run on
                // the calling thread, not through the dispatcher.
                var result = ClientService.GetInstance().GetFutuFundInfoByUserBase(stock);
                if (result != null)
                {
                    FundLst.Add(result);
                }
            }
        }

        /// <summary>
        /// 查询资金
        /// </summary>
        public ICommand RefreshBalanceCommand
        {
            get
            {
                // A new command object is created on every read of this property.
                return new RelayCommand<object>(p =>
                {
                    ReqQryField req = new ReqQryField();
                    // Every execution sends the same request with fixed query type, mode and a
                    // request count of 100, whatever p holds.
                    req.QueryType = (QueryType)'1';
                    req.QueryMode = '1';
                    req.RequestNum = 100;
                    ClientService.GetInstance().QryFunds(req);
                });
            }
        }
     }
 }
