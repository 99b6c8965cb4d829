/*
 * Forwards quote queries for ticks, trends, K-lines, order and transaction records and bond
 * snapshots to back-end objects returned by ConfigManager.GetQuoteBase. Each call asks
 * GetQuoteBase with a key that is usually specific to the operation, plus the caller's market code
 * or null. Most methods are one-line pass-throughs: they hand every argument, including any
 * callback, unchanged to the same-named method on that object and return its result as is.
 * GetKeyboradWizard with filters and GetBondQDBJSnapshots instead go through DispatchByQuoteBase,
 * which is given lambdas for keying, grouping, calling and collecting, and then copy the merged
 * sequence into a new List. The two events keep their handler lists in the fields
 * quoteInitializedHandlers and quoteDataInitializedHandlers.
 */
namespace QUABERIX.Adapter.Quote
{
    public partial class QuoteAdapter : IQuoteAdapter, IQuoteBase
    {
        /// <summary>
        /// Keyboard code search. Without type-code filters the whole query goes to a single
        /// back-end chosen without a market code; with filters the codes are spread across
        /// back-ends by DispatchByQuoteBase and the results merged.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.QuoteSnapshot> GetKeyboradWizard(string searchCode, int maxValue = 20, System.Collections.Generic.IList<string> filterTypeCodes = null, System.Collections.Generic.IList<string> outsideMarketTypeCodes = null)
        {
            // A null filter list means no type-code split, and the single back-end call below
            // receives that same null as filterTypeCodes. An empty but non-null list does not take
            // this path and goes through DispatchByQuoteBase instead.
            if (filterTypeCodes == null)
            {
                // GetQuoteBase gets null for the market code here because the search string is not
                // tied to one market. Whatever the back-end returns, including null, is handed
                // back unchanged and not copied.
                return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(2542), null).GetKeyboradWizard(searchCode, maxValue, filterTypeCodes, outsideMarketTypeCodes);
            }
            // The lambdas, in order: each type code is its own key, a group of codes becomes a
            // List<string>, each back-end runs the same search with the same maxValue but only its
            // share of the codes as the filter, and each back-end result is turned into a list.
            System.Collections.Generic.IEnumerable<QUABERIX.Common.Models.QuoteSnapshot> snapshots = this.DispatchByQuoteBase<QUABERIX.Common.Models.QuoteSnapshot, string, System.Collections.Generic.List<string>, System.Collections.Generic.List<QUABERIX.Common.Models.QuoteSnapshot>>(
                jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(2542),
                filterTypeCodes,
                null,
                code => code,
                codes => System.Linq.Enumerable.ToList(codes),
                (codes, quoteBase) => quoteBase.GetKeyboradWizard(searchCode, maxValue, codes, outsideMarketTypeCodes),
                items => System.Linq.Enumerable.ToList(items));
            // A null from DispatchByQuoteBase is passed through as null rather than turned into an
            // empty list, so callers may see either.
            if (snapshots == null)
            {
                return null;
            }
            // ToList copies the merged sequence into a new List, so the caller gets an IList it
            // can change without touching any list held by the dispatcher.
            return System.Linq.Enumerable.ToList(snapshots);
        }
        /// <summary>
        /// Tick paging by start index: date, startIndex, direction and count go straight to the
        /// back-end chosen by this key and marketCode. This overload and the BusinessType overload
        /// below share that key.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.TickInfo> GetTick(string prodCode, string marketCode, int date = 0, int startIndex = 0, QUABERIX.Common.Models.SearchDirection direction = QUABERIX.Common.Models.SearchDirection.Backward, int count = 0, System.Action<string, string, System.Collections.Generic.IList<QUABERIX.Common.Models.TickInfo>> callback = null)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(2580), marketCode).GetTick(prodCode, marketCode, date, startIndex, direction, count, callback);
        }
        /// <summary>
        /// Same key and market lookup as the overload above, but with a BusinessType and no
        /// callback, so results arrive only through the return value.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.TickInfo> GetTick(string prodCode, string marketCode, QUABERIX.Common.Models.BusinessType businessType, int date = 0, int startIndex = 0, QUABERIX.Common.Models.SearchDirection direction = QUABERIX.Common.Models.SearchDirection.Backward, int count = 0)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(2580), marketCode).GetTick(prodCode, marketCode, businessType, date, startIndex, direction, count);
        }
        /// <summary>
        /// Minute-window variant. endMin defaults to -1 while startMin defaults to 0, and both are
        /// passed unchanged, so the meaning of -1 is left to the back-end.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.TickInfo> GetTickByMin(string prodCode, string marketCode, int date = 0, int startMin = 0, int endMin = -1, int count = 0, System.Action<string, string, System.Collections.Generic.IList<QUABERIX.Common.Models.TickInfo>> callback = null)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(2598), marketCode).GetTickByMin(prodCode, marketCode, date, startMin, endMin, count, callback);
        }
        /// <summary>
        /// startDate and endDate are long, unlike the int date used by the other tick calls, and
        /// default to 0. They are forwarded without any check that start comes before end.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.TickInfo> GetTickByRange(string prodCode, string marketCode, QUABERIX.Common.Models.BusinessType businessType, long startDate = 0, long endDate = 0, System.Action<string, string, System.Collections.Generic.IList<QUABERIX.Common.Models.TickInfo>> callback = null)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(2626), marketCode).GetTickByRange(prodCode, marketCode, businessType, startDate, endDate, callback);
        }
        /// <summary>
        /// Trend lookup. date, dateOffset and minTime default to 0 and are forwarded unchanged.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.TrendInfo> GetTrend(string prodCode, string marketCode, int date = 0, int dateOffset = 0, int minTime = 0, System.Action<string, string, System.Collections.Generic.IList<QUABERIX.Common.Models.TrendInfo>> callback = null)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(2658), marketCode).GetTrend(prodCode, marketCode, date, dateOffset, minTime, callback);
        }
        /// <summary>
        /// Same parameter list as GetTrend but a different key for GetQuoteBase, so the real-time
        /// trend can be served by a different back-end than the plain trend for the same market.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.TrendInfo> GetTrendRealTime(string prodCode, string marketCode, int date = 0, int dateOffset = 0, int minTime = 0, System.Action<string, string, System.Collections.Generic.IList<QUABERIX.Common.Models.TrendInfo>> callback = null)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(2678), marketCode).GetTrendRealTime(prodCode, marketCode, date, dateOffset, minTime, callback);
        }
        /// <summary>
        /// Takes no date arguments, so only the product, the market and the optional callback reach
        /// the back-end.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.TrendInfo> GetTrendDay5(string prodCode, string marketCode, System.Action<string, string, System.Collections.Generic.IList<QUABERIX.Common.Models.TrendInfo>> callback = null)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(2714), marketCode).GetTrendDay5(prodCode, marketCode, callback);
        }
        /// <summary>
        /// First of three GetKLineByOffset overloads that share one key. The type of the third
        /// argument (KLinePeriod, RelateType or FillKlineType) decides which overload a call binds
        /// to. Defaults here are daily bars, time 0, count 200, backward search and Original mode.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.KLineInfo> GetKLineByOffset(string prodCode, string marketCode, QUABERIX.Common.Models.KLinePeriod period = QUABERIX.Common.Models.KLinePeriod.Day, int date = 0, int time = 0, int count = 200, QUABERIX.Common.Models.SearchDirection direction = QUABERIX.Common.Models.SearchDirection.Backward, QUABERIX.Common.Models.RightRecoveryMode mode = QUABERIX.Common.Models.RightRecoveryMode.Original, System.Action<string, string, System.Collections.Generic.IList<QUABERIX.Common.Models.KLineInfo>> callback = null)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(2742), marketCode).GetKLineByOffset(prodCode, marketCode, period, date, time, count, direction, mode, callback);
        }
        /// <summary>
        /// RelateType is required here, which separates this overload from the first. All other
        /// arguments are forwarded in the same order.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.KLineInfo> GetKLineByOffset(string prodCode, string marketCode, QUABERIX.Common.Models.RelateType relateType, QUABERIX.Common.Models.KLinePeriod period = QUABERIX.Common.Models.KLinePeriod.Day, int date = 0, int time = 0, int count = 200, QUABERIX.Common.Models.SearchDirection direction = QUABERIX.Common.Models.SearchDirection.Backward, QUABERIX.Common.Models.RightRecoveryMode mode = QUABERIX.Common.Models.RightRecoveryMode.Original, System.Action<string, string, System.Collections.Generic.IList<QUABERIX.Common.Models.KLineInfo>> callback = null)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(2742), marketCode).GetKLineByOffset(prodCode, marketCode, relateType, period, date, time, count, direction, mode, callback);
        }
        /// <summary>
        /// Uses the same key as the GetKLineByOffset overloads, so for a given market it reaches
        /// the same back-end as they do. The BusinessType goes along as the third argument.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.KLineInfo> GetKLineByOffsetWithType(string prodCode, string marketCode, QUABERIX.Common.Models.BusinessType businessType, QUABERIX.Common.Models.KLinePeriod period = QUABERIX.Common.Models.KLinePeriod.Day, int date = 0, int time = 0, int count = 200, QUABERIX.Common.Models.SearchDirection direction = QUABERIX.Common.Models.SearchDirection.Backward, QUABERIX.Common.Models.RightRecoveryMode mode = QUABERIX.Common.Models.RightRecoveryMode.Original, System.Action<string, string, System.Collections.Generic.IList<QUABERIX.Common.Models.KLineInfo>> callback = null)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(2742), marketCode).GetKLineByOffsetWithType(prodCode, marketCode, businessType, period, date, time, count, direction, mode, callback);
        }
        /// <summary>
        /// Defaults differ from the other offset overloads: one-minute bars and time -1 instead of
        /// daily bars and time 0, with fillKlineType defaulting to Need.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.KLineInfo> GetKLineByOffset(string prodCode, string marketCode, QUABERIX.Common.Models.FillKlineType fillKlineType = QUABERIX.Common.Models.FillKlineType.Need, QUABERIX.Common.Models.KLinePeriod period = QUABERIX.Common.Models.KLinePeriod.Minute1, int date = 0, int time = -1, int count = 200, QUABERIX.Common.Models.SearchDirection direction = QUABERIX.Common.Models.SearchDirection.Backward, QUABERIX.Common.Models.RightRecoveryMode mode = QUABERIX.Common.Models.RightRecoveryMode.Original, System.Action<string, string, System.Collections.Generic.IList<QUABERIX.Common.Models.KLineInfo>> callback = null)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(2742), marketCode).GetKLineByOffset(prodCode, marketCode, fillKlineType, period, date, time, count, direction, mode, callback);
        }
        /// <summary>
        /// The range variants default mode to Forward, whereas the offset variants default it to
        /// Original. Omitting mode therefore sends different values to the back-end for the two
        /// families.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.KLineInfo> GetKLineByRange(string prodCode, string marketCode, long startDate, long endDate, QUABERIX.Common.Models.KLinePeriod period = QUABERIX.Common.Models.KLinePeriod.Day, QUABERIX.Common.Models.RightRecoveryMode mode = QUABERIX.Common.Models.RightRecoveryMode.Forward, System.Action<string, string, System.Collections.Generic.IList<QUABERIX.Common.Models.KLineInfo>> callback = null)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(2778), marketCode).GetKLineByRange(prodCode, marketCode, startDate, endDate, period, mode, callback);
        }
        /// <summary>
        /// Same key and defaults as the overload above, with a required RelateType inserted after
        /// the two dates.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.KLineInfo> GetKLineByRange(string prodCode, string marketCode, long startDate, long endDate, QUABERIX.Common.Models.RelateType relateType, QUABERIX.Common.Models.KLinePeriod period = QUABERIX.Common.Models.KLinePeriod.Day, QUABERIX.Common.Models.RightRecoveryMode mode = QUABERIX.Common.Models.RightRecoveryMode.Forward, System.Action<string, string, System.Collections.Generic.IList<QUABERIX.Common.Models.KLineInfo>> callback = null)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(2778), marketCode).GetKLineByRange(prodCode, marketCode, startDate, endDate, relateType, period, mode, callback);
        }
        /// <summary>
        /// The bounds here are startDateTime and endDateTime and go through as given, together with
        /// the fill type. The key is the one shared by all three range overloads.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.KLineInfo> GetKLineByRange(string prodCode, string marketCode, long startDateTime, long endDateTime, QUABERIX.Common.Models.FillKlineType fillKlineType, QUABERIX.Common.Models.KLinePeriod period = QUABERIX.Common.Models.KLinePeriod.Day, QUABERIX.Common.Models.RightRecoveryMode mode = QUABERIX.Common.Models.RightRecoveryMode.Forward, System.Action<string, string, System.Collections.Generic.IList<QUABERIX.Common.Models.KLineInfo>> callback = null)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(2778), marketCode).GetKLineByRange(prodCode, marketCode, startDateTime, endDateTime, fillKlineType, period, mode, callback);
        }
        /// <summary>
        /// The codes can span several markets, so GetQuoteBase is given null as the market and one
        /// back-end receives the whole list unsplit. The callback receives the code list rather
        /// than a single product and market.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.KLineInfo> GetGroupKLineByOffset(System.Collections.Generic.List<QUABERIX.Common.Models.QuoteCode> codes, QUABERIX.Common.Models.KLinePeriod period = QUABERIX.Common.Models.KLinePeriod.Day, int date = 0, int time = 0, int count = 200, QUABERIX.Common.Models.SearchDirection direction = QUABERIX.Common.Models.SearchDirection.Backward, QUABERIX.Common.Models.RightRecoveryMode mode = QUABERIX.Common.Models.RightRecoveryMode.Original, System.Action<System.Collections.Generic.List<QUABERIX.Common.Models.QuoteCode>, System.Collections.Generic.IList<QUABERIX.Common.Models.KLineInfo>> callback = null)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(2812), null).GetGroupKLineByOffset(codes, period, date, time, count, direction, mode, callback);
        }
        /// <summary>
        /// Also resolved with a null market, as for group K-lines, so the whole list of monitor
        /// models goes to one back-end in a single call.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.KLineInfo> GetOptionCompositeBuildMonitorKLineByOffset(System.Collections.Generic.List<QUABERIX.Common.Models.OptionCompositeBuildMonitorModel> codes, QUABERIX.Common.Models.KLinePeriod period = QUABERIX.Common.Models.KLinePeriod.Day, int date = 0, int time = 0, int count = 200, QUABERIX.Common.Models.SearchDirection direction = QUABERIX.Common.Models.SearchDirection.Backward, QUABERIX.Common.Models.RightRecoveryMode mode = QUABERIX.Common.Models.RightRecoveryMode.Original, System.Action<System.Collections.Generic.List<QUABERIX.Common.Models.QuoteCode>, System.Collections.Generic.IList<QUABERIX.Common.Models.KLineInfo>> callback = null)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(970), null).GetOptionCompositeBuildMonitorKLineByOffset(codes, period, date, time, count, direction, mode, callback);
        }
        /// <summary>
        /// Returns nothing. mic is passed straight to the back-end picked with a null market, and
        /// that back-end decides what gets cleared.
        /// </summary>
        public void ClearOptionCompositeBuildMonitorCache(string mic)
        {
            this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1140), null).ClearOptionCompositeBuildMonitorCache(mic);
        }
        /// <summary>
        /// Despite the group name, this takes a single product and market and forwards them like
        /// GetTick, only with its own key.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.TickInfo> GetGroupTick(string prodCode, string marketCode, int date = 0, int startIndex = 0, QUABERIX.Common.Models.SearchDirection direction = QUABERIX.Common.Models.SearchDirection.Backward, int count = 0, System.Action<string, string, System.Collections.Generic.IList<QUABERIX.Common.Models.TickInfo>> callback = null)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(2858), marketCode).GetGroupTick(prodCode, marketCode, date, startIndex, direction, count, callback);
        }
        /// <summary>
        /// Like GetGroupTick, this takes one product and market and forwards the GetTrend-style
        /// arguments unchanged under its own key.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.TrendInfo> GetGroupTrend(string prodCode, string marketCode, int date = 0, int dateOffset = 0, int minTime = 0, System.Action<string, string, System.Collections.Generic.IList<QUABERIX.Common.Models.TrendInfo>> callback = null)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(2886), marketCode).GetGroupTrend(prodCode, marketCode, date, dateOffset, minTime, callback);
        }
        /// <summary>
        /// startDate and endData default to 0 and are forwarded unchanged, with no ordering check
        /// between them.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.OptionIVTrendInfo> GetOptionIVTrend(string prodCode, string marketCode, int startDate = 0, int endData = 0, System.Action<string, string, System.Collections.Generic.IList<QUABERIX.Common.Models.OptionIVTrendInfo>> callback = null)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(2916), marketCode).GetOptionIVTrend(prodCode, marketCode, startDate, endData, callback);
        }
        /// <summary>
        /// Has no callback, so the result is available only as the return value.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.OcallTickInfo> GetOcallTick(string prodCode, string marketCode, int date = 0)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(2952), marketCode).GetOcallTick(prodCode, marketCode, date);
        }
        /// <summary>
        /// marketCode is both the argument used to pick the back-end and the only argument passed
        /// on to it.
        /// </summary>
        public string GetGilCode(string marketCode)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(2980), marketCode).GetGilCode(marketCode);
        }
        /// <summary>
        /// The L1 calls default count to 50 and take date last, unlike GetTick, where count
        /// defaults to 0 and date comes first.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.TranscationInfo> GetL1Transcation(string prodCode, string marketCode, int startIndex = 0, QUABERIX.Common.Models.SearchDirection direction = QUABERIX.Common.Models.SearchDirection.Backward, int count = 50, int date = 0)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(3004), marketCode).GetL1Transcation(prodCode, marketCode, startIndex, direction, count, date);
        }
        /// <summary>
        /// Same argument order and defaults as GetL1Transcation, but with its own key.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.OrderInfo> GetL1Order(string prodCode, string marketCode, int startIndex = 0, QUABERIX.Common.Models.SearchDirection direction = QUABERIX.Common.Models.SearchDirection.Backward, int count = 50, int date = 0)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(3040), marketCode).GetL1Order(prodCode, marketCode, startIndex, direction, count, date);
        }
        /// <summary>
        /// Single-bond lookup. The callback, if given, is forwarded together with the product and
        /// market codes.
        /// </summary>
        public QUABERIX.Common.Models.BondGSCJSnapshot GetBondGSCJSnapshot(string prodCode, string marketCode, System.Action<string, string, QUABERIX.Common.Models.BondGSCJSnapshot> callback = null)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(3064), marketCode).GetBondGSCJSnapshot(prodCode, marketCode, callback);
        }
        /// <summary>
        /// Takes only a market code, which selects the back-end and is also passed on as the market
        /// whose snapshots are requested.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.BondGSCJSnapshot> GetAllBondGSCJSnapshots(string marketCode, System.Action<string, System.Collections.Generic.IList<QUABERIX.Common.Models.BondGSCJSnapshot>> callback = null)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(3106), marketCode).GetAllBondGSCJSnapshots(marketCode, callback);
        }
        /// <summary>
        /// Same shape as GetAllBondGSCJSnapshots, but with its own key and the QDBJ snapshot type.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.BondQDBJSnapshot> GetAllBondQDBJSnapshots(string marketCode, System.Action<string, System.Collections.Generic.IList<QUABERIX.Common.Models.BondQDBJSnapshot>> callback = null)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(3156), marketCode).GetAllBondQDBJSnapshots(marketCode, callback);
        }
        /// <summary>
        /// Uses the same key as the batch GetBondQDBJSnapshots below. Its callback takes just the
        /// snapshot, without the product and market codes.
        /// </summary>
        public QUABERIX.Common.Models.BondQDBJSnapshot GetBondQDBJSnapshot(string prodCode, string marketCode, System.Action<QUABERIX.Common.Models.BondQDBJSnapshot> callback = null)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(3206), marketCode).GetBondQDBJSnapshot(prodCode, marketCode, callback);
        }
        /// <summary>
        /// Batch variant: each product key is keyed by its MarketCode, matching how the single-item
        /// methods pick a back-end by market code. Each back-end call gets its codes as a new
        /// List&lt;QuoteCode&gt;.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.BondQDBJSnapshot> GetBondQDBJSnapshots(System.Collections.Generic.IList<QUABERIX.Common.Models.QuoteCode> productKeys, System.Action<System.Collections.Generic.IList<QUABERIX.Common.Models.BondQDBJSnapshot>> callback = null)
        {
            // The caller's callback is handed to DispatchByQuoteBase, while each per-back-end call below
            // passes null, so the callback is never given directly to an individual back-end.
            System.Collections.Generic.IEnumerable<QUABERIX.Common.Models.BondQDBJSnapshot> snapshots = this.DispatchByQuoteBase<QUABERIX.Common.Models.BondQDBJSnapshot, QUABERIX.Common.Models.QuoteCode, System.Collections.Generic.List<QUABERIX.Common.Models.QuoteCode>, System.Collections.Generic.IList<QUABERIX.Common.Models.BondQDBJSnapshot>>(
                jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(3206),
                productKeys,
                callback,
                code => code.MarketCode,
                codes => System.Linq.Enumerable.ToList(codes),
                (codes, quoteBase) => quoteBase.GetBondQDBJSnapshots(codes, null),
                items => System.Linq.Enumerable.ToList(items));
            // A null merged result is returned as null. Otherwise the sequence is copied into a
            // new List that the caller owns.
            if (snapshots == null)
            {
                return null;
            }
            return System.Linq.Enumerable.ToList(snapshots);
        }
        /// <summary>
        /// execType is forwarded unchanged, and the callback receives it along with the product and
        /// market codes.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.NewBondMarketOrder> GetNewBondMarketOrder(string prodCode, string marketCode, string execType, System.Action<string, string, string, System.Collections.Generic.IList<QUABERIX.Common.Models.NewBondMarketOrder>> callback = null)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(3248), marketCode).GetNewBondMarketOrder(prodCode, marketCode, execType, callback);
        }
        /// <summary>
        /// Same argument pattern as GetNewBondMarketOrder, with its own key and the transaction
        /// result type.
        /// </summary>
        public System.Collections.Generic.IList<QUABERIX.Common.Models.NewBondTranscationInfo> GetNewBondTranscationInfo(string prodCode, string marketCode, string execType, System.Action<string, string, string, System.Collections.Generic.IList<QUABERIX.Common.Models.NewBondTranscationInfo>> callback = null)
        {
            return this.ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(3294), marketCode).GetNewBondTranscationInfo(prodCode, marketCode, execType, callback);
        }
        /// <summary>
        /// Raised when quote initialization completes; the accessors below keep the handler list in
        /// quoteInitializedHandlers without a lock, so subscribers may attach or detach from any thread.
        /// </summary>
        public event OnQuoteInitializedEventHandler OnQuoteInitialized
        {
            add
            {
                // Reads the handler field once. Each retry below reuses the value that
                // CompareExchange returned instead of reading the field again.
                OnQuoteInitializedEventHandler current = quoteInitializedHandlers;
                OnQuoteInitializedEventHandler previous;
                do
                {
                    previous = current;
                    // Delegate.Combine builds a new invocation list and leaves previous untouched.
                    // When there are no handlers yet (null), the result is just value, and adding
                    // the same handler twice makes it run twice.
                    OnQuoteInitializedEventHandler combined = (OnQuoteInitializedEventHandler)System.Delegate.Combine(previous, value);
                    // The swap happens only if the field still holds previous. CompareExchange
                    // returns what the field held, so a mismatch means another thread changed it,
                    // and the loop retries with that newer list.
                    current = System.Threading.Interlocked.CompareExchange(ref quoteInitializedHandlers, combined, previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove
            {
                OnQuoteInitializedEventHandler current = quoteInitializedHandlers;
                OnQuoteInitializedEventHandler previous;
                do
                {
                    previous = current;
                    // Delegate.Remove takes out the last occurrence of value. If value is not
                    // subscribed, it returns previous unchanged; removing the only handler yields
                    // null, which leaves the event with no subscribers.
                    OnQuoteInitializedEventHandler remaining = (OnQuoteInitializedEventHandler)System.Delegate.Remove(previous, value);
                    // Same swap-and-retry as in add, so an add and a remove running at the same
                    // time cannot drop each other's change.
                    current = System.Threading.Interlocked.CompareExchange(ref quoteInitializedHandlers, remaining, previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        /// <summary>
        /// Raised when quote data initialization completes; handlers live in quoteDataInitializedHandlers and are
        /// added and removed with the same lock-free compare-and-swap pattern as
        /// OnQuoteInitialized.
        /// </summary>
        public event OnQuoteDataInitializedEventHandler OnQuoteDataInitialized
        {
            add
            {
                // Single initial read of quoteDataInitializedHandlers. Later passes of the loop
                // take the value from CompareExchange instead.
                OnQuoteDataInitializedEventHandler current = quoteDataInitializedHandlers;
                OnQuoteDataInitializedEventHandler previous;
                // Retries until no other thread has replaced quoteDataInitializedHandlers between the read and the
                // exchange, so concurrent add calls cannot overwrite each other.
                do
                {
                    previous = current;
                    // Combining with a null current list returns value itself, so the first
                    // subscriber becomes the whole invocation list.
                    OnQuoteDataInitializedEventHandler combined = (OnQuoteDataInitializedEventHandler)System.Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref quoteDataInitializedHandlers, combined, previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove
            {
                OnQuoteDataInitializedEventHandler current = quoteDataInitializedHandlers;
                OnQuoteDataInitializedEventHandler previous;
                do
                {
                    previous = current;
                    // Removing a handler that was never added returns previous unchanged. The
                    // exchange below then still succeeds, because the field still equals previous.
                    OnQuoteDataInitializedEventHandler remaining = (OnQuoteDataInitializedEventHandler)System.Delegate.Remove(previous, value);
                    // Equal references mean the swap took effect. Any other value is the newer
                    // list written by another thread, and the loop removes value from that list.
                    current = System.Threading.Interlocked.CompareExchange(ref quoteDataInitializedHandlers, remaining, previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
    }
}
