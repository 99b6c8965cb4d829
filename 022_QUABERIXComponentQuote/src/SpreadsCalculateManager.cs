/*
 * Builds a spread series from two instruments, a long leg and a short leg, as either a difference
 * or a ratio. Each leg is scaled by its ratio and offset, and the short leg can also be adjusted
 * by an exchange rate. InitStockAsync stores the two snapshots, fetches the exchange rate and
 * raises OnStockChanged. CalcSpreadsTradePeriods builds the periods that live ticks are checked
 * against on non-Day charts. InitTrendData or InitKlineDataAsync clear the state, line up both
 * series by timestamp into UnCalculateData rows, and compute one SpreadsValue per row.
 * SpreadsMoreKlineAsync adds further bars, and AddLongQuoteSnapshots or AddShortQuoteSnapshots
 * update a single timestamp from live prices before publishing the value and section statistics.
 */
using QUABERIX.Common.Models;
using QUABERIX.Common.Models.Quote.Model;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Engine.QFormula;
using ModulusFE;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using HSUCF.Log;

namespace QUABERIX.Component.Quote
{
    public class SpreadsCalculateManager
    {
        /// <summary>
        /// Static, so every instance of this class serializes on the same lock object. It guards
        /// the row list, the value list and the section indices while ticks and init runs touch
        /// them.
        /// </summary>
        static readonly object _CalcSpreadsLocker = new object();
        QUABERIX.Common.Models.QuoteSnapshot _LongStock;
        QUABERIX.Common.Models.QuoteSnapshot _ShortStock;
        ExchangeHelper _ExchangeHelper;
        /// <summary>
        /// Computed spreads, kept sorted by DateTime by CalcSpreadsValues. Each entry corresponds
        /// by timestamp to a row in _UnCalculateDatas.
        /// </summary>
        List<SpreadsValue> _CalcSpreadsValues;
        /// <summary>
        /// Aligned long/short price rows that feed _CalcSpreadsValues. Short prices here are
        /// already divided by the exchange rate when that option is on.
        /// </summary>
        List<UnCalculateData> _UnCalculateDatas;
        /// <summary>
        /// Set for the duration of an init run so that AddLongQuoteSnapshots and
        /// AddShortQuoteSnapshots drop incoming ticks instead of mixing them into a half-built
        /// series.
        /// </summary>
        bool _QueryTrendInfoWorking = false;
        /// <summary>
        /// Starts at 1, so dividing the short price by it changes nothing until InitStockAsync has
        /// fetched a real rate.
        /// </summary>
        decimal _LastExchangeRate = 1;

        EventHandler _OnStockChanged;
        public event EventHandler OnStockChanged
        {
            add { _OnStockChanged += value; }
            remove { _OnStockChanged -= value; }
        }

        EventHandler _OnInitDataCompleted;
        public event EventHandler OnInitDataCompleted
        {
            add { _OnInitDataCompleted += value; }
            remove { _OnInitDataCompleted -= value; }
        }

        SpreadsValuePublishHandleEvent _OnSpreadsValuePublished;
        public event SpreadsValuePublishHandleEvent OnSpreadsValuePublished
        {
            add { _OnSpreadsValuePublished += value; }
            remove { _OnSpreadsValuePublished -= value; }
        }

        SpreadsDataPublishHandleEvent _OnSpreadsDataPublished;
        public event SpreadsDataPublishHandleEvent OnSpreadsDataPublished
        {
            add { _OnSpreadsDataPublished += value; }
            remove { _OnSpreadsDataPublished -= value; }
        }

        SpreadsValuesSectionHandleEvent _OnSpreadsValuesSectionChanged;
        public event SpreadsValuesSectionHandleEvent OnSpreadsValuesSectionChanged
        {
            add { _OnSpreadsValuesSectionChanged += value; }
            remove { _OnSpreadsValuesSectionChanged -= value; }
        }

        MoreSpreadsValuesInitHandleEvent _OnMoreSpreadsValuesInit;
        public event MoreSpreadsValuesInitHandleEvent OnMoreSpreadsValuesInit
        {
            add { _OnMoreSpreadsValuesInit += value; }
            remove { _OnMoreSpreadsValuesInit -= value; }
        }
        /// <summary>
        /// 多头
        /// </summary>
        public QUABERIX.Common.Models.QuoteSnapshot LongStock
        {
            get { return _LongStock; }
            private set { _LongStock = value; }
        }
        /// <summary>
        /// 空头
        /// </summary>
        public QUABERIX.Common.Models.QuoteSnapshot ShortStock
        {
            get { return _ShortStock; }
            private set { _ShortStock = value; }
        }
        public decimal LastExchangeRate
        {
            get { return _LastExchangeRate; }
            private set { _LastExchangeRate = value; }
        }

        public TradePeriods TradePeriods { get; private set; }
        public StockChartType ChartType { get; set; }

        public IEnumerable<SpreadsValue> SpreadsValues
        {
            get
            {
                if (this.ChartType == StockChartType.Day)
                {
                    // For Day charts only the section chosen through
                    // CalculateSectionSpreadsData(int,int) is exposed. For example, with start 10
                    // and end 30, items 10 to 29 (20 values) are returned. When start is not below
                    // end, as after an init reset to 0/0, the whole list is returned.
                    return _SectionStartIndex < _SectionEndIndex ? _CalcSpreadsValues.Skip(_SectionStartIndex).Take(_SectionEndIndex - _SectionStartIndex) : _CalcSpreadsValues;
                }
                else
                {
                    return _CalcSpreadsValues;
                }
            }
        }

        public IEnumerable<UnCalculateData> UnCalculateDatas
        {
            get { return _UnCalculateDatas; }
        }

        SpreadsCalculateModel _CalculateModel;
        public SpreadsCalculateModel CalculateModel
        {
            get { return _CalculateModel; }
            set { _CalculateModel = value; }
        }

        /// <summary>
        /// The ExchangeHelper is created and initialized once per manager and reused by every
        /// exchange-rate lookup below.
        /// </summary>
        public SpreadsCalculateManager(SpreadsCalculateModel spreadsCalculateModel)
        {
            _CalcSpreadsValues = new List<SpreadsValue>();
            _UnCalculateDatas = new List<UnCalculateData>();

            CalculateModel = spreadsCalculateModel;

            _ExchangeHelper = new ExchangeHelper();
            _ExchangeHelper.Initialize();
        }

        /// <summary>
        /// Reset to null by InitStockAsync. When set, ConvertKlineDataToUnCalculatedData skips
        /// every bar dated before it.
        /// </summary>
        public DateTime? IssueDate = null;

        /// <summary>
        /// async void, so callers cannot await it. They learn of completion only through
        /// OnStockChanged, which is raised on every path once LastExchangeRate has been settled.
        /// </summary>
        public async void InitStockAsync(QUABERIX.Common.Models.QuoteSnapshot longStock, QUABERIX.Common.Models.QuoteSnapshot shortStock)
        {
            this.LongStock = longStock;
            this.ShortStock = shortStock;
            this.IssueDate = null;
            // A missing leg, or the same instrument on both sides, needs no conversion, so the
            // rate is forced to 1 and no lookup is made.
            if (this.LongStock == null || shortStock == null || this.LongStock.Equals(this.ShortStock))
            {
                LastExchangeRate = 1;
                this._OnStockChanged?.Invoke(this, new EventArgs());
                return;
            }
            try
            {
                LastExchangeRate = await _ExchangeHelper.GetLastExchangeRate(LongStock, ShortStock);
            }
            catch (Exception exc)
            {
                // A failed lookup falls back to rate 1, so short prices stay unconverted rather
                // than leaving the previous pair's rate in place.
                LastExchangeRate = 1;
                QuoteLogger.Logger.LogException(exc, typeof(SpreadsCalculateManager).ToString() + "InitStockAsync Error!");
            }
            this._OnStockChanged?.Invoke(this, new EventArgs());
        }


        public void InitTrendData(IList<TrendInfo> longTrendInfos, IList<TrendInfo> shortTrendInfos)
        {
            // Null input returns before anything is cleared, so the previous series and section
            // stay intact and OnInitDataCompleted is not raised.
            if (longTrendInfos == null || shortTrendInfos == null)
                return;
            // Raised before the clear so that live ticks arriving during conversion are rejected
            // by the Add methods.
            _QueryTrendInfoWorking = true;
            lock (_CalcSpreadsLocker)
            {
                _SectionStartIndex = 0;
                _SectionEndIndex = 0;
                _UnCalculateDatas.Clear();
                _CalcSpreadsValues.Clear();
            }

            // Same-market series are paired by position rather than by timestamp; see
            // ConvertTrendDataToUnCalculatedData.
            if (LongStock.MarketCode.Equals(ShortStock.MarketCode))//如果是同计量方式则不走UDF，而是走同时间横向运算
            {
                // Assigns a new list instead of filling the cleared one; the section indices were
                // reset above, as in the K-line path.
                this._UnCalculateDatas = ConvertTrendDataToUnCalculatedData(longTrendInfos, shortTrendInfos, true);
            }
            else
            {
                this._UnCalculateDatas = ConvertTrendDataToUnCalculatedData(longTrendInfos, shortTrendInfos);
            }
            SpreadsValue oldValue = null;
            // oldValue is discarded here. The lists were just cleared, so each row appends or
            // inserts a fresh value in time order.
            for (int i = 0; i < this._UnCalculateDatas.Count; i++)
            {
                CalcSpreadsValues(_UnCalculateDatas[i], ref oldValue);
            }
            _QueryTrendInfoWorking = false;
            // Raised only after every row has a computed value, so handlers can read SpreadsValues
            // in full.
            this._OnInitDataCompleted?.Invoke(this, new EventArgs());
        }

        public async Task InitKlineDataAsync(List<KLineInfo> longKlineInfos, List<KLineInfo> shortKlineInfos)
        {
            if (longKlineInfos == null || shortKlineInfos == null)
                return;
            _QueryTrendInfoWorking = true;
            lock (_CalcSpreadsLocker)
            {
                _SectionStartIndex = 0;
                _SectionEndIndex = 0;
                _UnCalculateDatas.Clear();
                _CalcSpreadsValues.Clear();
            }
            // The converter is itself async. Task.Run with a lambda returning a Task unwraps it,
            // so the await yields the finished row list, which fills the cleared list in place.
            this._UnCalculateDatas.AddRange(await System.Threading.Tasks.Task.Run(() => { return ConvertKlineDataToUnCalculatedData(longKlineInfos, shortKlineInfos); }));
            SpreadsValue oldValue = null;
            for (int i = 0; i < this._UnCalculateDatas.Count; i++)
            {
                CalcSpreadsValues(_UnCalculateDatas[i], ref oldValue);
            }
            _QueryTrendInfoWorking = false;
            this._OnInitDataCompleted?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Adds a further batch of bars without clearing anything or setting the busy flag. Values
        /// go into _CalcSpreadsValues at their time position, or update an existing timestamp in
        /// place.
        /// </summary>
        public async Task SpreadsMoreKlineAsync(List<KLineInfo> longKlineInfos, List<KLineInfo> shortKlineInfos)
        {
            List<UnCalculateData> ccc = await System.Threading.Tasks.Task.Run(() =>
            {
                return ConvertKlineDataToUnCalculatedData(longKlineInfos, shortKlineInfos);
            });

            List<SpreadsValue> moreValues = new List<SpreadsValue>();
            SpreadsValue oldValue = null;
            // A fresh oldValue per batch. The returned values are collected in the same order as
            // the rows so handlers can pair ccc[i] with moreValues[i].
            ccc.ForEach(x =>
            {
                moreValues.Add(CalcSpreadsValues(x, ref oldValue));
            });
            this._OnMoreSpreadsValuesInit?.Invoke(ccc, moreValues);
            // New rows are placed ahead of the existing ones. The row list therefore stays in time
            // order only when the batch is earlier than what is already loaded.
            this._UnCalculateDatas = ccc.Concat(this._UnCalculateDatas).ToList();
        }

        public void AddLongQuoteSnapshots(decimal price, DateTime date)
        {
            UnCalculateData data;
            lock (_CalcSpreadsLocker)
            {
                // Ticks are ignored until both the model leg and the snapshot are set, and while
                // an init run holds the busy flag.
                if (this.CalculateModel == null || this.CalculateModel.LongStock == null || this.LongStock == null || _QueryTrendInfoWorking)
                    return;
                // In intersection mode a leg with STOPT status would leave nothing to pair with,
                // so ticks for either leg are dropped.
                if (CalculateModel.TimeShowType == DateTimeShowType.InterSection)
                {
                    if (LongStock.TradeStatus == TradeStatus.STOPT || ShortStock.TradeStatus == TradeStatus.STOPT)
                        return;
                }
                if (ChartType != StockChartType.Day)
                {
                    if (LongStock.TradeStatus == TradeStatus.Suspend || ShortStock.TradeStatus == TradeStatus.Suspend)
                        return;
                    // TradePeriods is built by CalcSpreadsTradePeriods, which must have run before
                    // ticks arrive on non-Day charts. A tick outside every period is discarded.
                    if (!this.TradePeriods.Exists(x => x.Contains(date)))
                        return;
                }

                // Rows are matched by exact DateTime. A tick at an existing time overwrites that
                // row's long price instead of adding a row.
                data = this._UnCalculateDatas.Find(x => x.DateTime == date);
                if (data == null)
                {
                    data = new UnCalculateData() { DateTime = date };
                    // A new row needs a short price too. It carries forward the last row's short
                    // price, which is the tail of the list rather than necessarily the nearest
                    // earlier time.
                    var tmp = _UnCalculateDatas.LastOrDefault();
                    if (tmp != null)
                    {
                        data.ShortPrice = tmp.ShortPrice;
                    }
                    else
                    {
                        // With no rows yet, the short snapshot price is converted like the other
                        // short prices. For example, last price 14.40 with rate 7.2 and conversion
                        // on gives 2.00, rounded to PricePrecision.
                        data.ShortPrice = this.CalculateModel.IsCalculateExchangeRate ? ShortStock.LastPrice / LastExchangeRate : ShortStock.LastPrice;
                        data.ShortPrice = Math.Round(data.ShortPrice, CalculateModel.PricePrecision);
                    }
                    // Appended at the end of the row list, while CalcSpreadsValues places its
                    // value by time.
                    this._UnCalculateDatas.Add(data);
                }
                data.LongPrice = price;
            }
            SpreadsValue oldValue = null;
            int tmpCount;
            SpreadsValue spreadsValue;
            lock (_CalcSpreadsLocker)
            {
                // The count before calculation tells whether this tick added a value (count grows)
                // or updated one (count unchanged). It is compared with the section end below.
                tmpCount = this._CalcSpreadsValues.Count;
                spreadsValue = CalcSpreadsValues(data, ref oldValue);
            }
            // Non-Day charts always publish. Day charts publish only when the section ends at the
            // pre-tick count, for example section 0..240 with 240 values. With a section of
            // 0..200, or right after init when the end index is 0 and the list is not empty,
            // nothing is published.
            if (ChartType != StockChartType.Day || this._SectionEndIndex == tmpCount)
            {
                RaiseSpreadsValuePublished(data, spreadsValue, oldValue);
                // Statistics are recomputed over SpreadsValues, which on Day charts is the stored
                // section slice.
                RaiseSpreadsDataPublished(CalculateSectionSpreadsData(SpreadsValues.ToList()));
            }
        }

        public void AddShortQuoteSnapshots(decimal price, DateTime date)
        {
            UnCalculateData data;
            lock (_CalcSpreadsLocker)
            {
                // Mirrors AddLongQuoteSnapshots with the legs swapped. Only the short price is
                // converted by the exchange rate.
                if (this.CalculateModel == null || this.CalculateModel.ShortStock == null || this.ShortStock == null || _QueryTrendInfoWorking)
                    return;

                if (CalculateModel.TimeShowType == DateTimeShowType.InterSection)
                {
                    if (LongStock.TradeStatus == TradeStatus.STOPT || ShortStock.TradeStatus == TradeStatus.STOPT)
                        return;
                }
                if (ChartType != StockChartType.Day)
                {
                    if (LongStock.TradeStatus == TradeStatus.Suspend || ShortStock.TradeStatus == TradeStatus.Suspend)
                        return;
                    if (!this.TradePeriods.Exists(x => x.Contains(date)))
                        return;
                }

                data = this._UnCalculateDatas.Find(x => x.DateTime == date);
                if (data == null)
                {
                    data = new UnCalculateData() { DateTime = date };
                    // A new row carries forward the long price of the last row in the list, or the
                    // long snapshot's last price when the list is empty. Long prices are never
                    // converted.
                    var tmp = _UnCalculateDatas.LastOrDefault();
                    if (tmp != null)
                    {
                        data.LongPrice = tmp.LongPrice;
                    }
                    else
                    {
                        data.LongPrice = LongStock.LastPrice;
                    }
                    this._UnCalculateDatas.Add(data);
                }
                // The tick price is divided by the rate and then rounded, the same as during init.
                // For example, 14.40 / 7.2 gives 2.00 at precision 2.
                data.ShortPrice = this.CalculateModel.IsCalculateExchangeRate ? price / LastExchangeRate : price;
                data.ShortPrice = Math.Round(data.ShortPrice, CalculateModel.PricePrecision);
            }
            SpreadsValue oldValue = null;
            int tmpCount;
            SpreadsValue spreadsValue;
            lock (_CalcSpreadsLocker)
            {
                tmpCount = this._CalcSpreadsValues.Count;
                spreadsValue = CalcSpreadsValues(data, ref oldValue);
            }
            if (ChartType != StockChartType.Day || this._SectionEndIndex == tmpCount)
            {
                RaiseSpreadsValuePublished(data, spreadsValue, oldValue);
                RaiseSpreadsDataPublished(CalculateSectionSpreadsData(SpreadsValues.ToList()));
            }
        }

        public void CalcSpreadsTradePeriods(TradePeriods longTradePeriods, TradePeriods shortTradePeriods)
        {
            // Replaced before the switch, so a TimeShowType other than Union or InterSection
            // leaves an empty period set, which then rejects every non-Day tick.
            TradePeriods = new TradePeriods();
            switch (CalculateModel.TimeShowType)
            {
                case DateTimeShowType.Union:
                    {
                        // Union sorts both legs' periods by start and merges overlapping ones. For
                        // example, 09:00-10:15, 09:30-11:30 and 13:00-15:00 become 09:00-11:30 and
                        // 13:00-15:00.
                        var lst = longTradePeriods.Concat(shortTradePeriods).OrderBy(x => x.StartTime);
                        TradePeriod tmpT = null;
                        foreach (var item in lst)
                        {
                            if (tmpT == null)
                            {
                                TradePeriods.Add(item);
                                tmpT = item;
                            }
                            else if (item.StartTime > tmpT.EndTime)
                            {
                                TradePeriods.Add(item);
                                tmpT = item;
                            }
                            else if (item.StartTime <= tmpT.EndTime && item.EndTime > tmpT.EndTime)
                            {
                                TradePeriods.Remove(tmpT);
                                tmpT = new TradePeriod(tmpT.StartTime, item.EndTime);
                                TradePeriods.Add(tmpT);
                            }
                        }
                        break;
                    }
                case DateTimeShowType.InterSection:
                    // Intersection keeps the overlap of every long/short pair. For example,
                    // 09:30-11:30 and 09:00-10:15 give 09:30-10:15. Pairs that only touch at an
                    // endpoint are skipped by the strict checks.
                    foreach (var longTradePeriod in longTradePeriods)
                    {
                        foreach (var shortTradePeriod in shortTradePeriods)
                        {
                            if (longTradePeriod.StartTime >= shortTradePeriod.EndTime)
                                continue;
                            if (longTradePeriod.EndTime <= shortTradePeriod.StartTime)
                                continue;
                            TradePeriod newTradePeriod = new TradePeriod((longTradePeriod.StartTime > shortTradePeriod.StartTime ? longTradePeriod.StartTime : shortTradePeriod.StartTime),
                                (longTradePeriod.EndTime > shortTradePeriod.EndTime ? shortTradePeriod.EndTime : longTradePeriod.EndTime));
                            TradePeriods.Add(newTradePeriod);
                        }
                    }
                    break;
            }
        }

        public DateTime DateTimeConvert(DateTime dateTime, bool isLong)
        {
            // In Local mode each leg's time is converted into the fixed target zone passed as 480,
            // unless the market's zone code is already TIME_ZONE_CCT.
            if (UserContext.TradeDateType == TradeDateEnum.Local)
            {
                if (isLong)
                {
                    if (LongStock.MarketInfo.TimeZoneCode == TimeZoneHelper.TIME_ZONE_CCT)
                    {
                        return dateTime;
                    }
                    else
                    {
                        return TimeZoneHelper.ConveterTimeZone(dateTime, LongStock.MarketInfo.TimeZone, LongStock.MarketInfo.DSTFlag, 480);
                    }
                }
                else
                {
                    if (ShortStock.MarketInfo.TimeZoneCode == TimeZoneHelper.TIME_ZONE_CCT)
                    {
                        return dateTime;
                    }
                    else
                    {
                        return TimeZoneHelper.ConveterTimeZone(dateTime, ShortStock.MarketInfo.TimeZone, ShortStock.MarketInfo.DSTFlag, 480);
                    }
                }
            }
            else
            {
                // Otherwise the long leg's clock is the reference. Long times pass through
                // unchanged, and short times are converted into the long market's zone when the
                // zone codes differ.
                if (isLong)
                {
                    return dateTime;
                }
                else
                {
                    if (ShortStock.MarketInfo.TimeZoneCode == LongStock.MarketInfo.TimeZoneCode)
                    {
                        return dateTime;
                    }
                    else
                    {
                        return TimeZoneHelper.ConveterTimeZone(dateTime, ShortStock.MarketInfo.TimeZone, ShortStock.MarketInfo.DSTFlag, LongStock.MarketInfo.TimeZone);
                    }
                }
            }
        }

        //计算价差区间
        public SpreadsDataInfo CalculateSectionSpreadsData(List<SpreadsValue> spreadsValues)
        {
            // Null or empty input returns null, which RaiseSpreadsDataPublished forwards to
            // handlers unchanged.
            if (spreadsValues == null || spreadsValues.Count == 0)
                return null;
            // The last element is treated as the current value. Its spread, date and distance from
            // the mean describe the latest point of the section.
            var lastData = spreadsValues.LastOrDefault();
            var spreadsDataInfo = new SpreadsDataInfo() { DateTime = lastData.DateTime, SpreadValue = lastData.SpreadValue };
            spreadsDataInfo.MeanValue = spreadsValues.Average(x => x.SpreadValue); //平均数           
            List<SpreadsValue> sortedValues = spreadsValues.OrderByDescending(x => x.SpreadValue).ToList(); //倒序排列值集合，计算中位值用	
            // For example, descending 7,5,3 gives median 5. For an even count such as 9,7,5,3 it
            // gives (7+5)/2 = 6. With exactly two values the mean is the same midpoint.
            if (sortedValues.Count % 2 == 0)  //排序后的偶数，中位值为中间两个值相加除2
            {
                if (sortedValues.Count == 2)
                {
                    spreadsDataInfo.MidValue = spreadsDataInfo.MeanValue;
                }
                else
                {
                    spreadsDataInfo.MidValue = (sortedValues[(sortedValues.Count / 2) - 1].SpreadValue + sortedValues[sortedValues.Count / 2].SpreadValue) / 2;
                }
            }
            else  //排序后的奇数，中位值等于中位数
            { spreadsDataInfo.MidValue = sortedValues[sortedValues.Count / 2].SpreadValue; }
            spreadsDataInfo.FromMeanValue = spreadsDataInfo.SpreadValue - spreadsDataInfo.MeanValue;
            double sumOfSquare = 0;    //平方和
            // Math.Pow works in double, so each deviation is converted first. The standard
            // deviation is therefore a double while the other statistics stay decimal.
            spreadsValues.ToList().ForEach(x => sumOfSquare += Math.Pow(StockChartExtension.ToDouble(x.SpreadValue - spreadsDataInfo.MeanValue), 2));
            // Sample standard deviation with n-1. A single value divides by 1 and yields 0. For
            // values 3,5,7 the squares sum to 8, giving sqrt(8/2) = 2.
            spreadsDataInfo.StandardDeviation = Math.Sqrt(sumOfSquare / (spreadsValues.Count > 1 ? spreadsValues.Count - 1 : 1));
            spreadsDataInfo.MaxValue = sortedValues.First().SpreadValue;
            spreadsDataInfo.MaxValueDate = sortedValues.First().DateTime;
            spreadsDataInfo.MinValue = sortedValues.Last().SpreadValue;
            // A flat section has no range, so the min date reuses the max date and the percentile
            // is 0.
            if (spreadsDataInfo.MaxValue == spreadsDataInfo.MinValue)
            {
                spreadsDataInfo.MinValueDate = spreadsDataInfo.MaxValueDate;
                spreadsDataInfo.Percentile = 0;
            }
            else
            {
                spreadsDataInfo.MinValueDate = sortedValues.Last().DateTime;
                // The percentile is found from the current value's rank in the descending list. In
                // 7,5,3 with current 7, index 0 gives (1 - 0/3)*100 = 100. With current 3, index 2
                // gives 33.33 at precision 2. The first value sharing the current DateTime is
                // used.
                int percentileValueIndex = sortedValues.FindIndex(x => x.DateTime == spreadsDataInfo.DateTime);
                spreadsDataInfo.Percentile = Math.Round((1 - (percentileValueIndex * 1.0m / sortedValues.Count)) * 100, CalculateModel.PricePrecision);
            }
            return spreadsDataInfo;
        }

        private int _SectionStartIndex = 0;
        private int _SectionEndIndex = 0;

        public SpreadsDataInfo CalculateSectionSpreadsData(int startIndex, int endIndex)
        {
            // startIndex may equal the count and endIndex may equal startIndex. Such an empty
            // section still raises the section event with an empty list and returns null.
            if (startIndex < 0 || startIndex > _CalcSpreadsValues.Count || endIndex > this._CalcSpreadsValues.Count)
                return null;
            if (endIndex < startIndex)
                return null;
            // The stored indices define what SpreadsValues returns for Day charts. They also
            // decide whether the tick methods publish.
            this._SectionStartIndex = startIndex;
            this._SectionEndIndex = endIndex;
            IEnumerable<SpreadsValue> spreadsValues = _CalcSpreadsValues.Skip(startIndex).Take(endIndex - startIndex);
            this._OnSpreadsValuesSectionChanged?.Invoke(spreadsValues.ToList());
            return CalculateSectionSpreadsData(spreadsValues.ToList());
        }

        internal void RaiseSpreadsDataPublished(SpreadsDataInfo spreadsDataInfo)
        {
            this._OnSpreadsDataPublished?.Invoke(spreadsDataInfo);
        }

        internal void RaiseSpreadsValuePublished(UnCalculateData unCalculateData, SpreadsValue spreadsValue, SpreadsValue oldSpreadsValue = null)
        {
            this._OnSpreadsValuePublished?.Invoke(unCalculateData, spreadsValue, oldSpreadsValue);
        }

        private SpreadsValue CalcSpreadsValues(UnCalculateData unCalculateData, ref SpreadsValue oldSpreadsValue)
        {
            SpreadsValue spreadsValue;
            // An existing value for the timestamp is updated in place. Its prior state is cloned
            // into oldSpreadsValue first so handlers can compare before and after.
            if (_CalcSpreadsValues.Exists(x => x.DateTime == unCalculateData.DateTime))
            {
                spreadsValue = _CalcSpreadsValues.Find(x => x.DateTime == unCalculateData.DateTime);
                oldSpreadsValue = QUABERIX.Common.Models.Common.CloneHelper.Clone(spreadsValue);
            }
            else
            {
                oldSpreadsValue = null;
                spreadsValue = new SpreadsValue();
                // New values keep the list sorted. For example, with times 10:00 and 10:02 a 10:01
                // value gets index 1 and lands between them.
                int index = _CalcSpreadsValues.FindIndex(x => x.DateTime > unCalculateData.DateTime);
                if (index < 0) //没有更晚的数据时追加在最后，否则插入到第一个更晚的数据之前
                    index = _CalcSpreadsValues.Count;

                _CalcSpreadsValues.Insert(index, spreadsValue);
            }
            spreadsValue.SpreadValue = this.CalculateSpreadValue(unCalculateData.LongPrice, unCalculateData.ShortPrice, unCalculateData.ExchangeRate);
            spreadsValue.LongValue = unCalculateData.LongPrice;
            spreadsValue.ShortValue = unCalculateData.ShortPrice;
            spreadsValue.DateTime = unCalculateData.DateTime;
            // The returned object is the one stored in _CalcSpreadsValues, so later updates at the
            // same timestamp change what earlier callers hold.
            return spreadsValue;
        }

        public decimal CalculateSpreadValue(decimal longPrice, decimal shortPrice, decimal exChangeRate = 1m)
        {
            // Each leg becomes ratio*price+offset. The short leg is multiplied by exChangeRate
            // only when conversion is on. For example, long 100 (ratio 1, offset 0) and short 20
            // (ratio 2, offset 5) give 100 and 45: Reduce yields 55, and Division yields 2.22 at
            // precision 2.
            longPrice = CalculateModel.LongStock.Ratio * longPrice + CalculateModel.LongStock.OffsetValue;
            shortPrice = CalculateModel.ShortStock.Ratio * shortPrice * (CalculateModel.IsCalculateExchangeRate ? exChangeRate : 1) + CalculateModel.ShortStock.OffsetValue;
            switch (CalculateModel.CalculateMode)
            {
                case CalculateMode.Reduce:
                    return Math.Round((decimal)(longPrice - shortPrice), CalculateModel.PricePrecision);
                case CalculateMode.Division:
                    // A zero scaled short leg yields 0 instead of throwing a divide-by-zero.
                    return shortPrice == 0 ? 0 : Math.Round((decimal)(longPrice / shortPrice), CalculateModel.PricePrecision);
                default:
                    // Any other mode throws NotSupportedException with a localized message, which
                    // propagates out of the init and tick paths.
                    throw new NotSupportedException(string.Format(Language.GetString("spreadsCalculateModel_unkownCalcType"), CalculateModel.CalculateMode));
            }
        }

        private List<UnCalculateData> ConvertTrendDataToUnCalculatedData(IList<TrendInfo> longTrendInfos, IList<TrendInfo> shortTrendInfos, bool isSameMarket = false)
        {
            if (isSameMarket)
            {
                List<UnCalculateData> unCalculateDatas = new List<UnCalculateData>();
                // Same-market rows are paired by index up to the shorter list. The long leg's
                // timestamp labels each pair, and any extra points on the longer list are dropped.
                for (int i = 0; i < longTrendInfos.Count && i < shortTrendInfos.Count; i++)
                {
                    UnCalculateData unCalculateData = new UnCalculateData();
                    unCalculateData.DateTime = longTrendInfos[i].DateTime;
                    unCalculateData.LongPrice = longTrendInfos[i].Price;
                    unCalculateData.ShortPrice = this.CalculateModel.IsCalculateExchangeRate ? shortTrendInfos[i].Price / LastExchangeRate : shortTrendInfos[i].Price;
                    unCalculateData.ShortPrice = Math.Round(unCalculateData.ShortPrice, CalculateModel.PricePrecision);
                    unCalculateDatas.Add(unCalculateData);
                }
                return unCalculateDatas;
            }
            return this.ConvertTrendDataToUnCalculatedData2(longTrendInfos.ToList(), shortTrendInfos.ToList());
        }
        private List<UnCalculateData> ConvertTrendDataToUnCalculatedData2(List<TrendInfo> longTrendInfos, List<TrendInfo> shortTrendInfos)
        {
            try
            {
                var longtmptDateTimes = longTrendInfos.Select(x => x.DateTime);
                var shorttmptDateTimes = shortTrendInfos.Select(x => x.DateTime);
                // The timeline is the intersection or union of both legs' timestamps,
                // de-duplicated and sorted ascending.
                var alltmptDateTime = (CalculateModel.TimeShowType == DateTimeShowType.InterSection ? longtmptDateTimes.Intersect(shorttmptDateTimes) : longtmptDateTimes.Union(shorttmptDateTimes)).Distinct().OrderBy(x => x);
                List<UnCalculateData> unCalculateDatas = new List<UnCalculateData>();

                // Carry-forward seeds are each leg's first price, or the snapshot close when a
                // list is empty. Union times before a leg's first point therefore take that leg's
                // first price. For example, with short points at 09:31 and 09:32, a 09:30 row uses
                // the 09:31 short price.
                decimal tmpLong = longTrendInfos.Count > 0 ? longTrendInfos[0].Price : this.LongStock.ClosePrice;
                decimal tmpShort = shortTrendInfos.Count > 0 ? shortTrendInfos[0].Price : this.ShortStock.ClosePrice;
                if (CalculateModel.IsCalculateExchangeRate)
                {
                    tmpShort = tmpShort / LastExchangeRate;
                }
                tmpShort = Math.Round(tmpShort, CalculateModel.PricePrecision);
                foreach (var dt in alltmptDateTime)
                {
                    var longUnit = longTrendInfos.Find(x => x.DateTime == dt);
                    var shortUnit = shortTrendInfos.Find(x => x.DateTime == dt);
                    if (longUnit == null && shortUnit == null) continue;
                    if (longUnit == null || shortUnit == null)
                    {
                        // Intersection mode never emits a row with a missing leg. Union mode fills
                        // the gap from the carried price.
                        if (CalculateModel.TimeShowType == DateTimeShowType.InterSection)
                            continue;
                    }
                    UnCalculateData unCalculateData = new UnCalculateData();
                    unCalculateData.DateTime = dt;
                    if (longUnit != null)
                    {
                        tmpLong = longUnit.Price;
                        unCalculateData.LongPrice = tmpLong;
                    }
                    else
                    {
                        unCalculateData.LongPrice = tmpLong;
                    }
                    if (shortUnit != null)
                    {
                        tmpShort = CalculateModel.IsCalculateExchangeRate ? shortUnit.Price / LastExchangeRate : shortUnit.Price;
                        //用户设置了保留小数后只留了对应小数
                        unCalculateData.ShortPrice = Math.Round(tmpShort, CalculateModel.PricePrecision);
                    }
                    else
                    {
                        unCalculateData.ShortPrice = tmpShort;
                    }
                    unCalculateDatas.Add(unCalculateData);
                }

                return unCalculateDatas;
            }
            catch (Exception ex)
            {
                // Errors are logged and an empty list is returned, so init finishes and raises
                // OnInitDataCompleted with no data.
                QuoteLogger.Logger.LogException(ex, typeof(SpreadsCalculateManager).ToString() + "FormatQuoteInfo", HSLogLevel.Fatal);
            }
            return new List<UnCalculateData>();
        }

        private async Task<List<UnCalculateData>> ConvertKlineDataToUnCalculatedData(List<KLineInfo> longKlineInfos, List<KLineInfo> shortKlineInfos)
        {
            try
            {
                var longtmptDateTimes = longKlineInfos.Select(x => x.DateTime);
                var shorttmptDateTimes = shortKlineInfos.Select(x => x.DateTime);
                var alltmptDateTime = (CalculateModel.TimeShowType == DateTimeShowType.InterSection ? longtmptDateTimes.Intersect(shorttmptDateTimes) : longtmptDateTimes.Union(shorttmptDateTimes)).Distinct().OrderBy(x => x);
                List<UnCalculateData> unCalculateDatas = new List<UnCalculateData>();
                // Carry-forward starts from the snapshots' last prices, so union rows before a
                // leg's first bar use that price. Whole bars are carried, which keeps settle and
                // close together.
                KLineInfo tmpLong = new KLineInfo() { ClosePrice = LongStock.LastPrice };
                KLineInfo tmpShort = new KLineInfo() { ClosePrice = ShortStock.LastPrice };
                var tmpLongPriceType = CalculateModel.LongStock.PriceType;
                var tmpShortPriceType = CalculateModel.ShortStock.PriceType;
                List<KLineInfo> exchangeRateKlineInfos = new List<KLineInfo>();
                // When conversion is off the list stays empty, the rate below stays 1, and every
                // division by it leaves the short price unchanged.
                if (CalculateModel.IsCalculateExchangeRate)
                {
                    exchangeRateKlineInfos = await Task.Run(() =>
                    {
                        return this.GetExchangeRateByOffsetUtil();
                    });
                }
                // A local variable that shadows the property of the same name. Each bar uses the
                // latest exchange-rate bar close at or before its time, starting from 1.
                decimal LastExchangeRate = 1;
                foreach (var dt in alltmptDateTime)
                {
                    if (IssueDate != null)
                    {
                        if (dt < IssueDate)
                        {
                            continue;
                        }
                    }
                    var longUnit = longKlineInfos.Find(x => x.DateTime == dt);
                    var shortUnit = shortKlineInfos.Find(x => x.DateTime == dt);

                    if (longUnit == null && shortUnit == null)
                        continue;
                    if (longUnit != null)
                    {
                        tmpLong = longUnit;
                    }

                    if (shortUnit != null)
                    {
                        tmpShort = shortUnit;
                    }

                    var unCalculateData = new UnCalculateData();
                    unCalculateData.DateTime = dt;

                    // The settle price is used only when requested and positive. Otherwise the
                    // close is used, so bars without a settlement fall back to the close.
                    if (tmpLongPriceType == PriceType.SettlePrice && tmpLong.SettlePrice > 0)
                    {
                        unCalculateData.LongPrice = tmpLong.SettlePrice;
                    }
                    else
                    {
                        unCalculateData.LongPrice = tmpLong.ClosePrice;
                    }

                    // Rate bars are matched by exact DateTime. A missing or non-positive close
                    // keeps the previous rate.
                    if (exchangeRateKlineInfos != null)
                    {
                        var exchangeRateKline = exchangeRateKlineInfos.Find(x => x.DateTime == dt);
                        if (exchangeRateKline != null)
                        {
                            LastExchangeRate = exchangeRateKline.ClosePrice > 0 ? exchangeRateKline.ClosePrice : LastExchangeRate;
                        }
                    }

                    if (tmpShortPriceType == PriceType.SettlePrice && tmpShort.SettlePrice > 0)
                    {
                        unCalculateData.ShortPrice = Math.Round(tmpShort.SettlePrice / LastExchangeRate, CalculateModel.PricePrecision);
                    }
                    else
                    {
                        unCalculateData.ShortPrice = Math.Round(tmpShort.ClosePrice / LastExchangeRate, CalculateModel.PricePrecision);
                    }
                    unCalculateDatas.Add(unCalculateData);
                }

                return unCalculateDatas;
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, typeof(SpreadsCalculateManager).ToString() + "ConvertKlineDataToUnCalculatedData", HSLogLevel.Fatal);
            }
            return new List<UnCalculateData>();
        }
        /// <summary>
        /// Requests exchange-rate bars for the current pair with the arguments 0 and 1000. The
        /// result is only used by ConvertKlineDataToUnCalculatedData when conversion is on.
        /// </summary>
        private  Task<List<KLineInfo>> GetExchangeRateByOffsetUtil()
        {
            return _ExchangeHelper.GetExchangeRateByOffset(LongStock, ShortStock, 0, 1000);
        }
    }
}
