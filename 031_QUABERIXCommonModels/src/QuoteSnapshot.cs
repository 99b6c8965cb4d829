/*
 * Holds one security's market quote as a flat, mutable set of price, volume, order-book,
 * derivative and reference fields, on top of the code fields inherited from QuoteCode. The
 * constructor fills the list-valued members with empty lists and sets QuoteLevel to L1.
 * DisplayProdCode derives a display code from ProdCode, Mic, DataDescription, ContractUnit and
 * InterestDays on first read and caches it. Three static helpers move data between snapshots:
 * Clone builds a new snapshot with rebuilt bid and offer levels, CopyTo overwrites an existing one
 * in place, and Compare checks two snapshots member by member, using CompareBidOffer for the depth
 * lists. Each helper covers a different subset of the properties, so a member one of them does not
 * name keeps its default, keeps its old value, or is ignored.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Marked [Serializable], so formatters that honor it write every instance field, including the
    /// _DisplayProdCode cache; a deserialized snapshot with a non-empty cached value returns that
    /// stored display code instead of deriving it again.
    /// </summary>
    [Serializable]
    public class QuoteSnapshot : QuoteCode
    {
        /// <summary>
        /// Cache behind DisplayProdCode. Null or empty means not computed yet; any non-empty value
        /// is returned as is by the getter until the setter replaces it.
        /// </summary>
        private string _DisplayProdCode;

        #region Public Members

        /// <summary>
        /// Gives the collection members listed here a usable empty instance, so a fresh snapshot
        /// can be enumerated or appended to without null checks; members not set here, such as
        /// IVBidInfos, IVOfferInfos and BestPriceDataGroup, start as null.
        /// </summary>
        public QuoteSnapshot()
        {
            // Records the runtime type, so an instance of a derived class reports that class
            // rather than QuoteSnapshot. Clone always builds a plain QuoteSnapshot, so a clone's
            // Type is QuoteSnapshot whatever the source was.
            Type = GetType();
            PinYinSpelling = new List<string>();
            // Clone and CopyTo turn a null source depth list into an empty one, while
            // CompareBidOffer treats null and empty as different, so a snapshot whose list was set
            // to null does not compare equal to its own clone.
            BidInfos = new List<BidOfferInfo>();
            OfferInfos = new List<BidOfferInfo>();
            // Seat lists start empty here; Clone hands the clone the same list objects as the
            // source, CopyTo leaves the target's lists alone, and Compare does not look at them.
            BidSeatInfos = new List<SeatInfo>();
            OfferSeatInfos = new List<SeatInfo>();
            // RiseFallLeaders gets its own container with two empty QuoteSnapshot lists. Neither
            // Clone nor CopyTo copies this member, so a clone keeps this fresh empty container and
            // a CopyTo target keeps whatever leader lists it already had.
            RiseFallLeaders = new RiseFallLeader
            {
                FallLeaders = new List<QuoteSnapshot>(),
                RiseLeaders = new List<QuoteSnapshot>()
            };
            // Default level for a new snapshot. Clone carries the source's level over this
            // default; CopyTo does not touch the target's level, though Compare checks it.
            QuoteLevel = QuoteLevel.L1;
        }

        /// <summary>
        /// The setter is internal, so only code in this assembly can change the recorded type after
        /// construction.
        /// </summary>
        public Type Type { get; internal set; }

        /// <summary>
        /// Overrides the base Name and starts as an empty string rather than null; Compare matches
        /// names with string equality, so null and an empty string count as different.
        /// </summary>
        public override string Name { get; set; } = "";

        /// <summary>
        /// 扩位合约名
        /// </summary>
        public string NameExt { get; set; }

        /// <summary>
        /// Clone assigns the source's list object to the clone instead of copying its items, so
        /// edits through either snapshot show in both. Compare uses == on this interface-typed
        /// property, which is reference equality: two snapshots holding equal spellings in separate
        /// lists compare unequal.
        /// </summary>
        public IList<string> PinYinSpelling { get; set; }

        public int MarketDate { get; set; }

        /// <summary>
        /// TimeStamp and DataTime are both copied and compared, so two snapshots of the same
        /// instrument taken at different times never compare equal even if every price matches.
        /// </summary>
        public long TimeStamp { get; set; }

        public DateTime DataTime { get; set; }

        public TradeStatus TradeStatus { get; set; }

        /// <summary>
        /// 交易分钟
        /// </summary>
        public int TradeMinutes { get; set; }

        /// <summary>
        /// PreClose, Change, ChangePct and the other price and ratio fields are plain stored
        /// values; nothing in this class computes one from another, so whoever fills a snapshot
        /// must keep them consistent with each other.
        /// </summary>
        public decimal PreClose { get; set; }

        public decimal UpPrice { get; set; }

        public decimal DownPrice { get; set; }

        public int SharesPerHand { get; set; }

        public decimal OpenPrice { get; set; }

        public decimal HighPrice { get; set; }

        public decimal LowPrice { get; set; }

        public decimal ClosePrice { get; set; }

        public decimal LastPrice { get; set; }

        public decimal Change { get; set; }

        public decimal ChangePct { get; set; }
        

        /// <summary>
        /// 前收盘
        /// </summary>
        public decimal ChangeBasePrice { get; set; }

        /// <summary>
        /// ChangePctMin5
        /// </summary>
        public decimal ChangePctMin5 { get; set; }

        public decimal TurnoverRatio { get; set; }

        public decimal Amplitude { get; set; }

        /// <summary>
        /// CurrentAmount and OriginalCurrentAmount, like the Total, In and Out pairs below, are
        /// separate stored values; all four pairs are copied by Clone and CopyTo and checked by
        /// Compare.
        /// </summary>
        public decimal CurrentAmount { get; set; }

        public decimal OriginalCurrentAmount { get; set; }

        public decimal TotalAmount { get; set; }

        public decimal OriginalTotalAmount { get; set; }

        public decimal TotalBalance { get; set; }

        public decimal WAvgPrice { get; set; }

        /// <summary>
        /// 均价
        /// </summary>
        public decimal AvgPrice { get; set; }

        public decimal VolRatio { get; set; }

        public decimal EntrustRate { get; set; }

        public decimal EntrustDiff { get; set; }

        /// <summary>
        /// TotalOffer and TotalBid are copied by Clone and checked by Compare but not written by
        /// CopyTo, so a CopyTo target keeps its own totals.
        /// </summary>
        public decimal TotalOffer { get; set; }

        public decimal TotalBid { get; set; }

        /// <summary>
        /// The balance totals here, like IndexRiseTrend and IndexFallTrend below, are not read or
        /// written by Clone, CopyTo or Compare; a clone leaves them at zero and a difference in
        /// them never makes Compare return false.
        /// </summary>
        public decimal TotalOfferBalance { get; set; }

        public decimal TotalBidBalance { get; set; }

        /// <summary>
        /// 加权均价
        /// </summary>
        public decimal WAvgBidPrice { get; set; }

        /// <summary>
        /// 加权均价
        /// </summary>
        public decimal WAvgOfferPrice { get; set; }

        public long IndexRiseTrend { get; set; }

        public long IndexFallTrend { get; set; }

        public decimal InAmount { get; set; }

        public decimal OriginalInAmount { get; set; }

        public decimal OutAmount { get; set; }

        public decimal OriginalOutAmount { get; set; }

        /// <summary>
        /// Depth levels, kept in order. CompareBidOffer compares them index by index, so the same
        /// levels in a different order count as a change.
        /// </summary>
        public List<BidOfferInfo> BidInfos { get; set; }

        public List<BidOfferInfo> OfferInfos { get; set; }

        public List<SeatInfo> BidSeatInfos { get; set; }

        public List<SeatInfo> OfferSeatInfos { get; set; }

        /// <summary>
        /// BuyPrice, SellPrice, BuySize and SellSize are stored independently of BidInfos and
        /// OfferInfos; no code in this class derives one from the other.
        /// </summary>
        public decimal BuyPrice { get; set; }

        public decimal SellPrice { get; set; }

        public decimal BuySize { get; set; }

        public decimal SellSize { get; set; }

        public decimal CirculationShares { get; set; }

        public decimal TotalShares { get; set; }

        public decimal MarketValue { get; set; }

        public decimal CirculationValue { get; set; }

        /// <summary>
        /// PE is copied by both helpers and compared, whereas TTMPE is copied only by Clone and
        /// checked by none of the helpers.
        /// </summary>
        public decimal PE { get; set; }

        /// <summary>
        /// 滚动市盈率
        /// </summary>
        public decimal TTMPE { get; set; }

        public decimal PB { get; set; }

        /// <summary>
        /// 每股收益
        /// </summary>
        public decimal EPS { get; set; }

        public decimal BPS { get; set; }

        public decimal NationDebetRatio { get; set; }

        public decimal SettlementPrice { get; set; }

        public decimal PreSettlementPrice { get; set; }

        public long Position { get; set; }

        /// <summary>
        /// Copied by Clone and compared, but not written by CopyTo.
        /// </summary>
        public long AmountDelta { get; set; }

        /// <summary>
        /// 基金净值
        /// </summary>
        public decimal IOPV { get; set; }

        /// <summary>
        /// 开市集合竞价期间虚拟均价
        /// </summary>
        public double AutionPrice { get; set; }

        /// <summary>
        /// 集合竞价匹配量
        /// </summary>
        public int MatchVolume { get; set; }

        /// <summary>
        /// 交易阶段代码
        /// </summary>
        public string Tradingphasecode { get; set; }

        /// <summary>
        /// 行权类型 E 欧式 (未用) A 美式 B 百慕大
        /// </summary>
        public string ExerciseType { get; set; }

        /// <summary>
        /// 特别标记
        /// </summary>
        public string SpecialMarker { get; set; }

        /// <summary>
        /// 标的物
        /// </summary>
        public string Underlying { get; set; }

        /// <summary>
        /// 行权日
        /// </summary>
        public int ExerciseDate { get; set; }

        /// <summary>
        /// 行权价
        /// </summary>
        public decimal ExercisePrice { get; set; }

        /// <summary>
        /// 合约单位
        /// </summary>
        public int ContractUnit { get; set; }

        /// <summary>
        /// 合约编码
        /// </summary>
        public string ContractCode { get; set; }

        /// <summary>
        /// 看涨看跌标志 C 认购 P 认沽
        /// </summary>
        public string CallPut { get; set; }

        /// <summary>
        /// 期权开始交易日
        /// </summary>
        public int StartTradeDate { get; set; }

        /// <summary>
        /// 期权结束交易日
        /// </summary>
        public int EndTradeDate { get; set; }

        /// <summary>
        /// 到期日
        /// </summary>
        public int ExpireDate { get; set; }

        /// <summary>
        /// 最小报价单位
        /// </summary>
        public int TickSize { get; set; }

        /// <summary>
        /// 股票状态标志
        /// </summary>
        public int SecurityStatusFlag { get; set; }

        /// <summary>
        /// 全国 A 股投资者买卖盘揭示
        /// </summary>
        public NEEQInvestorQuote NEEQInvestorQuote { get; set; }

        /// <summary>
        /// 全国 A 股做市商买卖盘揭示
        /// </summary>
        public NEEQMarketMakerQuote NEEQMarketMakerQuote { get; set; }

        /// <summary>
        /// 全国协议转让行情
        /// </summary>
        public NEEQAgreementQuote NEEQAgreementQuote { get; set; }

        /// <summary>
        /// 行情档次标识
        /// </summary>
        public QuoteLevel QuoteLevel { get; set; }

        /// <summary>
        /// Assigned directly by Clone and CopyTo rather than rebuilt, and matched in Compare with
        /// the == operator of its own type.
        /// </summary>
        public MarketInfo MarketInfo { get; set; }

        /// <summary>
        /// 成员数量
        /// </summary>
        public int MemberCount { get; set; }

        /// <summary>
        /// RiseCount
        /// </summary>
        public int RiseCount { get; set; }

        /// <summary>
        /// FallCount
        /// </summary>
        public int FallCount { get; set; }

        /// <summary>
        /// W52HighPrice
        /// </summary>
        public decimal W52HighPrice { get; set; }

        /// <summary>
        /// W52LowPrice
        /// </summary>
        public decimal W52LowPrice { get; set; }

        /// <summary>
        /// 过滤文本起始标记
        /// </summary>
        public int FilterTextMatchStartIndex { get; set; }

        /// <summary>
        /// MarketName
        /// </summary>
        public string MarketName { get; set; }

        /// <summary>
        /// BusinessCount
        /// </summary>
        public uint BusinessCount { get; set; }

        /// <summary>
        /// RiseFallLeaders
        /// </summary>
        public RiseFallLeader RiseFallLeaders { get; set; }

        /// <summary>
        /// Copied by Clone and CopyTo but left out of Compare, so a change in this index alone
        /// still leaves two snapshots equal.
        /// </summary>
        public int TradeTimeIndex { get; set; }
        
        /// <summary>
        /// BusinessAmountAfterMarket
        /// </summary>
        public decimal BusinessAmountAfterMarket { get; set; }

        /// <summary>
        /// BusinessBalanceAfterMarket
        /// </summary>
        public decimal BusinessBalanceAfterMarket { get; set; }

        /// <summary>
        /// BusinessFinalPrice
        /// </summary>
        public decimal BusinessFinalPrice { get; set; }

        /// <summary>
        /// 期货特殊的收盘价
        /// </summary>
        public decimal SpecialClosePrice { get; set; }

        /// <summary>
        /// BusinessLastClosedate
        /// </summary>
        public int BusinessLastClosedate { get; set; }

        /// <summary>
        /// StartRestDate
        /// </summary>
        public int StartRestDate { get; set; }

        /// <summary>
        /// Gamma
        /// </summary>
        public double Gamma { get; set; }

        /// <summary>
        /// Delta
        /// </summary>
        public double Delta { get; set; }

        /// <summary>
        /// Theta
        /// </summary>
        public double Theta { get; set; }

        /// <summary>
        /// Rho
        /// </summary>
        public double Rho { get; set; }

        /// <summary>
        /// Vega
        /// </summary>
        public double Vega { get; set; }

        /// <summary>
        /// Psi
        /// </summary>
        public double Psi { get; set; }

        /// <summary>
        /// Vanna
        /// </summary>
        public double Vanna { get; set; }

        /// <summary>
        /// Volga
        /// </summary>
        public double Volga { get; set; }

        /// <summary>
        /// Speed
        /// </summary>
        public double Speed { get; set; }

        /// <summary>
        /// TheoIV
        /// </summary>
        public double TheoIV { get; set; }

        /// <summary>
        /// TheoPrice
        /// </summary>
        public double TheoPrice { get; set; }

        /// <summary>
        /// TimeValue
        /// </summary>
        public double TimeValue { get; set; }

        /// <summary>
        /// ATMCode
        /// </summary>
        public string ATMCode { get; set; }

        /// <summary>
        /// ATMIV
        /// </summary>
        public double ATMIV { get; set; }

        /// <summary>
        /// IVBidInfos
        /// </summary>
        public List<IVBidOfferInfo> IVBidInfos { get; set; }

        /// <summary>
        /// IVOfferInfos
        /// </summary>
        public List<IVBidOfferInfo> IVOfferInfos { get; set; }

        /// <summary>
        /// BestPriceDataGroup
        /// </summary>
        public List<ExchangeBestPriceData> BestPriceDataGroup { get; set; }

        /// <summary>
        /// BusinessTerm
        /// </summary>
        public string BusinessTerm { get; set; }

        /// <summary>
        /// ContractType
        /// </summary>
        public string ContractType { get; set; }

        /// <summary>
        /// AvgPriceRate
        /// </summary>
        public decimal AvgPriceRate { get; set; }

        /// <summary>
        /// DataDescription
        /// </summary>
        public string DataDescription { get; set; }

        /// <summary>
        /// 展示合约代码 eg 沪债1704
        /// </summary>
        public string DisplayProdCode
        {
            // Computed on first read and cached: the result depends on ProdCode, Mic,
            // DataDescription, ContractUnit and InterestDays as they are at that moment. Reading
            // it before those are filled in fixes an early value; for example, read while
            // ContractUnit is 0 it caches the plain code, and a later ContractUnit of 10 is not
            // picked up unless the setter clears the cache.
            get
            {
                // Only a non-empty cache short-circuits. If the derivation ends with a null or
                // empty result, for instance when ProdCode is empty and no branch applies, nothing
                // is effectively cached and the whole derivation runs again on the next read.
                if (!string.IsNullOrEmpty(_DisplayProdCode))
                {
                    return _DisplayProdCode;
                }
                // Start from the raw code; each branch below may replace it, and the branches are
                // checked in order, so if more than one Mic test were true the last matching
                // assignment would win.
                _DisplayProdCode = ProdCode;
                // 沪市国债展示20最后一位
                if (MarketCodeConstant.IsBONDCFES(Mic))
                {
                        // In the IsBONDCFES branch a non-empty DataDescription is used as is;
                        // otherwise the part of ProdCode before its last dot is taken.
                        if (string.IsNullOrEmpty(DataDescription) && !string.IsNullOrEmpty(ProdCode))
                        {
                            var lastDotIndex = ProdCode.LastIndexOf('.');
                            // No dot means no suffix to strip, so the full ProdCode set above
                            // stays.
                            if (lastDotIndex != -1)
                            {
                                var tempProdcode = ProdCode.Substring(0, lastDotIndex);
                                // Drops a leading "20" from the stripped code: "201704.AB" becomes
                                // "201704" and then "1704", while "191704.AB" gives "191704".
                                _DisplayProdCode = tempProdcode.StartsWith("20") ? tempProdcode.Substring(2) : tempProdcode;
                            }
                        }
                        else if (!string.IsNullOrEmpty(DataDescription))
                        {
                            // DataDescription wins whenever it is non-empty, even if ProdCode is
                            // empty.
                            _DisplayProdCode = DataDescription;
                        }
                }

                //股指期货展示合约x倍合约名
                if (MarketCodeConstant.IsFXCFES(Mic) && !string.IsNullOrEmpty(ProdCode))
                {
                    // Needs a non-empty ProdCode; without a dot the raw ProdCode from above is
                    // kept.
                    var lastDotIndex = ProdCode.LastIndexOf('.');
                    if (lastDotIndex != -1)
                    {
                        var tempProdcode = ProdCode.Substring(0, lastDotIndex);
                        // Prefixes the multiplier only when ContractUnit is above 1: with
                        // ContractUnit 10 and ProdCode "AB12.CD" the result is "10XAB12"; with 0
                        // or 1 it is "AB12".
                        _DisplayProdCode = ContractUnit <= 1 ? tempProdcode : string.Format("{0}X{1}", ContractUnit, tempProdcode);
                    }
                }

                // -- 增加黄金延期合约特别处理
                if (MarketCodeConstant.IsCJFX(Mic) && !string.IsNullOrEmpty(ProdCode))
                {
                    // Unlike the other branches, the suffix is not stripped here: InterestDays 3
                    // with ProdCode "AB12.CD" gives "3XAB12.CD", and InterestDays of 1 or less
                    // gives "AB12.CD".
                    _DisplayProdCode = InterestDays <= 1 ? ProdCode : string.Format("{0}X{1}", InterestDays, ProdCode);

                }

                return _DisplayProdCode;
            }
            // Assigning a non-empty value pins the display code regardless of the other fields;
            // assigning null or an empty string clears it, so the next read derives it again.
            // Clone and CopyTo never touch this cache, so a clone derives its own value and a
            // CopyTo target keeps its old one.
            set { _DisplayProdCode = value; }
        }

        /// <summary>
        /// InterestDays
        /// </summary>
        public int InterestDays { get; set; }

        /// <summary>
        /// FundData
        /// </summary>
        public FundData FundData { get; set; }

        /// <summary>
        /// Volatility
        /// </summary>
        public decimal Volatility { get; set; }

        /// <summary>
        /// 期权手续费率
        /// </summary>
        public decimal OptionFeeRate { get; set; }

        /// <summary>
        /// 期权手续费类型
        /// </summary>
        public string OptionFeeType { get; set; }

        /// <summary>
        /// 期权投机/保值
        /// </summary>
        public string OptionPortfolioType { get; set; }

        /// <summary>
        /// 期权数据
        /// </summary>
        public FXOptionData FXOptionData { get; set; }

        /// <summary>
        /// DataNameExt
        /// </summary>
        public string DataNameExt { get; set; }

        /// <summary>
        /// BasicPoint
        /// </summary>
        public decimal BasicPoint { get; set; }

        /// <summary>
        /// 修正久期
        /// </summary>
        public decimal ModifiedDuration { get; set; }

        /// <summary>
        /// 修正凸度
        /// </summary>
        public decimal ModifiedConvexity { get; set; }

        /// <summary>
        /// 到期收益率
        /// </summary>
        public decimal MatureRate { get; set; }

        /// <summary>
        /// 排名
        /// </summary>
        public int Rinking { get; set; }

        /// <summary>
        /// AuctionPrice
        /// </summary>
        public decimal AuctionPrice { get; set; }

        /// <summary>
        /// AuctionAmount
        /// </summary>
        public decimal AuctionAmount { get; set; }

        /// <summary>
        /// AuctionBalance
        /// </summary>
        public decimal AuctionBalance { get; set; }

        /// <summary>
        /// YearPreClosePrice
        /// </summary>
        public decimal YearPreClosePrice { get; set; }

        /// <summary>
        /// YearChangePct
        /// </summary>
        public decimal YearChangePct { get; set; }
        
        /// <summary>
        /// UnderlyingHQTypeCode
        /// </summary>
        public string UnderlyingHQTypeCode { get; set; }

        /// <summary>
        /// UnderlyingName
        /// </summary>
        public string UnderlyingName { get; set; }

        #endregion

        #region Public Static Functions

        /// <summary>
        /// Clone
        /// </summary>
        public static QuoteSnapshot Clone(QuoteSnapshot value)
        {
            // value must not be null: the first property read on it throws NullReferenceException.
            // The result starts from the constructor's defaults, and only the properties assigned
            // below are taken from the source; others, such as WAvgBidPrice, DataDescription, the
            // option Greeks and RiseFallLeaders, keep those defaults.
            var data = new QuoteSnapshot();
            // ProdCode, MarketCode and the overridden Name are the identity members Compare checks
            // first.
            data.ProdCode = value.ProdCode;
            data.MarketCode = value.MarketCode;
            data.Name = value.Name;
            data.MarketInfo = value.MarketInfo;
            data.SharesPerHand = value.SharesPerHand;
            data.ClosePrice = value.ClosePrice;
            data.OpenPrice = value.OpenPrice;
            data.HighPrice = value.HighPrice;
            data.CurrentAmount = value.CurrentAmount;
            data.LowPrice = value.LowPrice;
            data.PreClose = value.PreClose;
            data.BuyPrice = value.BuyPrice;
            data.BuySize = value.BuySize;
            data.SellPrice = value.SellPrice;
            data.SellSize = value.SellSize;
            data.Change = value.Change;
            data.ChangePct = value.ChangePct;
            data.LastPrice = value.LastPrice;
            data.Amplitude = value.Amplitude;
            data.ChangeBasePrice = value.ChangeBasePrice;
            data.EntrustRate = value.EntrustRate;
            data.EntrustDiff = value.EntrustDiff;
            data.UpPrice = value.UpPrice;
            data.DownPrice = value.DownPrice;
            data.BusinessCount = value.BusinessCount;
            data.WAvgPrice = value.WAvgPrice;
            data.InAmount = value.InAmount;
            data.OutAmount = value.OutAmount;
            data.CirculationShares = value.CirculationShares;
            data.TotalShares = value.TotalShares;
            data.MarketValue = value.MarketValue;
            data.CirculationValue = value.CirculationValue;
            data.TurnoverRatio = value.TurnoverRatio;
            data.PE = value.PE;
            data.TTMPE = value.TTMPE;
            data.PB = value.PB;
            data.TimeStamp = value.TimeStamp;
            data.DataTime = value.DataTime;
            data.MarketDate = value.MarketDate;
            data.TradeMinutes = value.TradeMinutes;
            data.VolRatio = value.VolRatio;
            data.TotalAmount = value.TotalAmount;
            data.OriginalCurrentAmount = value.OriginalCurrentAmount;
            data.OriginalInAmount = value.OriginalInAmount;
            data.OriginalOutAmount = value.OriginalOutAmount;
            data.OriginalTotalAmount = value.OriginalTotalAmount;
            data.TotalBalance = value.TotalBalance;
            data.EPS = value.EPS;
            data.BPS = value.BPS;
            data.ChangePctMin5 = value.ChangePctMin5;
            data.NationDebetRatio = value.NationDebetRatio;
            data.SettlementPrice = value.SettlementPrice;
            data.PreSettlementPrice = value.PreSettlementPrice;
            data.Position = value.Position;
            data.TradeStatus = value.TradeStatus;
            // The depth lists are rebuilt level by level rather than shared, so changing the
            // clone's levels or their entrust lists does not alter the source; a null source list
            // leaves an empty list here.
            data.BidInfos = new List<BidOfferInfo>();
            if (value.BidInfos != null)
            {
                foreach (var bid in value.BidInfos)
                {
                    // Copies the four scalar members of each level that CompareBidOffer checks
                    // alongside EntrustAmount; any other member of BidOfferInfo, if there is one,
                    // keeps its default in the copy.
                    var item = new BidOfferInfo { No = bid.No, Amount = bid.Amount, Price = bid.Price, EntrustCount = bid.EntrustCount };
                    // Appends the source's entrust amounts to the new level's own EntrustAmount
                    // list one at a time, so the two levels end up with separate lists holding the
                    // same items.
                    bid.EntrustAmount.ForEach(o => item.EntrustAmount.Add(o));
                    data.BidInfos.Add(item);
                }
            }
            // Offers go through the same per-level rebuild as bids.
            data.OfferInfos = new List<BidOfferInfo>();
            if (value.OfferInfos != null)
            {
                foreach (var offer in value.OfferInfos)
                {
                    var item = new BidOfferInfo { No = offer.No, Amount = offer.Amount, Price = offer.Price, EntrustCount = offer.EntrustCount };
                    offer.EntrustAmount.ForEach(o => item.EntrustAmount.Add(o));
                    data.OfferInfos.Add(item);
                }
            }
            // From here on, members are assigned directly, not rebuilt.
            data.NEEQAgreementQuote = value.NEEQAgreementQuote;
            data.NEEQInvestorQuote = value.NEEQInvestorQuote;
            data.NEEQMarketMakerQuote = value.NEEQMarketMakerQuote;
            data.TradeTimeIndex = value.TradeTimeIndex;
            data.Tradingphasecode = value.Tradingphasecode;
            data.AvgPrice = value.AvgPrice;
            // Same list object as the source, not a copy of its items; this keeps Compare's
            // reference check on PinYinSpelling true between a source and its clone.
            data.PinYinSpelling = value.PinYinSpelling;
            data.TotalOffer = value.TotalOffer;
            data.TotalBid = value.TotalBid;
            // The seat lists are shared with the source too, unlike the depth lists above.
            data.BidSeatInfos = value.BidSeatInfos;
            data.OfferSeatInfos = value.OfferSeatInfos;
            data.AmountDelta = value.AmountDelta;
            data.IOPV = value.IOPV;
            data.AutionPrice = value.AutionPrice;
            data.MatchVolume = value.MatchVolume;
            data.ExerciseType = value.ExerciseType;
            data.SpecialMarker = value.SpecialMarker;
            data.Underlying = value.Underlying;
            data.ExerciseDate = value.ExerciseDate;
            data.ExercisePrice = value.ExercisePrice;
            data.ContractUnit = value.ContractUnit;
            // InterestDays and ContractUnit are copied, but DataDescription is not, so in the
            // IsBONDCFES case a clone derives its display code from ProdCode even when the source
            // showed its DataDescription.
            data.InterestDays = value.InterestDays;
            data.ContractCode = value.ContractCode;
            data.CallPut = value.CallPut;
            data.StartTradeDate = value.StartTradeDate;
            data.EndTradeDate = value.EndTradeDate;
            data.ExpireDate = value.ExpireDate;
            data.TickSize = value.TickSize;
            data.SecurityStatusFlag = value.SecurityStatusFlag;
            data.QuoteLevel = value.QuoteLevel;
            data.MemberCount = value.MemberCount;
            data.RiseCount = value.RiseCount;
            data.FallCount = value.FallCount;
            data.FilterTextMatchStartIndex = value.FilterTextMatchStartIndex;
            data.BusinessAmountAfterMarket = value.BusinessAmountAfterMarket;
            data.BusinessBalanceAfterMarket = value.BusinessBalanceAfterMarket;
            data.W52HighPrice = value.W52HighPrice;
            data.W52LowPrice = value.W52LowPrice;
            data.BusinessTerm = value.BusinessTerm;

            // Every property Compare checks is assigned above, so any difference Compare reports
            // between a fresh clone and its source comes from a null depth list becoming an empty
            // one or from the equality rules of the member types.
            return data;
        }

        /// <summary>
        /// CopyTo
        /// </summary>
        public static void CopyTo(QuoteSnapshot target, QuoteSnapshot value)
        {
            // Overwrites target in place, so every holder of that reference sees the new values;
            // both arguments must be non-null. The set of members differs from Clone's: this
            // writes WAvgBidPrice and WAvgOfferPrice, which Clone skips, and skips TTMPE,
            // AvgPrice, PinYinSpelling, TotalOffer, TotalBid, the option fields and QuoteLevel,
            // which Clone copies, so those keep the target's old values.
            target.ProdCode = value.ProdCode;
            target.MarketCode = value.MarketCode;
            target.Name = value.Name;
            target.MarketInfo = value.MarketInfo;
            target.SharesPerHand = value.SharesPerHand;
            target.ClosePrice = value.ClosePrice;
            target.OpenPrice = value.OpenPrice;
            target.HighPrice = value.HighPrice;
            target.CurrentAmount = value.CurrentAmount;
            target.LowPrice = value.LowPrice;
            target.PreClose = value.PreClose;
            target.BuyPrice = value.BuyPrice;
            target.BuySize = value.BuySize;
            target.SellPrice = value.SellPrice;
            target.SellSize = value.SellSize;
            target.Change = value.Change;
            target.ChangePct = value.ChangePct;
            target.LastPrice = value.LastPrice;
            target.Amplitude = value.Amplitude;
            target.ChangeBasePrice = value.ChangeBasePrice;
            target.EntrustRate = value.EntrustRate;
            target.EntrustDiff = value.EntrustDiff;
            target.UpPrice = value.UpPrice;
            target.DownPrice = value.DownPrice;
            target.BusinessCount = value.BusinessCount;
            target.WAvgPrice = value.WAvgPrice;
            target.InAmount = value.InAmount;
            target.OutAmount = value.OutAmount;
            target.CirculationShares = value.CirculationShares;
            target.TotalShares = value.TotalShares;
            target.MarketValue = value.MarketValue;
            target.CirculationValue = value.CirculationValue;
            target.TurnoverRatio = value.TurnoverRatio;
            target.PE = value.PE;
            target.PB = value.PB;
            target.TimeStamp = value.TimeStamp;
            target.DataTime = value.DataTime;
            target.MarketDate = value.MarketDate;
            target.TradeMinutes = value.TradeMinutes;
            target.VolRatio = value.VolRatio;
            target.TotalAmount = value.TotalAmount;
            target.TotalBalance = value.TotalBalance;
            target.EPS = value.EPS;
            target.BPS = value.BPS;
            target.ChangePctMin5 = value.ChangePctMin5;
            target.OriginalCurrentAmount = value.OriginalCurrentAmount;
            target.OriginalInAmount = value.OriginalInAmount;
            target.OriginalOutAmount = value.OriginalOutAmount;
            target.OriginalTotalAmount = value.OriginalTotalAmount;
            target.NationDebetRatio = value.NationDebetRatio;
            target.SettlementPrice = value.SettlementPrice;
            target.PreSettlementPrice = value.PreSettlementPrice;
            target.Position = value.Position;
            target.TradeStatus = value.TradeStatus;
            // Builds a new list from the source's elements, so adding or removing levels on either
            // snapshot afterwards does not affect the other; the elements themselves are not
            // rebuilt as in Clone. A null source list becomes an empty one.
            target.BidInfos = value.BidInfos == null ? new List<BidOfferInfo>() : new List<BidOfferInfo>(value.BidInfos);
            target.OfferInfos = value.OfferInfos == null ? new List<BidOfferInfo>() : new List<BidOfferInfo>(value.OfferInfos);
            target.NEEQAgreementQuote = value.NEEQAgreementQuote;
            target.NEEQInvestorQuote = value.NEEQInvestorQuote;
            target.NEEQMarketMakerQuote = value.NEEQMarketMakerQuote;
            target.IOPV = value.IOPV;
            target.TradeTimeIndex = value.TradeTimeIndex;
            target.Tradingphasecode = value.Tradingphasecode;
            target.BusinessAmountAfterMarket = value.BusinessAmountAfterMarket;
            target.BusinessBalanceAfterMarket = value.BusinessBalanceAfterMarket;
            target.W52LowPrice = value.W52LowPrice;
            target.W52HighPrice = value.W52HighPrice;
            // The weighted bid and offer averages are written only by this helper; Clone and
            // Compare leave them out.
            target.WAvgBidPrice = value.WAvgBidPrice;
            target.WAvgOfferPrice = value.WAvgOfferPrice;
            // After this method runs, Compare can still report a difference, because it checks
            // members such as AvgPrice, PinYinSpelling, QuoteLevel and the option fields that this
            // method does not write.
            target.BusinessTerm = value.BusinessTerm;
        }

        /// <summary>
        /// Compare
        /// </summary>
        public static bool Compare(QuoteSnapshot quoteData, QuoteSnapshot oldQuoteData)
        {
            // Two nulls count as equal and exactly one null as different, so the member checks
            // below only run with both arguments present.
            if (oldQuoteData == null && quoteData == null)
            {
                return true;
            }
            if ((oldQuoteData != null && quoteData == null) || (oldQuoteData == null && quoteData != null))
            {
                return false;
            }
            // Every listed member must match for true. Strings compare by value, decimals by
            // numeric value so 1.0m equals 1.00m, and double fields such as AutionPrice follow
            // IEEE rules, so a NaN there makes a snapshot unequal even to itself. Members not
            // listed, such as TTMPE, the Greeks, InterestDays, the seat lists and TradeTimeIndex,
            // never affect the result.
            return quoteData.ProdCode == oldQuoteData.ProdCode &&
                   quoteData.MarketCode == oldQuoteData.MarketCode &&
                   quoteData.Name == oldQuoteData.Name &&
                   quoteData.MarketInfo == oldQuoteData.MarketInfo &&
                   quoteData.SharesPerHand == oldQuoteData.SharesPerHand &&
                   quoteData.ClosePrice == oldQuoteData.ClosePrice &&
                   quoteData.OpenPrice == oldQuoteData.OpenPrice &&
                   quoteData.HighPrice == oldQuoteData.HighPrice &&
                   quoteData.CurrentAmount == oldQuoteData.CurrentAmount &&
                   quoteData.LowPrice == oldQuoteData.LowPrice &&
                   quoteData.PreClose == oldQuoteData.PreClose &&
                   quoteData.BuyPrice == oldQuoteData.BuyPrice &&
                   quoteData.BuySize == oldQuoteData.BuySize &&
                   quoteData.SellPrice == oldQuoteData.SellPrice &&
                   quoteData.SellSize == oldQuoteData.SellSize &&
                   quoteData.Change == oldQuoteData.Change &&
                   quoteData.ChangePct == oldQuoteData.ChangePct &&
                   quoteData.LastPrice == oldQuoteData.LastPrice &&
                   quoteData.Amplitude == oldQuoteData.Amplitude &&
                   quoteData.ChangeBasePrice == oldQuoteData.ChangeBasePrice &&
                   quoteData.EntrustRate == oldQuoteData.EntrustRate &&
                   quoteData.EntrustDiff == oldQuoteData.EntrustDiff &&
                   quoteData.UpPrice == oldQuoteData.UpPrice &&
                   quoteData.DownPrice == oldQuoteData.DownPrice &&
                   quoteData.BusinessCount == oldQuoteData.BusinessCount &&
                   quoteData.WAvgPrice == oldQuoteData.WAvgPrice &&
                   quoteData.InAmount == oldQuoteData.InAmount &&
                   quoteData.OutAmount == oldQuoteData.OutAmount &&
                   quoteData.CirculationShares == oldQuoteData.CirculationShares &&
                   quoteData.TotalShares == oldQuoteData.TotalShares &&
                   quoteData.MarketValue == oldQuoteData.MarketValue &&
                   quoteData.CirculationValue == oldQuoteData.CirculationValue &&
                   quoteData.TurnoverRatio == oldQuoteData.TurnoverRatio &&
                   quoteData.PE == oldQuoteData.PE &&
                   quoteData.PB == oldQuoteData.PB &&
                   quoteData.TimeStamp == oldQuoteData.TimeStamp &&
                   quoteData.DataTime == oldQuoteData.DataTime &&
                   quoteData.MarketDate == oldQuoteData.MarketDate &&
                   quoteData.OriginalCurrentAmount == oldQuoteData.OriginalCurrentAmount &&
                   quoteData.OriginalInAmount == oldQuoteData.OriginalInAmount &&
                   quoteData.OriginalOutAmount == oldQuoteData.OriginalOutAmount &&
                   quoteData.OriginalTotalAmount == oldQuoteData.OriginalTotalAmount &&
                   quoteData.TradeMinutes == oldQuoteData.TradeMinutes &&
                   quoteData.VolRatio == oldQuoteData.VolRatio &&
                   quoteData.TotalAmount == oldQuoteData.TotalAmount &&
                   quoteData.TotalBalance == oldQuoteData.TotalBalance &&
                   quoteData.EPS == oldQuoteData.EPS &&
                   quoteData.BPS == oldQuoteData.BPS &&
                   quoteData.ChangePctMin5 == oldQuoteData.ChangePctMin5 &&
                   quoteData.NationDebetRatio == oldQuoteData.NationDebetRatio &&
                   quoteData.SettlementPrice == oldQuoteData.SettlementPrice &&
                   quoteData.PreSettlementPrice == oldQuoteData.PreSettlementPrice &&
                   quoteData.Position == oldQuoteData.Position &&
                   quoteData.TradeStatus == oldQuoteData.TradeStatus &&
                   quoteData.NEEQAgreementQuote == oldQuoteData.NEEQAgreementQuote &&
                   quoteData.NEEQInvestorQuote == oldQuoteData.NEEQInvestorQuote &&
                   quoteData.NEEQMarketMakerQuote == oldQuoteData.NEEQMarketMakerQuote &&
                   quoteData.IOPV == oldQuoteData.IOPV &&
                   quoteData.Tradingphasecode == oldQuoteData.Tradingphasecode &&
                   quoteData.AvgPrice == oldQuoteData.AvgPrice &&
                   quoteData.PinYinSpelling == oldQuoteData.PinYinSpelling &&
                   quoteData.TotalOffer == oldQuoteData.TotalOffer &&
                   quoteData.TotalBid == oldQuoteData.TotalBid &&
                   quoteData.AmountDelta == oldQuoteData.AmountDelta &&
                   quoteData.IOPV == oldQuoteData.IOPV &&
                   quoteData.AutionPrice == oldQuoteData.AutionPrice &&
                   quoteData.MatchVolume == oldQuoteData.MatchVolume &&
                   quoteData.ExerciseType == oldQuoteData.ExerciseType &&
                   quoteData.SpecialMarker == oldQuoteData.SpecialMarker &&
                   quoteData.Underlying == oldQuoteData.Underlying &&
                   quoteData.ExerciseDate == oldQuoteData.ExerciseDate &&
                   quoteData.ExercisePrice == oldQuoteData.ExercisePrice &&
                   quoteData.ContractUnit == oldQuoteData.ContractUnit &&
                   quoteData.ContractCode == oldQuoteData.ContractCode &&
                   quoteData.CallPut == oldQuoteData.CallPut &&
                   quoteData.StartTradeDate == oldQuoteData.StartTradeDate &&
                   quoteData.EndTradeDate == oldQuoteData.EndTradeDate &&
                   quoteData.ExpireDate == oldQuoteData.ExpireDate &&
                   quoteData.TickSize == oldQuoteData.TickSize &&
                   quoteData.SecurityStatusFlag == oldQuoteData.SecurityStatusFlag &&
                   quoteData.QuoteLevel == oldQuoteData.QuoteLevel &&
                   quoteData.MemberCount == oldQuoteData.MemberCount &&
                   quoteData.RiseCount == oldQuoteData.RiseCount &&
                   quoteData.FallCount == oldQuoteData.FallCount &&
                   quoteData.FilterTextMatchStartIndex == oldQuoteData.FilterTextMatchStartIndex &&
                   quoteData.BusinessAmountAfterMarket == oldQuoteData.BusinessAmountAfterMarket &&
                   quoteData.BusinessBalanceAfterMarket == oldQuoteData.BusinessBalanceAfterMarket &&
                   quoteData.W52HighPrice == oldQuoteData.W52HighPrice &&
                   quoteData.W52LowPrice == oldQuoteData.W52LowPrice &&
                   CompareBidOffer(quoteData.BidInfos, oldQuoteData.BidInfos) &&
                   CompareBidOffer(quoteData.OfferInfos, oldQuoteData.OfferInfos);
        }

        #endregion

        #region Private Static Functions

        /// <summary>
        /// Checks that two depth lists for the same side hold the same levels in the same order;
        /// Compare passes the newer snapshot's list first and the older one's second, once for bids
        /// and once for offers.
        /// </summary>
        [SuppressMessage("ReSharper", "FunctionComplexityOverflow")]
        [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
        // ReSharper disable once FunctionComplexityOverflow
        static bool CompareBidOffer(List<BidOfferInfo> bidInfos, List<BidOfferInfo> offerInfos)
        {
            // Both null is a match and exactly one null is not, so an empty list and a null list
            // differ.
            if (bidInfos == null && offerInfos == null) return true;
            if ((bidInfos == null && offerInfos != null) || (bidInfos != null && offerInfos == null)) return false;
            // Different level counts fail at once; the two sums below are quick rejections before
            // the per-level loop.
            if (bidInfos.Count != offerInfos.Count) return false;
            // Matching sums do not prove equality: levels with amounts 5 and 3 against 3 and 5 at
            // the same prices give equal totals of 8, and only the loop catches that index 0
            // differs.
            if (bidInfos.Sum(o => o.Amount) != offerInfos.Sum(o => o.Amount)) return false;
            if (bidInfos.Sum(o => o.Price) != offerInfos.Sum(o => o.Price)) return false;
            // Walks both lists by the same index, which stays in range because the counts were
            // checked equal above.
            for (var i = 0; i < bidInfos?.Count; i++)
            {
                // A level matches only if Amount, EntrustCount, No and Price are equal and the
                // EntrustAmount lists are the same object, both null, or both non-null with equal
                // items in the same order; one null and one empty list count as different.
                if (bidInfos[i].Amount != offerInfos[i].Amount ||
                    !(ReferenceEquals(bidInfos[i].EntrustAmount, offerInfos[i].EntrustAmount) || (bidInfos[i].EntrustAmount != null && offerInfos[i].EntrustAmount != null && bidInfos[i].EntrustAmount.SequenceEqual(offerInfos[i].EntrustAmount))) ||
                    bidInfos[i].EntrustCount != offerInfos[i].EntrustCount ||
                    bidInfos[i].No != offerInfos[i].No ||
                    bidInfos[i].Price != offerInfos[i].Price) return false;
            }
            // Every level matched in order.
            return true;
        }

        #endregion
    }
}
