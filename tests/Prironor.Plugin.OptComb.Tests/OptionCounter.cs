using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.Api.TradeApi.Api;
using Prironor.Api.TradeApi.Mgr;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;

namespace Prironor.Plugin.OptComb.Tests
{
    /// <summary>
    /// The option counter of one account, as the trade interface reaches it: it keeps the account's
    /// option positions and combined positions, combines legs into a strategy position and splits it
    /// back, and answers through the callbacks it is handed. The counters that serve combinations
    /// (HS INS) are reached through a native SDK, so the test puts this one where the login puts
    /// the account's interface.
    /// </summary>
    internal class OptionCounter : ClientTradeApi
    {
        private readonly object gate = new object();
        private readonly List<RspQryHold> holds = new List<RspQryHold>();
        private readonly List<RspQryPositionCombineDetailField> combined = new List<RspQryPositionCombineDetailField>();
        private readonly List<RspQryCombActionField> actions = new List<RspQryCombActionField>();

        public readonly List<ReqCombActionInsertField> Orders = new List<ReqCombActionInsertField>();
        public readonly List<ReqQryCombVolumeField> VolumeQueries = new List<ReqQryCombVolumeField>();

        public OptionCounter(UserBase user)
        {
            User = user;
            var map = (Dictionary<string, ClientTradeApi>)typeof(ClientTradeApiMgr)
                .GetField("_apiMap", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(ClientTradeApiMgr.GetIntance());
            map[user.ApiMapKey] = this;
        }

        public void Hold(string code, string exchange, char bs, int amount)
        {
            holds.Add(new RspQryHold { FundAccount = User.AccountID, EntrustCode = code, ExchangeType = exchange, EntrustBs = bs, Hedge = '0', HoldAmount = amount, EnableAmount = amount, CurrentAmount = amount });
        }

        public override int QryHold(ReqQryField req, Action<RspQryHold, bool> callback)
        {
            List<RspQryHold> copy;
            lock (gate)
            {
                copy = holds.Select(h => h.Copy()).ToList();
            }
            for (int i = 0; i < copy.Count; i++)
            {
                callback(copy[i], i == copy.Count - 1);
            }
            return 0;
        }

        public override int ReqQryCombVolume(ReqQryCombVolumeField req, Action<RspQryCombVolumeField, bool> callback)
        {
            var rsp = new RspQryCombVolumeField { AccountID = User.AccountID, RequestID = req.RequestID, ExchangeID = req.ExchangeID, InstrumentID = req.InstrumentID, CombStrategyID = req.CombStrategyID, CombPositionID = req.CombPositionID, CombDirection = req.CombDirection };
            lock (gate)
            {
                VolumeQueries.Add(req);
                if (req.CombDirection == '1')
                {
                    var legs = Legs(req.InstrumentID);
                    rsp.MaxOrderVolumeUnit = legs == null ? 0 : legs.Min(l => l.EnableAmount);
                }
                else
                {
                    rsp.MaxOrderVolumeUnit = combined.FirstOrDefault(c => c.CombPositionID == req.CombPositionID)?.AvailablePositionVolume ?? 0;
                }
            }
            callback(rsp, true);
            return 0;
        }

        /// <summary>
        /// Direction '1' takes the volume off the legs the instrument names into a combined
        /// position; '2' gives a combined position's volume back to its legs. A request the positions do not cover is answered with an error.
        /// </summary>
        public override int ReqCombActionInsert(ReqCombActionInsertField req, Action<RspCombActionInsertField, bool> callback)
        {
            var rsp = new RspCombActionInsertField { AccountID = User.AccountID, RequestID = req.RequestID, ExchangeID = req.ExchangeID, InstrumentID = req.InstrumentID, CombStrategyID = req.CombStrategyID, CombDirection = req.CombDirection, OrderVolume = req.OrderVolume };
            int volume = (int)req.OrderVolume;
            lock (gate)
            {
                Orders.Add(req);
                var legs = Legs(req.InstrumentID);
                var position = req.CombDirection == '1' ? null : combined.FirstOrDefault(c => c.CombPositionID == req.CombPositionID);
                if (legs == null || volume < 1 || (req.CombDirection == '1' ? legs.Any(l => l.EnableAmount < volume) : position == null || position.AvailablePositionVolume < volume))
                {
                    rsp.ErrorNo = -1;
                    rsp.ErrorInfo = "position not enough";
                }
                else
                {
                    int sign = req.CombDirection == '1' ? -1 : 1;
                    foreach (var leg in legs)
                    {
                        leg.EnableAmount += sign * volume;
                        leg.HoldAmount += sign * volume;
                    }
                    if (position == null)
                    {
                        position = new RspQryPositionCombineDetailField { AccountID = User.AccountID, CombPositionID = "C" + (combined.Count + 1), ExchangeID = req.ExchangeID, InstrumentID = req.InstrumentID, CombStrategyID = req.CombStrategyID };
                        combined.Add(position);
                    }
                    position.AvailablePositionVolume -= sign * volume;
                    if (sign < 0) position.TotalCombVolume += volume; else position.TotalSplitVolume += volume;
                    rsp.CombPositionID = position.CombPositionID;
                    rsp.CombOrderSysID = (actions.Count + 1).ToString();
                    rsp.OrderStatus = '2';
                    actions.Add(new RspQryCombActionField { AccountID = User.AccountID, CombOrderSysID = rsp.CombOrderSysID, CombPositionID = position.CombPositionID, ExchangeID = req.ExchangeID, InstrumentID = req.InstrumentID, CombStrategyID = req.CombStrategyID, CombDirection = req.CombDirection, OrderVolume = volume, OrderStatus = rsp.OrderStatus });
                }
            }
            callback(rsp, true);
            return 0;
        }

        public override int ReqQryCombAction(ReqQryCombActionField req, Action<RspQryCombActionField, bool> callback)
        {
            List<RspQryCombActionField> copy;
            lock (gate)
            {
                copy = actions.Select(a => new RspQryCombActionField { AccountID = a.AccountID, CombOrderSysID = a.CombOrderSysID, CombPositionID = a.CombPositionID, ExchangeID = a.ExchangeID, InstrumentID = a.InstrumentID, CombStrategyID = a.CombStrategyID, CombDirection = a.CombDirection, OrderVolume = a.OrderVolume, OrderStatus = a.OrderStatus }).ToList();
            }
            for (int i = 0; i < copy.Count; i++)
            {
                callback(copy[i], i == copy.Count - 1);
            }
            return 0;
        }

        /// <summary>
        /// The combined positions that still hold a volume.
        /// </summary>
        public override int ReqQryPositionCombineDetail(ReqQryPositionCombineDetailField req, Action<RspQryPositionCombineDetailField, bool> callback)
        {
            List<RspQryPositionCombineDetailField> copy;
            lock (gate)
            {
                copy = combined.Where(c => c.AvailablePositionVolume > 0).Select(c => new RspQryPositionCombineDetailField { RequestID = req.RequestID, AccountID = c.AccountID, CombPositionID = c.CombPositionID, ExchangeID = c.ExchangeID, InstrumentID = c.InstrumentID, CombStrategyID = c.CombStrategyID, AvailablePositionVolume = c.AvailablePositionVolume, TotalCombVolume = c.TotalCombVolume, TotalSplitVolume = c.TotalSplitVolume }).ToList();
            }
            for (int i = 0; i < copy.Count; i++)
            {
                callback(copy[i], i == copy.Count - 1);
            }
            return 0;
        }

        public int EnableAmount(string code, char bs)
        {
            lock (gate)
            {
                return holds.First(h => h.EntrustCode == code && h.EntrustBs == bs).EnableAmount;
            }
        }

        /// <summary>
        /// The held legs that "first&amp;second" (or one code) names; null when one is not held.
        /// </summary>
        private List<RspQryHold> Legs(string instrument)
        {
            var legs = (instrument ?? "").Split('&').Select(code => holds.FirstOrDefault(h => h.EntrustCode == code)).ToList();
            return legs.Contains(null) ? null : legs;
        }
    }
}
