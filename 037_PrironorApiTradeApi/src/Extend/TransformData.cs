/*
 * Converts broker push and query response objects into the program's own data-model types. Order
 * pushes from UfxPushOrderRtn and Push23 become PushOrderRtn, trade pushes from UfxPushTradeRtn
 * and Push12 become PushTradeRtn, and three futures code-table responses plus one securities
 * response become RspQryHQSnapshot. Each method creates a new target, copies fields across one by
 * one, and returns it. The methods share no state, so they can be called in any order and from any
 * thread. Most fields copy under the same name; the renamed, fixed or derived ones are noted where
 * they occur.
 */
using Prironor.Api.Ufx.VELMENIA.Response;
using Prironor.Api.Ufx.Response;
using Prironor.DataModel.Hq.Rsponse;
using System;
namespace Prironor.Api.TradeApi.Extend
{
    /// <summary>
    /// Has no fields. Each conversion depends only on its argument, and the four TransformUfx
    /// overloads are told apart only by the type they extend.
    /// </summary>
    public static class TransformData
    {
        /// <summary>
        ///  委托回报转换
        /// </summary>
        public static DataModel.Rsponse.PushOrderRtn TransformUfx(this UfxPushOrderRtn rsp)
        {
            // Builds the order return in one object initializer. A null rsp throws
            // NullReferenceException on the first property read, because an extension method can
            // still be called on null. Several names change on the way: FutuEntrustPrice becomes
            // EntrustPrice, FutuCode and FutuName become Code and CodeName, PtEntrustReference
            // becomes EntrustReference, and EntrustSerialNo becomes SerialNo. WithdrawReason is
            // cast explicitly so that the target can store it as an int.
            return new DataModel.Rsponse.PushOrderRtn()
            {
                TopicName = rsp.TopicName,
                IssueType = rsp.IssueType,
                InitDate = rsp.InitDate,

                BranchNo = rsp.BranchNo,
                EntrustNo = rsp.EntrustNo,

                MoneyType = rsp.MoneyType,
                FuturesDirection = rsp.FuturesDirection,
                EntrustBs = rsp.EntrustBs,
                HedgeType = rsp.HedgeType,
                EntrustStatus = rsp.EntrustStatus,
                EntrustType = rsp.EntrustType,
                ForcedropReason = rsp.ForcedropReason,
                VolumeCondition = rsp.VolumeCondition,
                TimeCondition = rsp.TimeCondition,
                BatchNo = rsp.BatchNo,
                OrigEntrustNo = rsp.OrigEntrustNo,
                EntrustTime = rsp.EntrustTime,
                ReportTime = rsp.ReportTime,
                FeedbackTime = rsp.FeedbackTime,
                EntrustMargin = rsp.EntrustMargin,
                EntrustFare = rsp.EntrustFare,
                ExchEntrustMargin = rsp.ExchEntrustMargin,
                CurrEntrustMargin = rsp.CurrEntrustMargin,
                CurrEntrustFare = rsp.CurrEntrustFare,
                CurrExchEntrustMargin = rsp.CurrExchEntrustMargin,
                EntrustPrice = rsp.FutuEntrustPrice,
                BusinessBalance = rsp.BusinessBalance,
                EntrustPrice2 = rsp.EntrustPrice2,
                EntrustAmount = rsp.EntrustAmount,
                BusinessAmount = rsp.BusinessAmount,
                WithdrawAmount = rsp.WithdrawAmount,
                FexMinVolume = rsp.FexMinVolume,
                OperatorNo = rsp.OperatorNo,
                ExchangeType = rsp.ExchangeType,
                PtinvestAccount = rsp.PtinvestAccount,

                Code = rsp.FutuCode,
                CodeName = rsp.FutuName,
                EntrustProp = rsp.EntrustProp,

                ConfirmId = rsp.ConfirmId,
                ErrorMessage = rsp.ErrorMessage,
                OrganProp = rsp.OrganProp,
                DirectNo = rsp.DirectNo,
                WeaveType = rsp.WeaveType,
                ArbitCode = rsp.ArbitCode,

                SecondCode = rsp.SecondCode,
                SpringPrice = rsp.SpringPrice,
                ValidData = rsp.ValidData,
                RealMode = rsp.RealMode,
                ErrorNo = rsp.ErrorNo,
                ErrorInfo = rsp.ErrorInfo,
                RequestID = rsp.RequestID,
                EntrustReference = rsp.PtEntrustReference,
                SessionNo = rsp.SessionNo,
                SerialNo = rsp.EntrustSerialNo,
                CombiNo = rsp.CombiNo,
                FuturesAccount = rsp.FuturesAccount,
                ReportId = rsp.ReportId,
                FirmId = rsp.FirmId,
                ClientGroup = rsp.ClientGroup,
                AmountPerHand = rsp.AmountPerHand,
                EntrustOccasion = rsp.EntrustOccasion,
                PositionStr = rsp.PositionStr,
                DeltaEntrustFare = rsp.DeltaEntrustFare,
                DeltaEntrustMargin = rsp.DeltaEntrustMargin,
                DeltaEntrustPremium = rsp.DeltaEntrustPremium,
                WithdrawReference = rsp.WithdrawReference,
                CurrEntrustPremium = rsp.CurrEntrustPremium,
                WithdrawReason = (int)rsp.WithdrawReason,
                CurrDate = rsp.CurrDate,
            };
        }
        /// <summary>
        /// 成交回报转换
        /// </summary>
        public static Prironor.DataModel.Rsponse.PushTradeRtn TransformUfx(this UfxPushTradeRtn rsp)
        {
            // Fills the trade return one assignment at a time. As with the order converter, a null
            // rsp throws NullReferenceException at the first property read below.
            Prironor.DataModel.Rsponse.PushTradeRtn server_rsp = new Prironor.DataModel.Rsponse.PushTradeRtn();
            server_rsp.TopicName = rsp.TopicName;
            server_rsp.IssueType = rsp.IssueType;
            server_rsp.InitDate = rsp.InitDate;
            server_rsp.BranchNo = rsp.BranchNo;
            // The contract code and name come from the futures-prefixed source fields, so the
            // target uses the same Code and CodeName names as the order return.
            server_rsp.Code = rsp.FutuCode;
            server_rsp.CodeName = rsp.FutuName;
            server_rsp.EntrustStatus = rsp.EntrustStatus;
            server_rsp.BusinessAmountTot = rsp.BusinessAmountTot;
            server_rsp.EntrustBs = rsp.EntrustBs;
            server_rsp.HedgeType = rsp.HedgeType;
            server_rsp.FuturesDirection = rsp.FuturesDirection;
            server_rsp.EntrustNo = rsp.EntrustNo;
            server_rsp.BusinessId = rsp.BusinessId;
            server_rsp.BusinessTime = rsp.BusinessTime;
            server_rsp.CurrDate = rsp.CurrDate;
            server_rsp.CurrTime = rsp.CurrTime;
            // The source's futures business price is stored under the generic BusinessPrice.
            // FutuEntrustPrice further down lands in EntrustPrice the same way.
            server_rsp.BusinessPrice = rsp.FutuBusinessPrice;
            server_rsp.BusinessFare = rsp.BusinessFare;
            server_rsp.BusinessAmount = rsp.BusinessAmount;
            server_rsp.BusinessMargin = rsp.BusinessMargin;
            // FutucodeType is carried over as the generic CodeType.
            server_rsp.CodeType = rsp.FutucodeType;
            server_rsp.SerialNo = rsp.SerialNo;
            server_rsp.MoneyType = rsp.MoneyType;
            server_rsp.BusinessBalance = rsp.BusinessBalance;
            server_rsp.ExchangeType = rsp.ExchangeType;
            server_rsp.PtinvestAccount = rsp.PtinvestAccount;
            server_rsp.OperatorNo = rsp.OperatorNo;
            server_rsp.OrganProp = rsp.OrganProp;
            server_rsp.ErrorNo = rsp.ErrorNo;
            server_rsp.ErrorInfo = rsp.ErrorInfo;

            server_rsp.RequestID = rsp.RequestID;
            // The source's Pt-prefixed reference is stored as EntrustReference. The order
            // converters use the same target name, so order and trade returns can be matched on
            // it.
            server_rsp.EntrustReference = rsp.PtEntrustReference;
            server_rsp.BusinessSerialNo = rsp.BusinessSerialNo;
            server_rsp.SessionNo = rsp.SessionNo;
            server_rsp.EntrustSerialNo = rsp.EntrustSerialNo;
            server_rsp.CombiNo = rsp.CombiNo;
            server_rsp.FuturesAccount = rsp.FuturesAccount;
            server_rsp.ReportId = rsp.ReportId;
            server_rsp.FirmId = rsp.FirmId;
            server_rsp.ConfirmId = rsp.ConfirmId;
            server_rsp.EntrustOccasion = rsp.EntrustOccasion;

            server_rsp.EntrustProp = rsp.EntrustProp;
            server_rsp.ArbitCode = rsp.ArbitCode;
            server_rsp.PositionStr = rsp.PositionStr;
            server_rsp.ClientGroup = rsp.ClientGroup;
            server_rsp.EntrustAmount = rsp.EntrustAmount;
            server_rsp.WithdrawAmount = rsp.WithdrawAmount;
            server_rsp.EntrustPrice = rsp.FutuEntrustPrice;
            server_rsp.BatchNo = rsp.BatchNo;
            server_rsp.EntrustType = rsp.EntrustType;
            server_rsp.AmountPerHand = rsp.AmountPerHand;
            server_rsp.ForcedropReason = rsp.ForcedropReason;

            // Unlike the other price fields, the second price keeps its futures-prefixed name on
            // the target.
            server_rsp.FutuEntrustPrice2 = rsp.FutuEntrustPrice2;
            server_rsp.DeltaEntrustFare = rsp.DeltaEntrustFare;
            server_rsp.DeltaBusinessFare = rsp.DeltaBusinessFare;
            server_rsp.DeltaEntrustMargin = rsp.DeltaEntrustMargin;
            server_rsp.DeltaHoldMargin = rsp.DeltaHoldMargin;
            server_rsp.DeltaEntrustPremium = rsp.DeltaEntrustPremium;
            server_rsp.DeltaPremium = rsp.DeltaPremium;
            server_rsp.DeltaDropIncome = rsp.DeltaDropIncome;
            server_rsp.DeltaDropIncomeFloat = rsp.DeltaDropIncomeFloat;
            server_rsp.CurrDate = rsp.CurrDate;

            return server_rsp;
        }
        /// <summary>
        /// 恒生下级推送响应协议(组合下委托推送)
        /// </summary>
        public static Prironor.DataModel.Rsponse.PushOrderRtn TransformUfx(this Push23 rsp)
        {
            // Fills an order return from the combination push. FuturesDirection and HedgeType are
            // set to the constants '\0' and '-' rather than copied, so every order from this
            // source carries the same values. EntrustTime and ReportTime both take the source
            // ReportTime. StockCode becomes Code. ConfirmId is ReportNo turned into text, so a
            // ReportNo of 12345 gives "12345". Unlike the Ufx order converter, this one sets
            // fields such as AlgoOrdid, SchemeNo and ReportAccount, which that converter leaves at
            // their defaults.
            return new Prironor.DataModel.Rsponse.PushOrderRtn()
            {
                TopicNmae = rsp.TopicNmae,
                IssueType = rsp.IssueType,
                InitDate = rsp.InitDate,
                AlgoOrdid = rsp.AlgoOrdid,
                BranchNo = rsp.BranchNo,
                OperatorNo = rsp.OperatorNo,
                Code = rsp.StockCode,
                EntrustBs = rsp.EntrustBs,
                FuturesDirection = '\0',
                HedgeType = '-',
                EntrustStatus = rsp.EntrustStatus,
                EntrustNo = rsp.EntrustNo,
                SchemeNo = rsp.SchemeNo,
                SchemedetailNo = rsp.SchemedetailNo,
                DirectNo = rsp.DirectNo,
                EntrustAmount = rsp.EntrustAmount,
                EntrustPrice = rsp.EntrustPrice,
                EntrustType = rsp.EntrustType,
                BusinessAmount = rsp.BusinessAmount,
                BusinessPrice = rsp.BusinessPrice,
                ExchangeType = rsp.ExchangeType,
                EntrustTime = rsp.ReportTime,
                ErrorNo = rsp.ErrorNo,
                ErrorInfo = rsp.ErrorInfo,
                ReportTime = rsp.ReportTime,
                RequestID = rsp.RequestID,
                Batch_no = rsp.Batch_no,
                EntrustReference = rsp.Pt_entrust_reference,
                Pt_session_no = rsp.Pt_session_no,
                Entrust_serial_no = rsp.Entrust_serial_no,
                Combi_no = rsp.Combi_no,
                ReportAccount = rsp.ReportAccount,
                ReportNo = rsp.ReportNo,
                ConfirmId = rsp.ReportNo.ToString()
            };
        }
        /// <summary>
        /// 恒生下级推送响应协议(组合下成交推送)
        /// </summary>
        public static DataModel.Rsponse.PushTradeRtn TransformUfx(this Push12 rsp)
        {
            // Fills a trade return from the combination trade push, using StockCode, StockName and
            // StockType for the code fields.
            Prironor.DataModel.Rsponse.PushTradeRtn server_rsp = new Prironor.DataModel.Rsponse.PushTradeRtn();
            server_rsp.TopicName = rsp.TopicName;
            server_rsp.IssueType = rsp.IssueType;
            server_rsp.InitDate = rsp.InitDate;
            server_rsp.BranchNo = rsp.BranchNo;
            server_rsp.OperatorNo = rsp.OperatorNo;
            server_rsp.RealType = rsp.RealType;
            server_rsp.RealStatus = rsp.RealStatus;
            server_rsp.ExchangeType = rsp.ExchangeType;
            server_rsp.Code = rsp.StockCode;
            server_rsp.CodeName = rsp.StockName;
            server_rsp.CodeType = rsp.StockType;
            server_rsp.EntrustBs = rsp.EntrustBs;
            // These two fields are fixed constants, the same as in the Push23 order converter, so
            // orders and trades from this source agree on them.
            server_rsp.FuturesDirection = '\0';
            server_rsp.HedgeType = '-';
            server_rsp.EntrustStatus = rsp.EntrustStatus;
            server_rsp.EntrustNo = rsp.EntrustNo;
            server_rsp.BusinessNo = rsp.BusinessNo;
            server_rsp.BusinessId = rsp.BusinessId;
            server_rsp.BusinessAmount = rsp.BusinessAmount;
            server_rsp.BusinessPrice = rsp.BusinessPrice;
            server_rsp.BusinessBalance = rsp.BusinessBalance;
            server_rsp.BusinessTime = rsp.BusinessTime;
            server_rsp.EntrustAmount = rsp.EntrustAmount;
            server_rsp.EntrustPrice = rsp.EntrustPrice;
            server_rsp.EntrustType = rsp.EntrustType;
            server_rsp.EntrustProp = rsp.EntrustProp;
            server_rsp.OfFlag = rsp.OfFlag;
            // This overwrites the CodeName set from StockName above, so the returned object
            // carries rsp.CodeName.
            server_rsp.CodeName = rsp.CodeName;

            server_rsp.ErrorNo = rsp.ErrorNo;
            server_rsp.ErrorInfo = rsp.ErrorInfo;
            server_rsp.RequestID = rsp.RequestID;
            server_rsp.BatchNo = rsp.BatchNo;
            server_rsp.EntrustReference = rsp.PtEntrustReference;
            // The session number comes from the Pt-prefixed source field. The Ufx trade converter
            // reads the plain SessionNo instead.
            server_rsp.SessionNo = rsp.PtSessionNo;
            server_rsp.EntrustSerialNo = rsp.EntrustSerialNo;
            server_rsp.BusinessSerialNo = rsp.BusinessSerialNo;
            server_rsp.CombiNo = rsp.CombiNo;
            server_rsp.ReportSeat = rsp.ReportSeat;
            server_rsp.ReportNo = rsp.ReportNo;
            server_rsp.ReportAccount = rsp.ReportAccount;
            server_rsp.RecordNo = rsp.RecordNo;
            server_rsp.ReportBs = rsp.ReportBs;
            server_rsp.ExternCode = rsp.ExternCode;
            server_rsp.ReportTime = rsp.ReportTime;
            server_rsp.OrderId = rsp.OrderId;
            server_rsp.OrigOrderId = rsp.OrigOrderId;
            server_rsp.ClearBalance = rsp.ClearBalance;
            return server_rsp;
        }
        /// <summary>
        /// 恒生行情转换
        /// </summary>
        public static RspQryHQSnapshot FutuCodeInfoToHQCode(Rsp330851 ptr)
        {
            // Maps one futures code-table row to a snapshot record and marks it BusiFutu.
            RspQryHQSnapshot rtn = new RspQryHQSnapshot();

            rtn.Code = ptr.FutuCode;
            rtn.CodeName = ptr.FutuName;
            rtn.HqTypeCode = ptr.FutucodeType;
            rtn.ExchangeType = ptr.ExchangeType;
            rtn.TickSize = ptr.FutuPriceStep;
            rtn.MinMarketAmount = ptr.MinMarketAmount;
            // A minimum limit-order quantity of zero becomes 1, so a source value of 0 gives 1 and
            // 5 stays 5. The other two futures converters copy this value unchanged.
            rtn.MinLimitedAmount = ptr.MinLimitedAmount == 0 ? 1 : ptr.MinLimitedAmount;
            rtn.MaxMarketAmount = ptr.MaxMarketAmount;
            rtn.MaxLimitedAmount = ptr.MaxLimitedAmount;
            // The per-hand amount is cast to double because ContractUnit is stored that way.
            rtn.ContractUnit = (double)ptr.AmountPerHand;
            rtn.PriceStep = ptr.FutuPriceStep;
            // ExeDate and ExeEndDate both take ExpireDate, while ExeBeginDate takes StrikeDate.
            // The other futures converters do not set ExeBeginDate.
            rtn.ExeDate = ptr.ExpireDate;
            rtn.ExeBeginDate = ptr.StrikeDate;

            rtn.ExeEndDate = ptr.ExpireDate;
            rtn.StartDeliverDate = ptr.StartDeliverDate;
            rtn.EndDeliverDate = ptr.EndDeliverDate;
            rtn.ReportFlag = ptr.ReportFlag;

            rtn.ProductType = ptr.FutuProductType;
            // For product type '2', the underlying code is also used as the underlying name,
            // because no separate name is read from the source.
            if (rtn.ProductType == '2') // 股票期权
            {
                rtn.UnderlyingCode = ptr.UnderlyingCode;
                rtn.UnderlyingCodeName = ptr.UnderlyingCode;
                rtn.ExePrice = ptr.FoptStrikePrice;
            }
            // For product type '8' with no underlying code, the prefix before the first '-' in the
            // contract code is used, e.g. "AB2401-C-3000" gives "AB2401". A code with no '-' keeps
            // the source underlying code.
            if (rtn.ProductType == '8')
            {
                // The && short-circuits, so a null FutuCode only throws when UnderlyingCode is
                // blank.
                rtn.UnderlyingCode = string.IsNullOrWhiteSpace(ptr.UnderlyingCode) && ptr.FutuCode.Contains("-") ?
                    ptr.FutuCode.Substring(0, ptr.FutuCode.IndexOf("-")) :
                    ptr.UnderlyingCode;
            }
            // Here OptionsType is copied for every product type. The other two futures converters
            // set it only inside their option branch.
            rtn.OptionsType = ptr.FoptType;
            rtn.BusiType = Prironor.DataModel.Common.BusiType.BusiFutu;
            return rtn;
        }
        /// <summary>
        /// 恒生行情转换
        /// </summary>
        public static RspQryHQSnapshot FutuCodeInfoToHQCode(Rsp8106011 ptr)
        {
            // Same mapping as the Rsp330851 overload, with three differences: MinLimitedAmount is
            // copied without the zero-to-one rule, ExeBeginDate and ReportFlag are not set, and
            // ProductType comes from the source's ProductType field rather than FutuProductType.
            RspQryHQSnapshot rtn = new RspQryHQSnapshot();

            rtn.Code = ptr.FutuCode;
            rtn.CodeName = ptr.FutuName;
            rtn.HqTypeCode = ptr.FutucodeType;
            rtn.ExchangeType = ptr.ExchangeType;
            rtn.TickSize = ptr.FutuPriceStep;

            // 以下对应合约合理范围的数量
            rtn.MaxMarketAmount = ptr.MaxMarketAmount;
            rtn.MinMarketAmount = ptr.MinMarketAmount;
            rtn.MaxLimitedAmount = ptr.MaxLimitedAmount;
            rtn.MinLimitedAmount = ptr.MinLimitedAmount;

            // No cast is written here, unlike the Rsp330851 overload.
            rtn.ContractUnit = ptr.AmountPerHand;
            rtn.PriceStep = ptr.FutuPriceStep;

            rtn.ExeEndDate = ptr.ExpireDate;
            rtn.ExeDate = ptr.ExpireDate;
            rtn.StartDeliverDate = ptr.StartDeliverDate;
            rtn.EndDeliverDate = ptr.EndDeliverDate;

            // The product type is stored before the branches below read it back from rtn.
            rtn.ProductType = ptr.ProductType;
            rtn.BusiType = Prironor.DataModel.Common.BusiType.BusiFutu;
            // Option fields, including option type, are filled for the options: futures options
            // ('2') and stock options ('7', typed C or P).
            if (rtn.ProductType == '2' || rtn.ProductType == '7') // 股票期权
            {
                rtn.UnderlyingCode = ptr.UnderlyingCode;
                rtn.UnderlyingCodeName = ptr.UnderlyingCode;
                rtn.ExePrice = ptr.FoptStrikePrice;
                rtn.OptionsType = ptr.FoptType;
            }
            // Same '-' prefix rule as above; a code with no '-' keeps the source underlying code.
            if (rtn.ProductType == '8')
            {
                // As above, a null FutuCode throws only when UnderlyingCode is blank.
                rtn.UnderlyingCode = string.IsNullOrWhiteSpace(ptr.UnderlyingCode) && ptr.FutuCode.Contains("-") ?
                    ptr.FutuCode.Substring(0, ptr.FutuCode.IndexOf("-")) :
                    ptr.UnderlyingCode;
            }
            // For product types other than '2', '7' and '8', the option and underlying fields stay
            // at their defaults.
            return rtn;
        }

        /// <summary>
        /// 恒生行情转换(代码表数据源139)
        /// </summary>
        public static RspQryHQSnapshot FutuCodeInfoToHQCode(Rsp8020019 ptr)
        {
            // Same mapping as the Rsp8106011 overload, except that the product type is read from
            // FutuProductType and only '2' enters the option branch. A '7' from this source
            // therefore gets no option fields.
            RspQryHQSnapshot rtn = new RspQryHQSnapshot();

            rtn.Code = ptr.FutuCode;
            rtn.CodeName = ptr.FutuName;
            rtn.HqTypeCode = ptr.FutucodeType;
            rtn.ExchangeType = ptr.ExchangeType;
            rtn.TickSize = ptr.FutuPriceStep;

            // 以下对应合约合理范围的数量
            rtn.MaxMarketAmount = ptr.MaxMarketAmount;
            rtn.MinMarketAmount = ptr.MinMarketAmount;
            rtn.MaxLimitedAmount = ptr.MaxLimitedAmount;
            rtn.MinLimitedAmount = ptr.MinLimitedAmount;

            rtn.ContractUnit = ptr.AmountPerHand;
            rtn.PriceStep = ptr.FutuPriceStep;

            rtn.ExeEndDate = ptr.ExpireDate;
            rtn.ExeDate = ptr.ExpireDate;
            rtn.StartDeliverDate = ptr.StartDeliverDate;
            rtn.EndDeliverDate = ptr.EndDeliverDate;

            rtn.ProductType = ptr.FutuProductType;
            rtn.BusiType = Prironor.DataModel.Common.BusiType.BusiFutu;
            // UnderlyingCodeName again takes the underlying code itself.
            if (rtn.ProductType == '2') // 股票期权
            {
                rtn.UnderlyingCode = ptr.UnderlyingCode;
                rtn.UnderlyingCodeName = ptr.UnderlyingCode;
                rtn.ExePrice = ptr.FoptStrikePrice;
                rtn.OptionsType = ptr.FoptType;
            }
            if (rtn.ProductType == '8')
            {
                // Same '-' prefix rule as above; a code with no '-' keeps the source underlying code.
                rtn.UnderlyingCode = string.IsNullOrWhiteSpace(ptr.UnderlyingCode) && ptr.FutuCode.Contains("-") ?
                    ptr.FutuCode.Substring(0, ptr.FutuCode.IndexOf("-")) :
                    ptr.UnderlyingCode;
            }
            // OptionsType is set only for product type '2', so for every other type it keeps its
            // default.
            return rtn;
        }

        /// <summary>
        /// 恒生行情转换证券
        /// </summary>
        public static RspQryHQSnapshot SecuCodeInfoToHQCode(Rsp330300 ptr)
        {
            // Maps one securities code row to a snapshot record. It sets a fixed product type, a
            // fixed minimum limit quantity and price limits, and marks the record BusiSecu.
            RspQryHQSnapshot rtn = new RspQryHQSnapshot();

            rtn.Code = ptr.StockCode;
            rtn.CodeName = ptr.StockName;

            rtn.ExchangeType = ptr.ExchangeType;

            rtn.HqTypeCode = ptr.StockType;

            // The source price step is divided by 1000.0 as a floating-point division, so an
            // integer step of 10 gives a tick size of 0.01. PriceStep then reuses this scaled
            // value, which keeps the two fields equal.
            rtn.TickSize =  ptr.PriceStep / 1000.0;
            rtn.PriceStep = rtn.TickSize;
            // StoreUnit is cast to uint before double, so ContractUnit is always a non-negative
            // whole number.
            rtn.ContractUnit = (double)(uint)ptr.StoreUnit;
            // Only this converter sets SharesPerHand, and it takes the value from BuyUnit.
            rtn.SharesPerHand = ptr.BuyUnit;
            // Every securities code gets product type '6', so the option and underlying branches
            // of the futures converters have no counterpart here.
            rtn.ProductType = '6';
            // 证券直供模式限价单最小数量设为100
            rtn.MinLimitedAmount = 100;
            rtn.BusiType = Prironor.DataModel.Common.BusiType.BusiSecu;
            // The price limits are set only by this converter. The futures snapshots leave UpPx
            // and DownPx at their defaults.
            rtn.UpPx = ptr.UpPrice;
            rtn.DownPx = ptr.DownPrice;
            return rtn;
        }
    }
}
