using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;

namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// Turns the client core's records into the screens' records and back.
    /// </summary>
    public static class ResearchConvert
    {
        /// <summary>
        /// Starts from the clock, so that the ids of an earlier run, saved with its orders, are
        /// not handed out again.
        /// </summary>
        private static int reqId = (int)(DateTime.Now.Ticks / TimeSpan.TicksPerSecond % 1000000) * 1000;

        /// <summary>
        /// A new request id on every read.
        /// </summary>
        public static int ReqID
        {
            get { return Interlocked.Increment(ref reqId); }
        }

        /// <summary>
        /// The online account of the kind (BusiSopt options, BusiSecu stocks): the one the screens
        /// chose, else the first; null while none is online.
        /// </summary>
        public static UserBase getCurrentOptionOrStockUserBase(BusiType busiType)
        {
            List<UserBase> users = ClientService.GetInstance().GetAllLoginUser()
                .Where(u => u.BusiType == busiType && u.Stauts == UserStatus.StatusOnline).ToList();
            string chosen = CommonFields.OperatorNo(busiType);
            return users.FirstOrDefault(u => u.AccountID == chosen) ?? users.FirstOrDefault();
        }

        public static CommonEntrustTable ConvertToEntrustTable(RspQryOrder order)
        {
            RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(order.EntrustCode);
            return new CommonEntrustTable
            {
                FundAccount = order.FundAccount,
                EntrustNo = order.EntrustNo,
                EntrustReference = order.EntrustReference,
                OptionCode = order.EntrustCode,
                OptionName = string.IsNullOrEmpty(order.CodeName) ? hq?.CodeName : order.CodeName,
                ExchangeType = order.ExchangeType,
                EntrustBs = order.EntrustBs,
                EntrustOc = ToOc(order.EntrustKp),
                EntrustType = hq == null ? ' ' : ToCallPut(hq.OptionsType),
                CoveredFlag = ' ',
                EntrustStatus = order.EntrustStatus,
                WithdrawFlag = order.WithdrawAmount > 0 ? '1' : '0',
                EntrustAmount = order.EntrustAmount,
                BusinessAmount = order.BusinessAmount,
                OptEntrustPrice = order.EntrustPrice,
                OptBusinessPrice = order.BusinessPrice,
                EntrustTime = order.EntrustTime
            };
        }

        public static CommonDealTable ConvertToDealTable(RspQryBusiness business)
        {
            return new CommonDealTable
            {
                FundAccount = business.FundAccount,
                BusinessId = business.BusinessId,
                EntrustNo = business.EntrustNo,
                EntrustReference = business.EntrustReference,
                OptionCode = business.EntrustCode,
                OptionName = business.CodeName,
                ExchangeType = business.ExchangeType,
                EntrustBs = business.EntrustBs,
                EntrustOc = ToOc(business.EntrustKp),
                CoveredFlag = ' ',
                EntrustAmount = business.EntrustAmount,
                BusinessAmount = business.BusinessAmount,
                OptEntrustPrice = business.EntrustPrice,
                OptBusinessPrice = business.BusinessPrice,
                BusinessBalance = business.BusinessBalance,
                EntrustTime = business.BusinessTime,
                BusinessTime = business.BusinessTime
            };
        }

        /// <summary>
        /// Null for a hold without a code. Greeks are the contract's times the amount, negative
        /// for an obligation.
        /// </summary>
        public static CommonHoldTable ConvertToHoldTable(RspQryHold hold)
        {
            if (hold == null || string.IsNullOrEmpty(hold.EntrustCode))
            {
                return null;
            }
            RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode);
            char holdType = ToHoldType(hold);
            double sign = holdType == '0' ? hold.HoldAmount : -hold.HoldAmount;
            return new CommonHoldTable
            {
                FundAccount = hold.FundAccount,
                OptionCode = hold.EntrustCode,
                OptionName = string.IsNullOrEmpty(hold.CodeName) ? hq?.CodeName : hold.CodeName,
                StockCode = string.IsNullOrEmpty(hold.UnderlyingCode) ? hq?.UnderlyingCode : hold.UnderlyingCode,
                ExchangeType = hold.ExchangeType,
                OptionType = hq == null ? ToCallPut(hold.OptionType) : ToCallPut(hq.OptionsType),
                OptholdType = holdType,
                HoldAmount = hold.HoldAmount,
                EnableAmount = hold.EnableAmount,
                OptCostPrice = hold.CostPrice,
                OptLastPrice = hq == null || hq.LastPx == 0 ? hold.LastPrice : hq.LastPx,
                MarketValue = hold.MarketValue,
                IncomeBalance = hold.IncomeBalance,
                DutyUsedBail = hold.HoldMargin,
                Delta = hq == null ? 0 : hq.Delta * sign,
                Gamma = hq == null ? 0 : hq.Gamma * sign,
                Theta = hq == null ? 0 : hq.Theta * sign,
                Vega = hq == null ? 0 : hq.Vega * sign,
                Rho = hq == null ? 0 : hq.Rho * sign,
                TimeValue = hq == null ? 0 : hq.ValueTime,
                ExerciseDate = hq == null ? 0 : hq.ExeEndDate
            };
        }

        public static List<CommonHoldInfo> ConvertToHoldInfos(List<RspQryHold> holds)
        {
            return holds.Where(h => h != null && !string.IsNullOrEmpty(h.EntrustCode)).Select(h => new CommonHoldInfo
            {
                OptionCode = h.EntrustCode,
                OptholdType = ToHoldType(h),
                HoldAmount = h.HoldAmount,
                EnableAmount = h.EnableAmount
            }).ToList();
        }

        public static CommonMarketInfo ConvertToMarketInfo(RspQryHQSnapshot hq)
        {
            return new CommonMarketInfo
            {
                OptionCode = hq.Code,
                StockCode = hq.UnderlyingCode,
                OptionType = ToCallPut(hq.OptionsType),
                ExercisePrice = hq.ExePrice,
                AmountPerHand = hq.ContractUnit,
                LastPrice = hq.LastPx,
                PreSquarePrice = hq.PrevSettlement,
                RiseAndFallValue = hq.PxChange,
                RiseAndFallRange = hq.PxChangeRate,
                BuyPrice1 = Price(hq.BidGrd, 0, hq.BuyPx),
                BuyPrice2 = Price(hq.BidGrd, 1, 0),
                BuyPrice3 = Price(hq.BidGrd, 2, 0),
                BuyPrice4 = Price(hq.BidGrd, 3, 0),
                BuyPrice5 = Price(hq.BidGrd, 4, 0),
                BuyAmount1 = Amount(hq.BidGrd, 0, hq.BuyAmount),
                BuyAmount2 = Amount(hq.BidGrd, 1, 0),
                BuyAmount3 = Amount(hq.BidGrd, 2, 0),
                BuyAmount4 = Amount(hq.BidGrd, 3, 0),
                BuyAmount5 = Amount(hq.BidGrd, 4, 0),
                SalePrice1 = Price(hq.OfferGrp, 0, hq.SalePx),
                SalePrice2 = Price(hq.OfferGrp, 1, 0),
                SalePrice3 = Price(hq.OfferGrp, 2, 0),
                SalePrice4 = Price(hq.OfferGrp, 3, 0),
                SalePrice5 = Price(hq.OfferGrp, 4, 0),
                SaleAmount1 = Amount(hq.OfferGrp, 0, hq.SaleAmount),
                SaleAmount2 = Amount(hq.OfferGrp, 1, 0),
                SaleAmount3 = Amount(hq.OfferGrp, 2, 0),
                SaleAmount4 = Amount(hq.OfferGrp, 3, 0),
                SaleAmount5 = Amount(hq.OfferGrp, 4, 0),
                delta = hq.Delta.ToString("0.0000"),
                gamma = hq.Gamma.ToString("0.0000"),
                theta = hq.Theta.ToString("0.0000"),
                vega = hq.Vega.ToString("0.0000"),
                rho = hq.Rho.ToString("0.0000"),
                yinBo = hq.IV.ToString("0.0000")
            };
        }

        public static CommonSecMarketInfo ConvertToSecMarketInfo(RspQryHQSnapshot hq)
        {
            return new CommonSecMarketInfo
            {
                stock_code = hq.Code,
                stock_name = hq.CodeName,
                exchange_type = hq.ExchangeType,
                last_price = hq.LastPx.ToString(),
                close_price = hq.PreClosePx.ToString(),
                high_price = hq.HighPx.ToString(),
                low_price = hq.LowPx.ToString(),
                opt_up_price = hq.UpPx.ToString(),
                opt_down_price = hq.DownPx.ToString(),
                riseAndFallValue = hq.PxChange.ToString(),
                riseAndFallRange = hq.PxChangeRate.ToString(),
                business_amount = hq.BusinessAmount.ToString(),
                business_balance = hq.BusinessBalance.ToString(),
                buy_price1 = Price(hq.BidGrd, 0, hq.BuyPx).ToString(),
                buy_price2 = Price(hq.BidGrd, 1, 0).ToString(),
                buy_price3 = Price(hq.BidGrd, 2, 0).ToString(),
                buy_price4 = Price(hq.BidGrd, 3, 0).ToString(),
                buy_price5 = Price(hq.BidGrd, 4, 0).ToString(),
                buy_amount1 = Amount(hq.BidGrd, 0, hq.BuyAmount).ToString(),
                buy_amount2 = Amount(hq.BidGrd, 1, 0).ToString(),
                buy_amount3 = Amount(hq.BidGrd, 2, 0).ToString(),
                buy_amount4 = Amount(hq.BidGrd, 3, 0).ToString(),
                buy_amount5 = Amount(hq.BidGrd, 4, 0).ToString(),
                sale_price1 = Price(hq.OfferGrp, 0, hq.SalePx).ToString(),
                sale_price2 = Price(hq.OfferGrp, 1, 0).ToString(),
                sale_price3 = Price(hq.OfferGrp, 2, 0).ToString(),
                sale_price4 = Price(hq.OfferGrp, 3, 0).ToString(),
                sale_price5 = Price(hq.OfferGrp, 4, 0).ToString(),
                sale_amount1 = Amount(hq.OfferGrp, 0, hq.SaleAmount).ToString(),
                sale_amount2 = Amount(hq.OfferGrp, 1, 0).ToString(),
                sale_amount3 = Amount(hq.OfferGrp, 2, 0).ToString(),
                sale_amount4 = Amount(hq.OfferGrp, 3, 0).ToString(),
                sale_amount5 = Amount(hq.OfferGrp, 4, 0).ToString()
            };
        }

        public static CommonOptionInfo ConvertToOptionInfo(RspQryHQSnapshot hq)
        {
            return new CommonOptionInfo
            {
                option_code = hq.Code,
                option_name = hq.CodeName,
                exchange_type = hq.ExchangeType,
                stock_code = hq.UnderlyingCode,
                stock_name = hq.UnderlyingCodeName,
                option_type = ToCallPut(hq.OptionsType).ToString(),
                end_date = hq.ExeEndDate.ToString(),
                exercise_price = hq.ExePrice.ToString(),
                amount_per_hand = hq.ContractUnit.ToString(),
                opt_up_price = hq.UpPx.ToString(),
                opt_down_price = hq.DownPx.ToString(),
                opt_price_step = hq.PriceStep.ToString()
            };
        }

        /// <summary>
        /// Null while the account has no fund record.
        /// </summary>
        public static CommonOptionAsset ConvertToOptionAsset(SpeedRspQryTradingAccountField fund)
        {
            if (fund == null)
            {
                return null;
            }
            return new CommonOptionAsset
            {
                FundAccount = fund.AccountID,
                TotalAsset = fund.Equity,
                EnableBalance = fund.AvailableBalance,
                EnableBailBalance = fund.AvailableBalance,
                UsedBailBalance = fund.Margin,
                IncomeBalance = fund.PositionProfit,
                RealRiskDegree = fund.RiskDegree,
                Commission = fund.Commission
            };
        }

        public static ReqWithdrawField ConvertToReqWithdrawField(CommonOptionWithdrawParameter withdraw, UserBase user)
        {
            return new ReqWithdrawField
            {
                EntrustNo = withdraw.EntrustNo,
                EntrustCode = withdraw.EntrustCode,
                ExchangeType = withdraw.ExchangeType,
                FundAccount = user?.AccountID ?? withdraw.AccountId
            };
        }

        /// <summary>
        /// The order as a command of the local command frame, with the trace settings.
        /// </summary>
        public static StopLossEntrust ConvertToTradeCmdPara(CommonEntrustInfo entrust, CommonTraceInfo trace)
        {
            return new StopLossEntrust
            {
                IsCmdServer = false,
                AccountID = entrust.AccountID,
                EntrustCode = entrust.OptionCode,
                ExchangeType = entrust.ExchangeType,
                EntrustBS = entrust.EntrustBs,
                KpFlag = entrust.EntrustOc == 'O' ? '1' : '2',
                Hedge = '1',
                EntrustAmount = entrust.EntrustAmount,
                EntrustPrice = entrust.EntrustPrice,
                ToleranceTick = trace.Tolerability,
                IsUseStopLossTick = trace.IsEnablePriceIndex,
                StopLossTick = trace.PriceIndex,
                IsUseTimeTick = trace.IsEnableTimeIndex,
                TimeTick = trace.TimeIndex,
                StopPriceType = trace.TracePriceType.ToString()[0]
            };
        }

        /// <summary>
        /// Open/close of an order: 'O' for kp '1', 'C' for closing kps, else the kp itself.
        /// </summary>
        private static char ToOc(char kp)
        {
            switch (kp)
            {
                case '1':
                    return 'O';
                case '2':
                case '3':
                case '4':
                    return 'C';
                default:
                    return kp;
            }
        }

        private static char ToCallPut(char optionsType)
        {
            return optionsType == 'C' || optionsType == '1' ? 'C' : 'P';
        }

        /// <summary>
        /// '0' for a bought (right) position, '2' for a covered one, else '1'.
        /// </summary>
        private static char ToHoldType(RspQryHold hold)
        {
            if (hold.EntrustBs == '1')
            {
                return '0';
            }
            return hold.HoldType == '2' ? '2' : '1';
        }

        private static double Price(List<FiveRangeHQ> levels, int index, double first)
        {
            return levels != null && levels.Count > index ? levels[index].EntrustPx : first;
        }

        private static double Amount(List<FiveRangeHQ> levels, int index, double first)
        {
            return levels != null && levels.Count > index ? levels[index].TotalEntrustAmount : first;
        }
    }
}
