using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.UserComb.Spread;
using Prironor.Log;

namespace Prironor.Business.ExpCalc.Service
{
    /// <summary>
    /// 指令组合行情计算服务：订阅的用户组合按其价差公式由各腿行情算出组合行情，推送给指令框架
    /// </summary>
    public class CMDExpCalcService
    {
        private class CombExpression
        {
            public UserCombContractModel Comb;
            public List<UserCombLegModel> Legs;
            public IUserCombSpreadCalc Calc;
        }

        private static CMDExpCalcService instance = new CMDExpCalcService();

        private readonly Dictionary<string, CombExpression> combs = new Dictionary<string, CombExpression>();

        private readonly QuoteSubscriber legSubscriber;

        public static CMDExpCalcService GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// 组合行情推送
        /// </summary>
        public event Action<RspQryHQSnapshot> OnRtnDepthMarketDataNotify;

        private CMDExpCalcService()
        {
            legSubscriber = new QuoteSubscriber { Subscriber = "CMDExpCalcService", Priority = SubscribePriority.Normal };
            legSubscriber.QuoteReceived += OnLegQuote;
            PublicDataService.GetInstance().SubUserCombContractEvent += AddUserComb;
            PublicDataService.GetInstance().UnSubUserCombContractEvent += RemoveUserComb;
        }

        /// <summary>
        /// 登记用户组合：编译价差公式并订阅各腿行情；公式无法编译时不登记
        /// </summary>
        public void AddUserComb(UserCombContractModel comb)
        {
            IUserCombSpreadCalc calc;
            string error;
            if (!new SpreadCalcCompiler().Compile(comb.SpreadFormula, out calc, out error))
            {
                NLogger.LogSysError("组合" + comb.CombCode + "价差公式错误：" + error, "");
                return;
            }
            CombExpression exp = new CombExpression
            {
                Comb = comb,
                Legs = comb.GetUserCombLegList().OrderBy(l => l.SequenceID).ToList(),
                Calc = calc
            };
            lock (combs)
            {
                combs[comb.CombCode] = exp;
            }
            foreach (UserCombLegModel leg in exp.Legs)
            {
                ClientService.GetInstance().ReqSubHq(legSubscriber, leg.Contract, leg.ExchangeType);
            }
        }

        public void RemoveUserComb(UserCombContractModel comb)
        {
            lock (combs)
            {
                combs.Remove(comb.CombCode);
            }
        }

        /// <summary>
        /// 腿行情变化时重算用到该腿的组合行情
        /// </summary>
        private void OnLegQuote(RspQryHQSnapshot legQuote)
        {
            List<CombExpression> hits;
            lock (combs)
            {
                hits = combs.Values.Where(c => c.Legs.Any(l => l.Contract == legQuote.Code)).ToList();
            }
            foreach (CombExpression exp in hits)
            {
                List<RspQryHQSnapshot> quotes = exp.Legs.Select(l => PublicDataService.GetInstance().GetLastHQ(l.Contract, l.ExchangeType)).ToList();
                RspQryHQSnapshot combQuote = Calculate(exp.Comb, exp.Legs, exp.Calc, quotes);
                if (combQuote != null && OnRtnDepthMarketDataNotify != null)
                {
                    OnRtnDepthMarketDataNotify(combQuote);
                }
            }
        }

        /// <summary>
        /// 由各腿行情（与legs同序）计算组合行情：买组合时买腿取卖一价、卖腿取买一价，卖组合相反；
        /// 组合挂单量为各腿挂单量按腿比例折算的最小值。任一腿无行情时返回null
        /// </summary>
        public static RspQryHQSnapshot Calculate(UserCombContractModel comb, IList<UserCombLegModel> legs, IUserCombSpreadCalc calc, IList<RspQryHQSnapshot> legQuotes)
        {
            if (legs.Count == 0 || legs.Count > 12 || legQuotes.Count != legs.Count || legQuotes.Any(q => q == null))
            {
                return null;
            }
            double[] ask = new double[12];
            double[] bid = new double[12];
            double[] last = new double[12];
            double askAmount = double.MaxValue;
            double bidAmount = double.MaxValue;
            for (int i = 0; i < legs.Count; i++)
            {
                RspQryHQSnapshot q = legQuotes[i];
                bool buyLeg = legs[i].Direction != '2';
                double size = legs[i].BaseSize > 0 ? legs[i].BaseSize : 1;
                ask[i] = buyLeg ? q.SalePx : q.BuyPx;
                bid[i] = buyLeg ? q.BuyPx : q.SalePx;
                last[i] = q.LastPx;
                askAmount = Math.Min(askAmount, Math.Floor((buyLeg ? q.SaleAmount : q.BuyAmount) / size));
                bidAmount = Math.Min(bidAmount, Math.Floor((buyLeg ? q.BuyAmount : q.SaleAmount) / size));
            }
            RspQryHQSnapshot result = new RspQryHQSnapshot();
            result.Code = comb.CombCode;
            result.ExchangeType = comb.ExchangeType;
            result.SalePx = Evaluate(calc, ask);
            result.BuyPx = Evaluate(calc, bid);
            result.LastPx = Evaluate(calc, last);
            result.SaleAmount = askAmount;
            result.BuyAmount = bidAmount;
            return result;
        }

        private static double Evaluate(IUserCombSpreadCalc calc, double[] p)
        {
            return calc.Calculate(p[0], p[1], p[2], p[3], p[4], p[5], p[6], p[7], p[8], p[9], p[10], p[11]);
        }
    }
}
