/*
 * Collapses trade records into one summary row per exchange, contract code, buy/sell side,
 * open/close direction and hedge type, keeping an amount-weighted average price and summed amount,
 * fare and close profits. AddBusiness merges one record at a time into the private list and adds
 * only new rows to the bound collection. ResetBusinessDatas rebuilds everything from a full list
 * and swaps in a new bound collection. Both share the same row objects, so a merge updates the row
 * already shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HSUCF.WPF.Core;
using System.Collections.ObjectModel;
using Prironor.Plugin.Trade.Model;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Rsponse;

namespace Prironor.Plugin.Trade.ViewModel.QueryVM
{
    public class ContractCollectProcessor : HSUCF.WPF.Core.ViewModelBase, IBusinessProcessor
    {
        /// <summary>
        /// Lookup store that AddBusiness searches; it holds the same row objects as BussinessColl.
        /// </summary>
        private List<RspQryBusiness> bussinessAssity;

        public ContractCollectProcessor()
            : base()
        {
            this.BussinessColl = new ObservableCollection<RspQryBusiness>();

            bussinessAssity = new List<RspQryBusiness>();
        }

        /// <summary>
        /// The five fields compared here form the same key that ResetBusinessDatas groups by, so
        /// both paths produce matching rows.
        /// </summary>
        public void AddBusiness(RspQryBusiness business)
        {
            //查看是否存在相同的合约号，相同的开平方向
            var collBusiness = bussinessAssity.FirstOrDefault(x => x.ExchangeType == business.ExchangeType
                && x.EntrustCode == business.EntrustCode && x.EntrustBs == business.EntrustBs
                && x.EntrustKp == business.EntrustKp && x.HedgeType == business.HedgeType);
            if (collBusiness == null)
            {
                //建立一个新的集合对象
                RspQryBusiness bizColl = new RspQryBusiness()
                {
                    CodeName = business.CodeName,
                    BusinessAmount = business.BusinessAmount,
                    BusinessPrice = business.BusinessPrice,
                    BusinessFare = business.BusinessFare,
                    EntrustBs = business.EntrustBs,
                    ExchangeType = business.ExchangeType,
                    EntrustCode = business.EntrustCode,
                    EntrustKp = business.EntrustKp,
                    HedgeType=business.HedgeType,
                    CloseProfit=business.CloseProfit,
                    CloseProfitByDate=business.CloseProfitByDate
                };
                // Added synchronously so a later call finds this row even before the UI thread has
                // added it to BussinessColl.
                bussinessAssity.Add(bizColl);
                //使用UI线程把bizColl对象添加进去
                System.Windows.Application.Current.Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        BussinessColl.Add(bizColl);
                    }));
            }
            else
            {
                // Must run before BusinessAmount is updated, because it uses the old amount as the
                // weight. Example: 10 at 100 plus 30 at 104 gives (1000 + 3120) / 40 = 103.
                collBusiness.BusinessPrice = (collBusiness.BusinessPrice * collBusiness.BusinessAmount + business.BusinessPrice * business.BusinessAmount) / (collBusiness.BusinessAmount + business.BusinessAmount);
                collBusiness.BusinessFare += business.BusinessFare;
                collBusiness.BusinessAmount += business.BusinessAmount;
                collBusiness.CloseProfit += business.CloseProfit;
                collBusiness.CloseProfitByDate += business.CloseProfitByDate;
            }
        }

        /// <summary>
        /// 重置交易数据
        /// </summary>
        public void ResetBusinessDatas(List<RspQryBusiness> businesses)
        {
            // Same weighted average as AddBusiness, computed over each whole group. CodeName comes
            // from the group's first record.
            var datas=businesses.GroupBy(x => new { x.ExchangeType, x.EntrustCode, x.EntrustKp, x.EntrustBs, x.HedgeType
            }).Select(x=> new{
                EntrustCode=x.Key.EntrustCode,
                EntrustKp=x.Key.EntrustKp,
                EntrustBs=x.Key.EntrustBs,
                HedgeType=x.Key.HedgeType,
                ExchangeType=x.Key.ExchangeType,
                CodeName=x.FirstOrDefault().CodeName,
                BusinessPrice=x.Sum(y=>y.BusinessPrice*y.BusinessAmount)/x.Sum(y=>y.BusinessAmount),
                BusinessAmount=x.Sum(y=>y.BusinessAmount),
                BusinessFare=x.Sum(y=>y.BusinessFare),
                CloseProfit=x.Sum(y=>y.CloseProfit),
                CloseProfitByDate=x.Sum(y=>y.CloseProfitByDate)
            });

            // Cleared only after the query is defined. The query is lazy and reads the businesses
            // argument, not this list.
            bussinessAssity.Clear();

            foreach (var item in datas)
            {
                RspQryBusiness collBusiness = new RspQryBusiness()
                {
                    CodeName = item.CodeName,
                    BusinessAmount = item.BusinessAmount,
                    BusinessPrice = item.BusinessPrice,
                    BusinessFare = item.BusinessFare,
                    EntrustBs = item.EntrustBs,
                    ExchangeType = item.ExchangeType,
                    EntrustCode = item.EntrustCode,
                    EntrustKp = item.EntrustKp,
                    HedgeType=item.HedgeType,
                    CloseProfit=item.CloseProfit,
                    CloseProfitByDate=item.CloseProfitByDate
                };
                // A blank name is filled from the latest quote for the contract, if that quote has
                // a name. Otherwise it stays blank.
                if (string.IsNullOrWhiteSpace(collBusiness.CodeName))
                {
                    var lastHq = PublicDataService.GetInstance().GetLastHQ(item.EntrustCode, item.ExchangeType);
                    if ((lastHq != null) && (string.IsNullOrWhiteSpace(lastHq.CodeName) == false))
                    {
                        collBusiness.CodeName = lastHq.CodeName;
                    }
                }
                //增加显示列表
                bussinessAssity.Add(collBusiness);
            }
            //生成新集合
            BussinessColl = new ObservableCollection<RspQryBusiness>(bussinessAssity);
        }

        #region 属性
        public ObservableCollection<RspQryBusiness> BussinessColl
        {           
            get { return GetValue(()=>BussinessColl); }
            set { SetValue(()=>BussinessColl, value); }
        }

        #endregion
    }
}
