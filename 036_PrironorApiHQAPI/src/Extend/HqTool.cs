/*
 * Converts three kinds of market-quote records into the shared RspQryHQSnapshot model. Two
 * HQTranstfer extension overloads handle the UFX snapshot reply and the Push11 push message.
 * ConvertFromQuoteShot maps a QuoteSnapshot, casting numeric types, shortening the exchange code
 * and turning hand counts into share counts for some markets. The methods share no state; each
 * builds and returns a new snapshot. Only ConvertFromQuoteShot catches exceptions, logging them
 * and returning whatever it had filled in so far.
 */
using System;

using Prironor.DataModel.Hq.Rsponse;
using Prironor.Api.Ufx.Response;
using Prironor.Common.Extend;

namespace Prironor.Api.HQAPI.Extend
{
    /// <summary>
    /// Stateless helpers, so they can be called from any thread as long as the inputs are not
    /// changed during a call.
    /// </summary>
    public static class HqTool
    {
        /// <summary>
        /// 进行数据格式转换
        /// </summary>
        /// <param name="rsp"></param>
        /// <returns></returns>
        public static RspQryHQSnapshot HQTranstfer(this UfxRspQryHQSnapshot rsp)
        {
            // Copies the UFX reply almost field for field, since both models use the same field
            // names. The only derived value is BusiType, and the depth levels are rebuilt as
            // FiveRangeHQ objects.
            var r = new RspQryHQSnapshot();

            r.CurrMonth = rsp.CurrMonth;

            //证券类型 期权用到
            r.BuyOrSale = rsp.BuyOrSale;
            // ProductType '1' sets BusiType to BusiFutu and '2' sets it to BusiFopt. Any other
            // value leaves BusiType as the new snapshot was created.
            r.ProductType = rsp.ProductType;

            //这个没有证券分类 
            //只有证券类型
            if (r.ProductType == '1')
            {
                r.BusiType = DataModel.Common.BusiType.BusiFutu;
            }
            if (r.ProductType == '2')
            {
                r.BusiType = DataModel.Common.BusiType.BusiFopt;
            }

            r.ExePrice = rsp.ExePrice;
            r.SoptExePric = rsp.SoptExePric;
            r.Eps = rsp.Eps;
            r.ActivityDegree = rsp.ActivityDegree;
            r.IntrinsicValue = rsp.IntrinsicValue;
            r.TimeValue = rsp.TimeValue;
            r.OriginalExchangeType = rsp.OriginalExchangeType;
            r.TickSize = rsp.TickSize;
            r.DeltaBusinessAmount = rsp.DeltaBusinessAmount;
            r.DeltaHoldAmount = rsp.DeltaHoldAmount;
            r.DeltaBusinessScale = rsp.DeltaBusinessScale;
            r.DataTimestamp = rsp.DataTimestamp;
            r.Amplitude = rsp.Amplitude;
            r.BusinessAmountIn = rsp.BusinessAmountIn;
            r.BusinessAmountOut = rsp.BusinessAmountOut;
            r.CirculationAmount = rsp.CirculationAmount;
            r.TotalShares = rsp.TotalShares;
            r.EntrustDiff = rsp.EntrustDiff;
            r.Bps = rsp.Bps;
            r.Code = rsp.Code;
            r.CodeName = rsp.CodeName;
            r.UnderlyingCode = rsp.UnderlyingCode;
            r.PxChangeRate = rsp.PxChangeRate;
            r.LastPx = rsp.LastPx;
            r.BuyPx = rsp.BuyPx;
            r.SalePx = rsp.SalePx;
            r.LastAmount = rsp.LastAmount;
            r.Speed = rsp.Speed;
            r.BuyAmount = rsp.BuyAmount;
            r.SaleAmount = rsp.SaleAmount;
            r.PxChange = rsp.PxChange;
            r.BusinessAmount = rsp.BusinessAmount;
            r.BusinessBalance = rsp.BusinessBalance;
            r.HoldAmount = rsp.HoldAmount;
            r.WHouseBad = rsp.WHouseBad;
            r.PrevSettlement = rsp.PrevSettlement;
            r.Premium = rsp.Premium;
            r.PrecFunds = rsp.PrecFunds;
            r.TurnoverRatio = rsp.TurnoverRatio;
            r.OpenPx = rsp.OpenPx;
            r.HighPx = rsp.HighPx;
            r.LowPx = rsp.LowPx;
            r.PreClosePx = rsp.PreClosePx;
            r.VolRatio = rsp.VolRatio;
            r.LastAndOpenPx = rsp.LastAndOpenPx;
            r.ExchangeType = rsp.ExchangeType;
            r.MicAbbr = rsp.MicAbbr;
            r.FinanceName = rsp.FinanceName;
            r.HqLevel = rsp.HqLevel;
            r.HqTypeCode = rsp.HqTypeCode;
            r.TradeStatus = rsp.TradeStatus;
            r.ClosePx = rsp.ClosePx;
            r.AvgPx = rsp.AvgPx;
            r.WavgPx = rsp.WavgPx;
            r.BusinessCount = rsp.BusinessCount;
            r.UpPx = rsp.UpPx;
            r.DownPx = rsp.DownPx;
            r.EntrustRate = rsp.EntrustRate;
            r.TradeSection = rsp.TradeSection;
            r.MarketValue = rsp.MarketValue;
            r.CirculationValue = rsp.CirculationValue;
            r.PrevAmount = rsp.PrevAmount;
            r.AmountDelta = rsp.AmountDelta;
            r.Settlement = rsp.Settlement;
            r.PriceStep = rsp.PriceStep;
            r.WeaveType = rsp.WeaveType;
            r.DynPbRate = rsp.DynPbRate;
            r.ContractUnit = rsp.ContractUnit;
            r.ExerciseType = rsp.ExerciseType;
            r.TotalOfferqty = rsp.TotalOfferqty;
            r.TotalBidqty = rsp.TotalBidqty;

            r.TotalOfferTurnover = rsp.TotalOfferTurnover;
            r.TotalBidTurnover = rsp.TotalBidTurnover;
            r.SubType = rsp.SubType;
            r.PreDelta = rsp.PreDelta;
            r.CurrDelta = rsp.CurrDelta;
            r.UpdateTime = rsp.UpdateTime;
            r.OpenRestriction = rsp.OpenRestriction;
            r.OpenInterest = rsp.OpenInterest;
            r.PreOpenInterest = rsp.PreOpenInterest;
            r.ChangeDirection = rsp.ChangeDirection;
            r.MaxMarketAmount = rsp.MaxMarketAmount;
            r.MaxLimitedAmount = rsp.MaxLimitedAmount;
            r.CombTye = rsp.CombTye;
            r.SpOrArb = rsp.SpOrArb;
            r.Hedge = rsp.Hedge;
            r.CombCodeId = rsp.CombCodeId;
            r.ReportFlag = rsp.ReportFlag;

            // Bid levels are copied in source order with only EntrustCount and EntrustPx. Unlike
            // the other two converters, TotalEntrustAmount is not filled. The Add calls rely on
            // the RspQryHQSnapshot constructor creating the BidGrd and OfferGrp lists.
            foreach (var ele in rsp.BidGrd)
            {
                var fiv = new FiveRangeHQ();
                fiv.EntrustCount = ele.EntrustCount;
                fiv.EntrustPx = ele.EntrustPx;
                r.BidGrd.Add(fiv);
            }

            // Ask levels are copied the same way as the bids, keeping their order and count.
            foreach (var ele in rsp.OfferGrp)
            {
                var fiv = new FiveRangeHQ();
                fiv.EntrustCount = ele.EntrustCount;
                fiv.EntrustPx = ele.EntrustPx;
                r.OfferGrp.Add(fiv);
            }

            return r;
        }

        /// <summary>
        /// Maps the Push11 push message, which carries only prices, volumes, trading status and
        /// code. Every other snapshot field keeps its initial value.
        /// </summary>
        public static RspQryHQSnapshot HQTranstfer(this Prironor.Api.Ufx.Response.Push11 rsp)
        {
            // ProductType is fixed at '6' for every push message. Best bid and ask come from index
            // 0 of the price and volume arrays. The loops below index 0 to 4, so each of the four
            // arrays must hold at least five entries, or an exception leaves this method uncaught.
            var r = new RspQryHQSnapshot
            {
                ProductType = '6',

                TradeSection = (int)rsp.ExStatus,

                LastPx = rsp.LatestPrice,

                PreClosePx = rsp.YdClosePrice,

                HighPx = rsp.HighPrice,

                LowPx = rsp.LowPrice,

                BusinessBalance = rsp.BusinessBalance,

                BusinessAmount = rsp.BusinessAmount,

                ExchangeType = rsp.ExchangeType,
                Code = rsp.Code,

                BuyPx = rsp.BuyPrice[0],
                BuyAmount = (uint)rsp.BuyVolume[0],
                SalePx = rsp.SellPrice[0],
                SaleAmount = (uint)rsp.SellVolume[0]
            };

            //如果不给其他字段，那么买卖盘上机计算有可能为0 未处理应答之前先添加进去进行测试
            for (int i = 0; i < 5; i++)
            {
                // Each level's volume fills both EntrustCount and TotalEntrustAmount. For example,
                // BuyVolume[2] = 300 gives 300 in both fields of the third bid level.
                var spx = new FiveRangeHQ
                {
                    EntrustCount = (uint)rsp.BuyVolume[i],
                    EntrustPx = rsp.BuyPrice[i],
                    TotalEntrustAmount = (ulong)(uint)rsp.BuyVolume[i]
                };
                r.BidGrd.Add(spx);
            }
            // Ask side mirrors the bid loop. Index 0 is the best ask and appears first in
            // OfferGrp.
            for (int i = 0; i < 5; i++)
            {
                var bpx = new FiveRangeHQ
                {
                    EntrustCount = (uint)rsp.SellVolume[i],
                    EntrustPx = rsp.SellPrice[i],
                    TotalEntrustAmount = (ulong)(uint)rsp.SellVolume[i]
                };
                r.OfferGrp.Add(bpx);
            }
            return r;
        }

        /// <summary>
        /// Not an extension method; callers pass the QuoteSnapshot explicitly. ProdCode and
        /// MarketCode are read through a cast to QuoteCode.
        /// </summary>
        public static RspQryHQSnapshot ConvertFromQuoteShot(QUABERIX.Common.Models.QuoteSnapshot quoteShot)
        {
            var hqSnapshot = new RspQryHQSnapshot();
            // The whole mapping sits in one try block. If any conversion throws, later assignments
            // are skipped and the partly filled snapshot is still returned.
            try
            {
                // CurrentAmount becomes the volume delta. AmountDelta feeds both DeltaHoldAmount
                // here and AmountDelta further down.
                hqSnapshot.DeltaBusinessAmount = (ulong)quoteShot.CurrentAmount;
                hqSnapshot.DeltaHoldAmount = quoteShot.AmountDelta;
                hqSnapshot.Code = ((QUABERIX.Common.Models.QuoteCode)(quoteShot)).ProdCode;
                hqSnapshot.CodeName = quoteShot.Name;
                // H5TypeToSelf converts the market code into this program's exchange string. That
                // string is saved and possibly shortened near the end of the method.
                hqSnapshot.ExchangeType = ((QUABERIX.Common.Models.QuoteCode)(quoteShot)).MarketCode.H5TypeToSelf();
                hqSnapshot.TradeStatus = quoteShot.TradeStatus.ToString();
                hqSnapshot.PreClosePx = Convert.ToDouble(quoteShot.PreClose);
                hqSnapshot.OpenPx = Convert.ToDouble(quoteShot.OpenPrice);
                hqSnapshot.LastPx = Convert.ToDouble(quoteShot.LastPrice);
                hqSnapshot.HighPx = Convert.ToDouble(quoteShot.HighPrice);
                hqSnapshot.LowPx = Convert.ToDouble(quoteShot.LowPrice);
                hqSnapshot.Bps = (double)quoteShot.BPS;
                hqSnapshot.EntrustDiff = (long)quoteShot.EntrustDiff;
                hqSnapshot.Amplitude = (double)quoteShot.Amplitude;
                hqSnapshot.TotalShares = (ulong)quoteShot.TotalShares;
                hqSnapshot.CirculationAmount = (long)quoteShot.CirculationShares;//int64
                hqSnapshot.BusinessAmountIn = (ulong)quoteShot.InAmount;
                hqSnapshot.BusinessAmountOut = (ulong)quoteShot.OutAmount;
                hqSnapshot.ClosePx = (double)quoteShot.ClosePrice;
                hqSnapshot.DataTimestamp = (uint)quoteShot.TimeStamp;
                hqSnapshot.AvgPx = (double)quoteShot.AvgPrice;
                hqSnapshot.WavgPx = Convert.ToDouble(quoteShot.WAvgPrice);
                // TotalAmount fills both BusinessCount and BusinessAmount. BusinessAmount may be
                // scaled by SharesPerHand later.
                hqSnapshot.BusinessCount = (uint)quoteShot.TotalAmount;
                hqSnapshot.BusinessAmount = (uint)quoteShot.TotalAmount;
                hqSnapshot.BusinessBalance = Convert.ToDouble(quoteShot.TotalBalance);
                hqSnapshot.UpPx = Convert.ToDouble(quoteShot.UpPrice);
                hqSnapshot.DownPx = Convert.ToDouble(quoteShot.DownPrice);
                hqSnapshot.EntrustRate = Convert.ToDouble(quoteShot.EntrustRate);
                hqSnapshot.PxChange = Convert.ToDouble(quoteShot.Change);
                hqSnapshot.PxChangeRate = Convert.ToDouble(quoteShot.ChangePct);
                hqSnapshot.MarketValue = (long)quoteShot.MarketValue;
                hqSnapshot.VolRatio = Convert.ToDouble(quoteShot.VolRatio);
                hqSnapshot.TurnoverRatio = Convert.ToDouble(quoteShot.TurnoverRatio);
                hqSnapshot.HoldAmount = quoteShot.Position;
                hqSnapshot.AmountDelta = quoteShot.AmountDelta;
                hqSnapshot.PrevSettlement = Convert.ToDouble(quoteShot.PreSettlementPrice);
                hqSnapshot.Settlement = (double)quoteShot.SettlementPrice;
                hqSnapshot.DynPbRate = (int)quoteShot.PB;
                hqSnapshot.PeRate = Convert.ToDouble(quoteShot.PE);
                hqSnapshot.TickSize = Convert.ToDouble(quoteShot.TickSize);
                hqSnapshot.CirculationValue = (long)quoteShot.CirculationValue;
                hqSnapshot.ContractUnit = (uint)quoteShot.ContractUnit;
                hqSnapshot.ExerciseType = quoteShot.ExerciseType;
                hqSnapshot.TotalOfferqty = (long)quoteShot.TotalOffer;
                hqSnapshot.TotalBidqty = (long)quoteShot.TotalBid;
                hqSnapshot.Speed = Convert.ToDouble(quoteShot.ChangePctMin5);
                // PrevAmount is not assigned anywhere in this method, so the difference is taken
                // against its initial value.
                hqSnapshot.WHouseBad = hqSnapshot.HoldAmount - hqSnapshot.PrevAmount;

                // These three values have no source in QuoteSnapshot and are set to the marker
                // returned by GetUnKnown.
                hqSnapshot.TimeValue = DataModel.Define.Func.GetUnKnown(); // 缺参数
                hqSnapshot.IntrinsicValue = DataModel.Define.Func.GetUnKnown();// 缺参数
                hqSnapshot.ActivityDegree = DataModel.Define.Func.GetUnKnown(); // 缺参数

                hqSnapshot.Eps = (double)quoteShot.EPS;

                hqSnapshot.BuyPx = Convert.ToDouble(quoteShot.BuyPrice);
                hqSnapshot.SalePx = Convert.ToDouble(quoteShot.SellPrice);
                // Buy and sell sizes are taken as they come here. For the markets checked below,
                // they are replaced by share counts.
                hqSnapshot.BuyAmount = Convert.ToDouble(quoteShot.BuySize);
                hqSnapshot.SaleAmount = Convert.ToDouble(quoteShot.SellSize);

                // Every level in BidInfos is added, so the depth count follows the source rather
                // than a fixed five. Amount fills both EntrustCount and TotalEntrustAmount.
                foreach (var bidInfo in quoteShot.BidInfos)
                {
                    var fiv = new FiveRangeHQ();
                    fiv.EntrustPx = Convert.ToDouble(bidInfo.Price);
                    fiv.EntrustCount = (uint)bidInfo.Amount;
                    fiv.TotalEntrustAmount = (ulong)bidInfo.Amount;
                    hqSnapshot.BidGrd.Add(fiv);
                }

                // Offer levels mirror the bid loop and keep the order of OfferInfos.
                foreach (var bidInfo in quoteShot.OfferInfos)
                {
                    var fiv = new FiveRangeHQ();
                    fiv.EntrustCount = (uint)bidInfo.Amount;
                    fiv.EntrustPx = Convert.ToDouble(bidInfo.Price);
                    fiv.TotalEntrustAmount = (ulong)bidInfo.Amount;
                    hqSnapshot.OfferGrp.Add(fiv);
                }

                // Must run before the trim on the next line; otherwise the full code is lost.
                hqSnapshot.OriginalExchangeType = hqSnapshot.ExchangeType;//后面取交易所时有需要原始的 现原始保存
                // Keeps only the first four characters. For example, "ABCDEF" becomes "ABCD",
                // while a code of four or fewer characters stays as it is. A null code throws here
                // and is handled by the catch block.
                hqSnapshot.ExchangeType = hqSnapshot.ExchangeType.Length > 4 ? hqSnapshot.ExchangeType.Substring(0, 4) : hqSnapshot.ExchangeType;//老版H5为长度为4的交易所
                // The comparison uses the shortened code, so any original code whose first four
                // characters match a listed market also takes this branch.
                if (hqSnapshot.ExchangeType == "NEEQ"//兼容新三板
                    || hqSnapshot.ExchangeType == DataModel.Define.Market.ExtendFund)//延长
                {
                    hqSnapshot.BusinessAmount = hqSnapshot.BusinessAmount * quoteShot.SharesPerHand;
                    hqSnapshot.BuyAmount = Convert.ToDouble(quoteShot.BuySize * quoteShot.SharesPerHand);
                    hqSnapshot.SaleAmount = Convert.ToDouble(quoteShot.SellSize * quoteShot.SharesPerHand);
                }
            }
            catch (Exception ex)
            {
                // Logs the product code, message and stack trace under the "HqTool" tag. No
                // exception reaches the caller.
                Prironor.Log.NLogger.LogSysError("在转换行情数据时出错 " + ((QUABERIX.Common.Models.QuoteCode)(quoteShot)).ProdCode + " " + ex.Message + " " + ex.StackTrace, "HqTool");
            }
            // Returned on both success and failure, so callers cannot tell from the result alone
            // whether every field was converted.
            return hqSnapshot;
        }
    }
}
