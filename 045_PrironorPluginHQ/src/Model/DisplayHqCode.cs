/*
 * Keeps a display copy of a quote snapshot that follows a source snapshot and flags when its last,
 * best bid or best ask price moves. The constructor or ChangeCode attaches to the source's
 * PropertyChanged and GetDisplayHQCode events and copies the snapshot's fields through LoadHqShot,
 * and RemoveSubscribe detaches those handlers. While IsLoaded is true, each change the source
 * pushes is copied onto this object by reflection. Before each copy, the three price fields are
 * compared with the value this object still holds, which sets IsLastPxChanged, IsBuyPxChanged and
 * IsSalePxChanged. Setting IsLoaded to true reloads the whole snapshot, which clears those flags
 * and restarts first-push tracking.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Plugin.HQ.Model
{
    /// <summary>
    /// 行情代码信息
    /// </summary>
    public class DisplayHqCode : RspQryHQSnapshot
    {
        /// <summary>
        /// 是否加载行情
        /// </summary>
        private bool isLoaded;

        /// <summary>
        /// 是否加载行情
        /// </summary>
        public bool IsLoaded
        {
            get { return isLoaded; }
            set
            {
                // The field is set before reloading so that pushes from the source are mirrored
                // from now on. Reloading catches up values that went stale while unloaded, because
                // HqSnapshot_PropertyChanged drops pushes when not loaded.
                isLoaded = value;
                if (isLoaded)
                {
                    LoadHqShot(hqSnapshot);
                }
                else
                {
                    // Unloading only clears the three change flags; the copied values stay as they
                    // were and stop following the source until IsLoaded is set to true again.
                    IsLastPxChanged = false;
                    IsBuyPxChanged = false;
                    IsSalePxChanged = false;
                }
            }
        }

        /// <summary>
        /// 第一次推送最新价
        /// </summary>
        private bool firstLastPx = true;

        /// <summary>
        /// 最新价发生变化
        /// </summary>
        private bool isLastPxChanged;
        /// <summary>
        /// 最新价发生变化
        /// </summary>
        public bool IsLastPxChanged
        {
            get { return isLastPxChanged; }
            set
            {
                // The equality check means PropertyChanged is raised only when the flag actually
                // flips, so repeated pushes that leave it unchanged notify nothing.
                if (isLastPxChanged != value)
                {
                    isLastPxChanged = value;
                    OnPropertyChanged("IsLastPxChanged");
                }
            }
        }

        /// <summary>
        /// First-push marker for BuyPx: while it is true, the next BuyPx push only clears it and
        /// leaves IsBuyPxChanged untouched; LoadHqShot sets it back to true.
        /// </summary>
        private bool firstBuyPx = true;

        /// <summary>
        /// 买一价发生变化
        /// </summary>
        private bool isBuyPxChanged;
        /// <summary>
        /// 买一价发生变化
        /// </summary>
        public bool IsBuyPxChanged
        {
            get { return isBuyPxChanged; }
            set
            {
                if (isBuyPxChanged != value)
                {
                    isBuyPxChanged = value;
                    OnPropertyChanged("IsBuyPxChanged");
                }
            }
        }

        /// <summary>
        /// 第一次推送卖一价
        /// </summary>
        private bool firstSalePx = true;

        /// <summary>
        /// 卖一价发生变化
        /// </summary>
        private bool isSalePxChanged;
        /// <summary>
        /// 卖一价发生变化
        /// </summary>
        public bool IsSalePxChanged
        {
            get { return isSalePxChanged; }
            set
            {
                if (isSalePxChanged != value)
                {
                    isSalePxChanged = value;
                    OnPropertyChanged("IsSalePxChanged");
                }
            }
        }

        /// <summary>
        /// 行情快照
        /// </summary>
        private RspQryHQSnapshot hqSnapshot;

        /// <summary>
        /// A null snapshot leaves the instance unattached with default values, and ChangeCode can
        /// attach one later. Otherwise the source is stored, both events are hooked and its values
        /// are copied at once.
        /// </summary>
        public DisplayHqCode(RspQryHQSnapshot shot)
        {
            if (shot != null)
            {
                hqSnapshot = shot;
                hqSnapshot.PropertyChanged += HqSnapshot_PropertyChanged;
                hqSnapshot.GetDisplayHQCode += GetDisplayHQCode;
                LoadHqShot(shot);
            }
        }

        /// <summary>
        /// 刷新代码
        /// </summary>
        /// <param name="shot"></param>
        public void ChangeCode(RspQryHQSnapshot shot)
        {
            // A null replacement is ignored, so the current source and its subscriptions stay in
            // place.
            if (shot == null) return;
            // Handlers are detached from the old source first, so it no longer pushes into this
            // object or resolves to it through GetDisplayHQCode.
            if (hqSnapshot != null)
            {
                hqSnapshot.PropertyChanged -= HqSnapshot_PropertyChanged;
                hqSnapshot.GetDisplayHQCode -= GetDisplayHQCode;
            }
            hqSnapshot = shot;
            hqSnapshot.PropertyChanged += HqSnapshot_PropertyChanged;
            hqSnapshot.GetDisplayHQCode += GetDisplayHQCode;
            // Reloading resets the change flags and first-push markers, so the new code's first
            // price pushes are not compared with the old code's prices. This runs whether or not
            // IsLoaded is true.
            LoadHqShot(shot);
        }

        /// <summary>
        /// 退订
        /// </summary>
        public void RemoveSubscribe()
        {
            // Only the event handlers are detached; the source reference is kept, so GetHQSnapshot
            // still returns it and ChangeCode can later swap in another source.
            if (hqSnapshot != null)
            {
                hqSnapshot.PropertyChanged -= HqSnapshot_PropertyChanged;
                hqSnapshot.GetDisplayHQCode -= GetDisplayHQCode;
            }
        }

        /// <summary>
        /// 获取行情快照
        /// </summary>
        /// <returns></returns>
        public RspQryHQSnapshot GetHQSnapshot()
        {
            return hqSnapshot;
        }

        /// <summary>
        /// 获取显示代码
        /// </summary>
        /// <returns></returns>
        private RspQryHQSnapshot GetDisplayHQCode()
        {
            // Handler for the source's GetDisplayHQCode event: it hands back this display copy
            // rather than the source itself.
            return this;
        }

        /// <summary>
        /// 行情推送
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        private void HqSnapshot_PropertyChanged(object obj, PropertyChangedEventArgs e)
        {
            // Pushes are dropped while not loaded; values catch up only when IsLoaded is set to
            // true and the snapshot is reloaded.
            if (isLoaded)
            {
                // Only property names found in HQPropertyInfo.HQPropertyDic are mirrored; other
                // notifications are ignored, as are entries whose property cannot be both read and
                // written.
                if (HQPropertyInfo.HQPropertyDic != null && HQPropertyInfo.HQPropertyDic.ContainsKey(e.PropertyName))
                {
                    ///找到相同的属性值，进行赋值
                    PropertyInfo propertyInfoParent = HQPropertyInfo.HQPropertyDic[e.PropertyName];
                    if (propertyInfoParent != null)
                    {
                        if (propertyInfoParent.CanRead && propertyInfoParent.CanWrite)
                        {
                            // The new value is read from the source while this object still holds
                            // the old one; the price comparisons below depend on that, so the
                            // SetValue must stay after the switch.
                            object newRowInfo = propertyInfoParent.GetValue(hqSnapshot, null);
                            switch (e.PropertyName)
                            {
                                ///最新价
                                case "LastPx":
                                    // Example: this copy holds LastPx 10.5 and the source pushes
                                    // 10.6. Past the first push, the difference of 0.1 exceeds
                                    // 1e-10, so IsLastPxChanged becomes true, and a later push of
                                    // 10.6 gives 0 and sets it back to false. The first push after
                                    // a load only clears firstLastPx, even if the price differs.
                                    // The value is unboxed as double, so the property must hold a
                                    // double.
                                    if (!firstLastPx)
                                    {
                                        IsLastPxChanged = Math.Abs(LastPx - (double)newRowInfo) > 1e-10;
                                    }
                                    else
                                    {
                                        firstLastPx = false;
                                    }
                                    break;

                                ///买一价
                                case "BuyPx":
                                    if (!firstBuyPx)
                                    {
                                        // Same rule as LastPx: the 1e-10 tolerance treats tiny
                                        // floating-point differences as no change.
                                        IsBuyPxChanged = Math.Abs(BuyPx - (double)newRowInfo) > 1e-10;
                                    }
                                    else
                                    {
                                        firstBuyPx = false;
                                    }
                                    break;

                                ///卖一价
                                case "SalePx":
                                    if (!firstSalePx)
                                    {
                                        IsSalePxChanged = Math.Abs(SalePx - (double)newRowInfo) > 1e-10;
                                    }
                                    else
                                    {
                                        firstSalePx = false;
                                    }                                    
                                    break;
                            }                            
                            // Every mirrored property is copied here, including the three prices,
                            // and for those only after their flags have been computed against the
                            // old value.
                            propertyInfoParent.SetValue(this, newRowInfo, null);                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 加载行情快照信息
        /// </summary>
        /// <param name="c"></param>
        private void LoadHqShot(RspQryHQSnapshot c)
        {
            // Copies the listed snapshot fields one by one; any inherited field not assigned here
            // keeps its previous value on this object after a reload or ChangeCode.
            Code = c.Code;
            CodeName = c.CodeName;
            UnderlyingCode = c.UnderlyingCode;
            PxChangeRate = c.PxChangeRate;
            LastPx = c.LastPx;
            BuyPx = c.BuyPx;
            SalePx = c.SalePx;
            LastAmount = c.LastAmount;
            Speed = c.Speed;
            BuyAmount = c.BuyAmount;
            SaleAmount = c.SaleAmount;
            PxChange = c.PxChange;
            BusinessAmount = c.BusinessAmount;
            BusinessBalance = c.BusinessBalance;
            HoldAmount = c.HoldAmount;
            WHouseBad = c.WHouseBad;
            PrevSettlement = c.PrevSettlement;
            Premium = c.Premium;
            PrecFunds = c.PrecFunds;
            TurnoverRatio = c.TurnoverRatio;
            OpenPx = c.OpenPx;
            HighPx = c.HighPx;
            LowPx = c.LowPx;
            PreClosePx = c.PreClosePx;
            VolRatio = c.VolRatio;
            LastAndOpenPx = c.LastAndOpenPx;
            ExchangeType = c.ExchangeType;
            MicAbbr = c.MicAbbr;
            FinanceName = c.FinanceName;
            HqLevel = c.HqLevel;
            HqTypeCode = c.HqTypeCode;
            TradeStatus = c.TradeStatus;
            ClosePx = c.ClosePx;
            AvgPx = c.AvgPx;
            WavgPx = c.WavgPx;
            BusinessCount = c.BusinessCount;
            UpPx = c.UpPx;
            DownPx = c.DownPx;
            EntrustRate = c.EntrustRate;
            TradeSection = c.TradeSection;
            MarketValue = c.MarketValue;
            CirculationValue = c.CirculationValue;
            PrevAmount = c.PrevAmount;
            AmountDelta = c.AmountDelta;
            Settlement = c.Settlement;
            PriceStep = c.PriceStep;
            WeaveType = c.WeaveType;
            DynPbRate = c.DynPbRate;
            SharesPerHand = c.SharesPerHand;
            ContractUnit = c.ContractUnit;
            ExerciseType = c.ExerciseType;
            TotalOfferqty = c.TotalOfferqty;
            TotalBidqty = c.TotalBidqty;
            TotalOfferTurnover = c.TotalOfferTurnover;
            TotalBidTurnover = c.TotalBidTurnover;
            SubType = c.SubType;
            PreDelta = c.PreDelta;
            CurrDelta = c.CurrDelta;
            UpdateTime = c.UpdateTime;
            OpenRestriction = c.OpenRestriction;
            OpenInterest = c.OpenInterest;
            PreOpenInterest = c.PreOpenInterest;
            ChangeDirection = c.ChangeDirection;
            MaxMarketAmount = c.MaxMarketAmount;
            MaxLimitedAmount = c.MaxLimitedAmount;
            CombTye = c.CombTye;
            SpOrArb = c.SpOrArb;
            Hedge = c.Hedge;
            CombCodeId = c.CombCodeId;
            ReportFlag = c.ReportFlag;
            PxCompareBase = c.PxCompareBase;
            Digits = c.Digits;
            // The bid and offer depth lists are cleared and refilled with new FiveRangeHQ objects
            // carrying EntrustCount, EntrustPx and TotalEntrustAmount, so the levels here are
            // distinct objects from the source's.
            BidGrd.Clear();
            foreach (FiveRangeHQ fiveRange in c.BidGrd)
            {
                FiveRangeHQ hq = new FiveRangeHQ();
                hq.EntrustCount = fiveRange.EntrustCount;
                hq.EntrustPx = fiveRange.EntrustPx;
                hq.TotalEntrustAmount = fiveRange.TotalEntrustAmount;
                BidGrd.Add(hq);
            }

            OfferGrp.Clear();
            foreach (FiveRangeHQ fiveRange in c.OfferGrp)
            {
                FiveRangeHQ hq = new FiveRangeHQ();
                hq.EntrustCount = fiveRange.EntrustCount;
                hq.EntrustPx = fiveRange.EntrustPx;
                hq.TotalEntrustAmount = fiveRange.TotalEntrustAmount;
                OfferGrp.Add(hq);
            }

            CurrMonth = c.CurrMonth;
            BuyOrSale = c.BuyOrSale;
            ProductType = c.ProductType;
            ExePrice = c.ExePrice;
            ExeDate = c.ExeDate;
            ExeBeginDate = c.ExeBeginDate;
            ExeEndDate = c.ExeEndDate;
            SoptExePric = c.SoptExePric;
            Eps = c.Eps;
            ActivityDegree = c.ActivityDegree;
            IntrinsicValue = c.IntrinsicValue;
            TimeValue = c.TimeValue;
            OriginalExchangeType = c.OriginalExchangeType;
            TickSize = c.TickSize;
            DeltaBusinessAmount = c.DeltaBusinessAmount;
            DeltaHoldAmount = c.DeltaHoldAmount;
            DeltaBusinessScale = c.DeltaBusinessScale;
            DataTimestamp = c.DataTimestamp;
            Amplitude = c.Amplitude;
            BusinessAmountIn = c.BusinessAmountIn;
            BusinessAmountOut = c.BusinessAmountOut;
            CirculationAmount = c.CirculationAmount;
            TotalShares = c.TotalShares;
            EntrustDiff = c.EntrustDiff;
            Bps = c.Bps;

            // Clearing the flags raises PropertyChanged only for those that were set. Resetting
            // the first-push markers makes the next push of each price a baseline rather than a
            // comparison.
            IsBuyPxChanged = false;
            IsSalePxChanged = false;
            IsLastPxChanged = false;
            firstSalePx = true;
            firstBuyPx = true;
            firstLastPx = true;
        }       
    }
}
