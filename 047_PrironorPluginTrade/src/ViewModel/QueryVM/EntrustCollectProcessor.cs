/*
 * Merges trade records into one row per fund account, exchange type, entrust code and entrust
 * number, keeping an amount-weighted average price and summed amount, fare and close profits.
 * ResetBusinessDatas rebuilds every row from a full batch, and AddBusiness folds one further
 * record into its matching row or appends a new row. The private list and BussinessColl hold the
 * same row objects, so AddBusiness edits rows in place through the list and appends through both.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using HSUCF.WPF.Core;
using Prironor.DataModel.Rsponse;

namespace Prironor.Plugin.Trade.ViewModel.QueryVM
{
    public class EntrustCollectProcessor : ViewModelBase
    {
        /// <summary>
        /// Aggregated rows that AddBusiness searches by key; it has to stay in step with
        /// BussinessColl.
        /// </summary>
        List<RspQryBusiness> bu;
        public EntrustCollectProcessor()
            : base()
        {
            this.BussinessColl = new ObservableCollection<RspQryBusiness>();
            bu = new List<RspQryBusiness>();
        }

        public void ResetBusinessDatas(List<RspQryBusiness> businesses)
        {
            // The first record of each group supplies the descriptive fields. The price is
            // weighted by amount: 100 at 10 and 300 at 12 give (1000 + 3600) / 400 = 11.5.
            var list = from business in businesses
                       group business by new { business.FundAccount, business.ExchangeType, business.EntrustCode, business.EntrustNo }
                       into g
                       select new
                       {
                           g.Key.FundAccount,
                           g.Key.ExchangeType,
                           g.Key.EntrustCode,
                           g.Key.EntrustNo,
                           EntrustKp = g.FirstOrDefault().EntrustKp,
                           EntrustBs = g.FirstOrDefault().EntrustBs,
                           HedgeType = g.FirstOrDefault().HedgeType,
                           CodeName = g.FirstOrDefault().CodeName,
                           BusinessPrice = g.Sum(x => x.BusinessPrice * x.BusinessAmount) / g.Sum(x => x.BusinessAmount),
                           BusinessAmount = g.Sum(x => x.BusinessAmount),
                           BusinessFare = g.Sum(x => x.BusinessFare),
                           CloseProfit = g.Sum(x => x.CloseProfit),
                           CloseProfitByDate = g.Sum(x => x.CloseProfitByDate)
                       };
            // Cleared before refilling so rows from an earlier batch don't survive next to the new
            // ones.
            bu.Clear();
            foreach (var item in list)
            {
                var w = new RspQryBusiness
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
                    HedgeType = item.HedgeType,
                    CloseProfit = item.CloseProfit,
                    CloseProfitByDate = item.CloseProfitByDate,
                };

                // A blank name falls back to the latest quote's name for the same code and
                // exchange, and only a non-blank quote name is used.
                if (string.IsNullOrWhiteSpace(w.CodeName))
                {
                    var hq = Prironor.Business.Core.Services.PublicDataService.GetInstance().GetLastHQ(item.EntrustCode, item.ExchangeType);
                    if (hq != null && !string.IsNullOrWhiteSpace(hq.CodeName))
                    {
                        w.CodeName = hq.CodeName;
                    }
                }

                bu.Add(w);
            }

            // A new collection is assigned rather than editing the old one, and it holds the same
            // row objects as bu.
            this.BussinessColl = new ObservableCollection<RspQryBusiness>(bu);
        }

        /// <summary>
        /// Unlike ResetBusinessDatas, this path does no quote lookup, so a blank CodeName stays
        /// blank.
        /// </summary>
        public void AddBusiness(RspQryBusiness business)
        {
            // Matches on the same four keys that ResetBusinessDatas groups by.
            var coll = bu.FirstOrDefault(x => x.EntrustNo == business.EntrustNo && x.ExchangeType == business.ExchangeType
                    && x.EntrustCode == business.EntrustCode && x.FundAccount == business.FundAccount);
            if (coll == null)
            {
                var collBusiness = new RspQryBusiness
                {
                    FundAccount = business.FundAccount,
                    EntrustNo = business.EntrustNo,
                    CodeName = business.CodeName,
                    BusinessAmount = business.BusinessAmount,
                    BusinessPrice = business.BusinessPrice,
                    BusinessFare = business.BusinessFare,
                    EntrustBs = business.EntrustBs,
                    ExchangeType = business.ExchangeType,
                    EntrustCode = business.EntrustCode,
                    EntrustKp = business.EntrustKp,
                    HedgeType = business.HedgeType,
                    CloseProfit = business.CloseProfit,
                    CloseProfitByDate = business.CloseProfitByDate,
                };
                // bu gets the row at once, but the bound collection gets it later through the
                // dispatcher, so for a moment it can be one row behind.
                bu.Add(collBusiness);
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    BussinessColl.Add(collBusiness);
                }));

                return;
            }


            // Must run before the amount is increased, since it needs the old amount: 200 at 10
            // plus 100 at 13 gives (2000 + 1300) / 300 = 11.
            coll.BusinessPrice = (coll.BusinessPrice * coll.BusinessAmount + business.BusinessPrice * business.BusinessAmount) / (coll.BusinessAmount + business.BusinessAmount);
            coll.BusinessFare += business.BusinessFare;
            coll.BusinessAmount += business.BusinessAmount;

            coll.CloseProfit += business.CloseProfit;
            coll.CloseProfitByDate += business.CloseProfitByDate;
        }

        /// <summary>
        /// Bindable list of aggregated rows, replaced by ResetBusinessDatas and appended to by
        /// AddBusiness.
        /// </summary>
        public ObservableCollection<Prironor.DataModel.Rsponse.RspQryBusiness> BussinessColl
        {
            get { return GetValue(() => BussinessColl); }
            set { SetValue(() => BussinessColl, value); }
        }
    }
}
