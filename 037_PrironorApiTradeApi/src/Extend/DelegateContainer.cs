/*
 * Keeps a thread-safe table of callbacks keyed by string request ID, hands out numeric IDs from
 * one shared counter, and converts two kinds of quote response into a common snapshot model. A
 * caller takes an ID, registers a DelegateInfo under it with AddOnReceivedCallbackHandler, and
 * later looks it up with GetOnReceivedCallbackHandler when a response for that ID arrives. By
 * default the lookup removes the entry, so each registration serves one response. The counter and
 * the callback table each have their own lock object, so making IDs never blocks callback lookups.
 */
using System.Collections;
using Ufx = Prironor.Api.Ufx.Response;
using Hq = Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Api.TradeApi.Extend
{
    public class DelegateContainer : System.IDisposable
    {
        /// <summary>
        /// Maps the ID string to a DelegateInfo; it is read and written only while holding
        /// onRecvSyncObj.
        /// </summary>
        private System.Collections.Hashtable onRecvCbQueue;
        private object onRecvSyncObj;
        /// <summary>
        /// Counter shared by GetDelegateID and GetDlgID, so the two methods draw from the same
        /// sequence and never return the same value twice in a row.
        /// </summary>
        private int delegateID;
        private object syncObj;
        private int maxDelegateID;

        /// <summary>
        /// Values below 1024 or equal to int.MaxValue are ignored without error, and the previous
        /// limit stays in place.
        /// </summary>
        public int MaxDelegateID { get => maxDelegateID; set {
                if (value >= 1024 && value < int.MaxValue)
                {
                    maxDelegateID = value;
                }
            } }

        /// <summary>
        /// The limit starts at 32767, the counter at zero and the table with a capacity of 10.
        /// </summary>
        public DelegateContainer()
        {
            maxDelegateID = 32767;
            delegateID = 0;
            onRecvCbQueue = new System.Collections.Hashtable(10);
            onRecvSyncObj = new object();
            syncObj = new object();
        }

        /// <summary>
        /// Empties the table and drops every lock object. After this the container cannot be used,
        /// because the other methods lock on or read these fields.
        /// </summary>
        public void Dispose()
        {
            if (null != onRecvCbQueue)
            {
                onRecvCbQueue.Clear();
                onRecvCbQueue = null;
            }
            if (null != onRecvSyncObj)
            {
                onRecvSyncObj = null;
            }
            if (null != syncObj)
            {
                syncObj = null;
            }
        }

        /// <summary>
        /// Returns the next counter value as a string. Wrapping happens only when the counter
        /// exactly equals MaxDelegateID, and then it restarts at 10000. With the default limit, a
        /// counter at 32767 becomes 10000 and the call returns "10001"; otherwise the next value is
        /// returned, for example 5 gives "6".
        /// </summary>
        public string GetDelegateID()
        {
            string id;

            lock (syncObj)
            {
                if (delegateID == MaxDelegateID)
                {
                    delegateID = 10000;
                }

                id = (++delegateID).ToString();
            }

            return id;
        }

        /// <summary>
        /// Same counter as GetDelegateID, but on reaching MaxDelegateID it wraps to 0. With the
        /// default limit, a counter at 32767 gives 1. Because the counter is shared, mixing both
        /// methods can produce numeric and string IDs that share a value range.
        /// </summary>
        public int GetDlgID()
        {
            int id = 0;

            lock (syncObj)
            {
                if (delegateID == MaxDelegateID)
                {
                    delegateID = 0;
                }

                id = ++delegateID;
            }

            return id;
        }

        /// <summary>
        /// A null or empty ID, or a null callback, is dropped silently. Registering an ID that
        /// already exists replaces the earlier callback rather than throwing.
        /// </summary>
        public void AddOnReceivedCallbackHandler(string delegateID, DelegateInfo callback)
        {
            lock (onRecvSyncObj)
            {
                if (!string.IsNullOrEmpty(delegateID) && callback != null)
                {
                    if (!onRecvCbQueue.Contains(delegateID))
                    {
                        onRecvCbQueue.Add(delegateID, callback);
                    }
                    else
                    {
                        onRecvCbQueue[delegateID] = callback;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the ID is not registered. When isEnd is true the entry is removed
        /// inside the same lock, so two threads cannot both receive it. Pass false to keep the
        /// callback for later responses that carry the same ID.
        /// </summary>
        public DelegateInfo GetOnReceivedCallbackHandler(string delegateID, bool isEnd = true)
        {
            lock (onRecvSyncObj)
            {
                if (onRecvCbQueue.Contains(delegateID))
                {
                    DelegateInfo info = onRecvCbQueue[delegateID] as DelegateInfo;
                    if (isEnd)
                    {
                        onRecvCbQueue.Remove(delegateID);
                    }
                    return info;
                }

                return null;
            }
        }
    }
    /// <summary>
    /// Pairs a delegate with an arbitrary state object that is stored alongside it and returned
    /// with it on lookup.
    /// </summary>
    public class DelegateInfo
    {
        private System.Delegate __callback;
        private object __param;

        public System.Delegate callback { get => __callback; set => __callback = value; }
        public object param { get => __param; set => __param = value; }

        public DelegateInfo(System.Delegate cb, object pm)
        {
            callback = cb;
            param = pm;
        }
    }

    /// <summary>
    /// Extension methods that turn quote responses into Hq.RspQryHQSnapshot, so callers handle one
    /// snapshot type whichever query produced the data.
    /// </summary>
    public static class HQTool
    {
        /// <summary>
        /// Copies the scalar fields one to one; ContractUnit is the only field that needs a cast,
        /// to double. The new snapshot shares no object with rsp.
        /// </summary>
        public static Hq.RspQryHQSnapshot HQTranstfer(this Ufx.Response.UfxRspQryHQSnapshot rsp)
        {
            Hq.RspQryHQSnapshot snap = new Hq.RspQryHQSnapshot();
            snap.CurrMonth = rsp.CurrMonth;
            snap.BuyOrSale = rsp.BuyOrSale;
            snap.ProductType = rsp.ProductType;
            snap.ExePrice = rsp.ExePrice;
            snap.SoptExePric = rsp.SoptExePric;
            snap.Eps = rsp.Eps;
            snap.ActivityDegree = rsp.ActivityDegree;
            snap.IntrinsicValue = rsp.IntrinsicValue;
            snap.TimeValue = rsp.TimeValue;
            snap.OriginalExchangeType = rsp.OriginalExchangeType;
            snap.TickSize = rsp.TickSize;
            snap.DeltaBusinessAmount = rsp.DeltaBusinessAmount;
            snap.DeltaHoldAmount = rsp.DeltaHoldAmount;
            snap.DeltaBusinessScale = rsp.DeltaBusinessScale;
            snap.DataTimestamp = rsp.DataTimestamp;
            snap.Amplitude = rsp.Amplitude;
            snap.BusinessAmountIn = rsp.BusinessAmountIn;
            snap.BusinessAmountOut = rsp.BusinessAmountOut;
            snap.CirculationAmount = rsp.CirculationAmount;
            snap.TotalShares = rsp.TotalShares;
            snap.EntrustDiff = rsp.EntrustDiff;
            snap.Bps = rsp.Bps;
            snap.Code = rsp.Code;
            snap.CodeName = rsp.CodeName;
            snap.UnderlyingCode = rsp.UnderlyingCode;
            snap.PxChangeRate = rsp.PxChangeRate;
            snap.LastPx = rsp.LastPx;
            snap.BuyPx = rsp.BuyPx;
            snap.SalePx = rsp.SalePx;
            snap.LastAmount = rsp.LastAmount;
            snap.Speed = rsp.Speed;
            snap.BuyAmount = rsp.BuyAmount;
            snap.SaleAmount = rsp.SaleAmount;
            snap.PxChange = rsp.PxChange;
            snap.BusinessAmount = rsp.BusinessAmount;
            snap.BusinessBalance = rsp.BusinessBalance;
            snap.HoldAmount = rsp.HoldAmount;
            snap.WHouseBad = rsp.WHouseBad;
            snap.PrevSettlement = rsp.PrevSettlement;
            snap.Premium = rsp.Premium;
            snap.PrecFunds = rsp.PrecFunds;
            snap.TurnoverRatio = rsp.TurnoverRatio;
            snap.OpenPx = rsp.OpenPx;
            snap.HighPx = rsp.HighPx;
            snap.LowPx = rsp.LowPx;
            snap.PreClosePx = rsp.PreClosePx;
            snap.VolRatio = rsp.VolRatio;
            snap.LastAndOpenPx = rsp.LastAndOpenPx;
            snap.ExchangeType = rsp.ExchangeType;
            snap.MicAbbr = rsp.MicAbbr;
            snap.FinanceName = rsp.FinanceName;
            snap.HqLevel = rsp.HqLevel;
            snap.HqTypeCode = rsp.HqTypeCode;
            snap.TradeStatus = rsp.TradeStatus;
            snap.ClosePx = rsp.ClosePx;
            snap.AvgPx = rsp.AvgPx;
            snap.WavgPx = rsp.WavgPx;
            snap.BusinessCount = rsp.BusinessCount;
            snap.UpPx = rsp.UpPx;
            snap.DownPx = rsp.DownPx;
            snap.EntrustRate = rsp.EntrustRate;
            snap.TradeSection = rsp.TradeSection;
            snap.MarketValue = rsp.MarketValue;
            snap.CirculationValue = rsp.CirculationValue;
            snap.PrevAmount = rsp.PrevAmount;
            snap.AmountDelta = rsp.AmountDelta;
            snap.Settlement = rsp.Settlement;
            snap.PriceStep = rsp.PriceStep;
            snap.WeaveType = rsp.WeaveType;
            snap.DynPbRate = rsp.DynPbRate;
            snap.ContractUnit = (double)rsp.ContractUnit;
            snap.ExerciseType = rsp.ExerciseType;
            snap.TotalOfferqty = rsp.TotalOfferqty;
            snap.TotalBidqty = rsp.TotalBidqty;
            snap.TotalOfferTurnover = rsp.TotalOfferTurnover;
            snap.TotalBidTurnover = rsp.TotalBidTurnover;
            snap.SubType = rsp.SubType;
            snap.PreDelta = rsp.PreDelta;
            snap.CurrDelta = rsp.CurrDelta;
            snap.UpdateTime = rsp.UpdateTime;
            snap.OpenRestriction = rsp.OpenRestriction;
            snap.OpenInterest = rsp.OpenInterest;
            snap.PreOpenInterest = rsp.PreOpenInterest;
            snap.ChangeDirection = rsp.ChangeDirection;
            snap.MaxMarketAmount = rsp.MaxMarketAmount;
            snap.MaxLimitedAmount = rsp.MaxLimitedAmount;
            snap.CombTye = rsp.CombTye;
            snap.SpOrArb = rsp.SpOrArb;
            snap.Hedge = rsp.Hedge;
            snap.CombCodeId = rsp.CombCodeId;
            snap.ReportFlag = rsp.ReportFlag;

            // Each bid and offer level is rebuilt with only EntrustCount and EntrustPx copied, in
            // source order; TotalEntrustAmount is left at its default.
            foreach (var item in rsp.BidGrd)
            {
                Hq.FiveRangeHQ fhq = new Hq.FiveRangeHQ();
                fhq.EntrustCount = item.EntrustCount;
                fhq.EntrustPx = item.EntrustPx;
                snap.BidGrd.Add(fhq);
            }

            foreach (var item in rsp.OfferGrp)
            {
                Hq.FiveRangeHQ fhq = new Hq.FiveRangeHQ();
                fhq.EntrustCount = item.EntrustCount;
                fhq.EntrustPx = item.EntrustPx;
                snap.OfferGrp.Add(fhq);
            }

            return snap;
        }

        /// <summary>
        /// Fills only the price, volume, name and best-quote fields; the rest keep their defaults.
        /// PreClosePx is taken from ClosePrice. Amounts are cast to uint, so the top-of-book
        /// BuyAmount and SaleAmount equal the first entries of the level lists.
        /// </summary>
        public static Hq.RspQryHQSnapshot HQTranstfer(this Ufx.Response.Rsp400 rsp)
        {
            Hq.RspQryHQSnapshot snap = new Hq.RspQryHQSnapshot()
            {
                LastPx = rsp.LastPrice,
                OpenPx = rsp.OpenPrice,
                PreClosePx = rsp.ClosePrice,
                HighPx = rsp.HighPrice,
                LowPx = rsp.LowPrice,
                BusinessBalance = rsp.BusinessBalance,
                BusinessAmount = (double)rsp.BusinessAmount,
                Code = rsp.StockCode,
                CodeName = rsp.StockName,
                ProductType = '6',//股票
                BuyPx = rsp.BuyPrice1,
                BuyAmount = (uint)rsp.BuyAmount1,
                SalePx = rsp.SalePrice1,
                SaleAmount = (uint)rsp.SaleAmount1,
            };
            // Five bid levels are added in order 1 to 5. Each level stores the same amount in both
            // EntrustCount and TotalEntrustAmount.
            Hq.FiveRangeHQ range = new Hq.FiveRangeHQ();
            range.EntrustCount = (uint)rsp.BuyAmount1;
            range.EntrustPx = rsp.BuyPrice1;
            range.TotalEntrustAmount = (uint)rsp.BuyAmount1;
            snap.BidGrd.Add(range);

            Hq.FiveRangeHQ range2 = new Hq.FiveRangeHQ();
            range2.EntrustCount = (uint)rsp.BuyAmount2;
            range2.EntrustPx = rsp.BuyPrice2;
            range2.TotalEntrustAmount = (uint)rsp.BuyAmount2;
            snap.BidGrd.Add(range2);

            Hq.FiveRangeHQ range3 = new Hq.FiveRangeHQ();
            range3.EntrustCount = (uint)rsp.BuyAmount3;
            range3.EntrustPx = rsp.BuyPrice3;
            range3.TotalEntrustAmount = (uint)rsp.BuyAmount3;
            snap.BidGrd.Add(range3);

            Hq.FiveRangeHQ range4 = new Hq.FiveRangeHQ();
            range4.EntrustCount = (uint)rsp.BuyAmount4;
            range4.EntrustPx = rsp.BuyPrice4;
            range4.TotalEntrustAmount = (uint)rsp.BuyAmount4;
            snap.BidGrd.Add(range4);

            Hq.FiveRangeHQ range5 = new Hq.FiveRangeHQ();
            range5.EntrustCount = (uint)rsp.BuyAmount5;
            range5.EntrustPx = rsp.BuyPrice5;
            range5.TotalEntrustAmount = (uint)rsp.BuyAmount5;
            snap.BidGrd.Add(range5);

            // The offer side follows the same pattern: sale levels 1 to 5 go into OfferGrp.
            Hq.FiveRangeHQ range6 = new Hq.FiveRangeHQ();
            range6.EntrustCount = (uint)rsp.SaleAmount1;
            range6.EntrustPx = rsp.SalePrice1;
            range6.TotalEntrustAmount = (uint)rsp.SaleAmount1;
            snap.OfferGrp.Add(range6);

            Hq.FiveRangeHQ range7 = new Hq.FiveRangeHQ();
            range7.EntrustCount = (uint)rsp.SaleAmount2;
            range7.EntrustPx = rsp.SalePrice2;
            range7.TotalEntrustAmount = (uint)rsp.SaleAmount2;
            snap.OfferGrp.Add(range7);

            Hq.FiveRangeHQ range8 = new Hq.FiveRangeHQ();
            range8.EntrustCount = (uint)rsp.SaleAmount3;
            range8.EntrustPx = rsp.SalePrice3;
            range8.TotalEntrustAmount = (uint)rsp.SaleAmount3;
            snap.OfferGrp.Add(range8);

            Hq.FiveRangeHQ range9 = new Hq.FiveRangeHQ();
            range9.EntrustCount = (uint)rsp.SaleAmount4;
            range9.EntrustPx = rsp.SalePrice4;
            range9.TotalEntrustAmount = (uint)rsp.SaleAmount4;
            snap.OfferGrp.Add(range9);

            Hq.FiveRangeHQ range10 = new Hq.FiveRangeHQ();
            range10.EntrustCount = (uint)rsp.SaleAmount5;
            range10.EntrustPx = rsp.SalePrice5;
            range10.TotalEntrustAmount = (uint)rsp.SaleAmount5;
            snap.OfferGrp.Add(range10);

            return snap;
        }
    }
}
