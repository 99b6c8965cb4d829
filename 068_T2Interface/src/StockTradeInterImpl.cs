using System.Collections.Generic;
using System.Linq;
using CommonDataInterfaceCenter;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;

namespace T2Interface
{
    /// <summary>
    /// The stock account's side of the trade facade, over the client core: orders, withdrawals,
    /// holdings and funds of the securities account online (BusiSecu). A screen registers its
    /// holding and fund subscriptions under its id, once per id.
    /// </summary>
    public class StockTradeInterImpl : IStockTradeInterface
    {
        private readonly object _holdLock = new object();

        private readonly List<CommonOptionHoldTableFilter> _holdTableFilters = new List<CommonOptionHoldTableFilter>();

        private readonly object _assetLock = new object();

        private readonly List<CommonOptionAssetFilter> _assetFilters = new List<CommonOptionAssetFilter>();

        public StockTradeInterImpl()
        {
            ClientService.GetInstance().RspQryHoldNotify += OnHold;
            ClientService.GetInstance().RspSecuQryFundNotify += OnFund;
        }

        private static UserBase StockUser()
        {
            return ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.BusiSecu);
        }

        private void OnHold(RspQryHold hold)
        {
            UserBase user = StockUser();
            if (user == null || RspQryHoldEx.GetUserKey(hold) != user.AccountID)
                return;
            CommonHoldTable table = ResearchConvert.ConvertToHoldTable(hold);
            if (table == null)
                return;
            lock (_holdLock)
            {
                foreach (CommonOptionHoldTableFilter filter in _holdTableFilters)
                {
                    filter.EventName?.Invoke(table);
                }
            }
        }

        private void OnFund(RspSecuQryFund fund, UserBase user)
        {
            UserBase current = StockUser();
            if (current == null || user == null || current.AccountID != user.AccountID)
                return;
            lock (_assetLock)
            {
                foreach (CommonOptionAssetFilter filter in _assetFilters)
                {
                    filter.EventName?.Invoke(ToAsset(fund, user));
                }
            }
        }

        private static CommonOptionAsset ToAsset(RspSecuQryFund fund, UserBase user)
        {
            if (fund == null)
                return null;
            return new CommonOptionAsset
            {
                FundAccount = user?.AccountID,
                TotalAsset = fund.TotalAsset,
                EnableBalance = fund.EnableBalance,
                IncomeBalance = fund.SumIncome
            };
        }

        public CommonOptionAssetFilter GetStockAsset(string id)
        {
            UserBase user = StockUser();
            CommonOptionAssetFilter result = new CommonOptionAssetFilter
            {
                Id = id,
                optionAsset = user == null ? null : ToAsset(ClientService.GetInstance().GetSecuFundInfoByUserBase(user), user)
            };
            lock (_assetLock)
            {
                if (!_assetFilters.Any(f => f.Id == id))
                {
                    _assetFilters.Add(result);
                }
            }
            return result;
        }

        public CommonOptionHoldTableFilter GetStockTradeHoldList(string id)
        {
            CommonOptionHoldTableFilter result = new CommonOptionHoldTableFilter
            {
                Id = id,
                HoldTables = new List<CommonHoldTable>()
            };
            lock (_holdLock)
            {
                if (!_holdTableFilters.Any(f => f.Id == id))
                {
                    _holdTableFilters.Add(result);
                }
            }
            UserBase user = StockUser();
            if (user != null)
            {
                result.HoldTables.AddRange(ClientService.GetInstance().GetHoldByUserBase(user, "")
                    .Select(ResearchConvert.ConvertToHoldTable).Where(t => t != null));
            }
            return result;
        }

        /// <summary>
        /// The holding of the stock; an empty one (amounts 0) when the account holds none.
        /// </summary>
        public CommonHoldTable GetStockTradeHoldSingle(string stockCode)
        {
            UserBase user = StockUser();
            RspQryHold hold = user == null ? null : ClientService.GetInstance().GetHoldByUserBase(user, "").FirstOrDefault(h => h.EntrustCode == stockCode);
            return ResearchConvert.ConvertToHoldTable(hold) ?? new CommonHoldTable { OptionCode = stockCode };
        }

        public Dictionary<string, CommonEntrustReturn> SendEntrust(CommonEntrustInfo entrustInfo)
        {
            return SendEntrustByBatch(new List<CommonEntrustInfo> { entrustInfo });
        }

        /// <summary>
        /// Each order goes to the counter; the results are keyed by stock code, 0 when sent.
        /// </summary>
        public Dictionary<string, CommonEntrustReturn> SendEntrustByBatch(List<CommonEntrustInfo> entrustInfos)
        {
            Dictionary<string, CommonEntrustReturn> result = new Dictionary<string, CommonEntrustReturn>();
            UserBase user = StockUser();
            foreach (CommonEntrustInfo entrustInfo in entrustInfos)
            {
                ReqEntrustField req = new ReqEntrustField
                {
                    ExchangeType = entrustInfo.ExchangeType,
                    EntrustCode = entrustInfo.OptionCode,
                    EntrustBs = entrustInfo.EntrustBs,
                    EntrustKp = entrustInfo.EntrustOc == 'C' ? '2' : '1',
                    EntrustAmount = entrustInfo.EntrustAmount,
                    EntrustPrice = entrustInfo.EntrustPrice
                };
                bool sent = user != null && ClientService.GetInstance().Entrust(req, user);
                result[entrustInfo.OptionCode] = new CommonEntrustReturn
                {
                    ErroNo = sent ? 0 : -1,
                    ErroInfo = sent ? "" : (user == null ? "股票账户未登录" : "委托发送失败")
                };
            }
            return result;
        }

        public Dictionary<int, CommonWithdrawReturn> OptionWithdraw(List<CommonOptionWithdrawParameter> withdrawList)
        {
            Dictionary<int, CommonWithdrawReturn> result = new Dictionary<int, CommonWithdrawReturn>();
            UserBase user = StockUser();
            foreach (CommonOptionWithdrawParameter withdraw in withdrawList)
            {
                bool sent = user != null && ClientService.GetInstance().Withdraw(ResearchConvert.ConvertToReqWithdrawField(withdraw, user), user);
                result[withdraw.EntrustNo] = new CommonWithdrawReturn { ErroNo = sent ? 0 : -1 };
            }
            return result;
        }
    }
}
