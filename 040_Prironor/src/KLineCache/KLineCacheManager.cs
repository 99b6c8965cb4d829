/*
 * Keeps an in-memory cache of K-line bars per instrument, keyed by the code followed by the
 * exchange type, in two dictionaries. One dictionary holds a KLineBaseInfo per instrument, with
 * history by date plus the current day's data. The other holds, per instrument, one RspKLinesField
 * for each K-line type requested. A query path checks IsDataComplete or IsRangeCached, builds a
 * response with CreateResponse or GetOrCreateResponse, and fills it with CalculateResponseData
 * from the base records. Snapshot notifications update the current day's base record, then
 * recompute the latest bar in the cached responses for that instrument and publish it through the
 * event aggregator. The singleton constructor fixes the current trade date once and subscribes to
 * the snapshot event.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;

using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Hq;
using Prironor.Business.Core.MDDataInfo.Service;
using Prironor.Log;
using Prironor.Common.Public;
using Prironor.Business.Core.MDDataInfo.CalFunc;

namespace KLineCache
{
	//K线缓存管理类
	internal class KLineCacheManager
	{
        #region 单例
        /// <summary>
        /// 单例
        /// </summary>
        private static KLineCacheManager _Instance = null;
        /// <summary>
        /// The trade date comes from PBoxContext when it is nonzero. Otherwise it is taken from the
        /// local clock, where any time from 21:00 on counts as the next calendar day.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private KLineCacheManager()
		{
            if (PBoxContext.TradeDate != 0)
            {
                _currentTradeDate = PBoxContext.TradeDate;
            }
            else
            {
                //计算交易日处理（21点后算作下一日）
                DateTime tmpDateTime = DateTime.Now;
                if (tmpDateTime.Hour >= 21)
                {
                    tmpDateTime = tmpDateTime.AddDays(1);
                }
                // yyyyMMdd always gives 8 digits, which fits in an int. If parsing fails,
                // _currentTradeDate keeps its default of 0.
                int.TryParse(tmpDateTime.ToString("yyyyMMdd"), out _currentTradeDate);
            }
           
            //保存K线基础数据（保存请求合约数据）
            _kLineBaseDataDict = new Dictionary<string, KLineBaseInfo>();
            //行情类型K线数据集(以请求类型进行区分)
            //key：代码 + 合约类别 ；value：KLine数据集
            _kLineBaseDataSet = new Dictionary<string, Dictionary<KLinesType, RspKLinesField>>();

            //K线快照响应事件
            ClientService.GetInstance().RspQryHQSnapshotNotify += new Action<RspQryHQSnapshot, bool>(OnSnapshotNotify);
		}
        /// <summary>
        /// 获取单例
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static KLineCacheManager GetInstance()
		{
            // The first call runs the constructor, which subscribes to RspQryHQSnapshotNotify.
            // Later calls reuse that instance, so this singleton adds the handler only once.
            if (null == _Instance)
            {
                _Instance = new KLineCacheManager();
            }
			
            return _Instance;
		}

        /// <summary>
        /// 获取当前交易日
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CurrentTradeDate()
        {
            // Returns the value fixed in the constructor. No method in this class changes it
            // afterwards.
            return _currentTradeDate;
        }
        /// <summary>
        /// 获取当前交易日
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetCurrentTradeDate()
        {
            // Same value as CurrentTradeDate.
            return _currentTradeDate;
        }
        /// <summary>
        /// 获取日周月k线数据，请求最后一天日期（21点后的夜盘换算成下一交易日）
        /// </summary>
        /// <param name="date"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UInt32 NextTradingDay(UInt32 date, UInt32 time)
        {
            UInt32 tmpEndDate = date;

            UInt32 hour = 0;
            // D6 left-pads the time, so 93000 becomes "093000" and the hour read is 9, while
            // 213000 gives hour 21 and moves the date forward.
            UInt32.TryParse(time.ToString("D6").Substring(0, 2), out hour);
            if (hour >= 21 && hour <= 23)
            {
                DateTime tmpDateTime;
                // If the date is not a valid yyyyMMdd value, the else branch just adds 1 to the
                // integer.
                if (DateTime.TryParseExact(date.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out tmpDateTime))
                {
                    // A Friday night session maps 3 days ahead to Monday. Every other weekday,
                    // Saturday and Sunday included, maps one day ahead.
                    int days = tmpDateTime.DayOfWeek == DayOfWeek.Friday ? 3 : 1;
                    UInt32.TryParse(tmpDateTime.AddDays(days).ToString("yyyyMMdd", CultureInfo.CurrentCulture), out tmpEndDate);
                }
                else
                {
                    tmpEndDate += (UInt32)1;
                }
            }
            return tmpEndDate;
        }
        /// <summary>
        /// 获取在请求集中对应的k线数据集，不存在则追加到请求集中
        /// 格式为：key：代码 + 合约类别 ；value：KLine数据集
        /// </summary>
        /// <param name="exchangeType"></param>
        /// <param name="code"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RspKLinesField GetOrCreateBaseData(string exchangeType, string code, KLinesType type)
        {
            // Returns the stored response for this key and type, creating and storing empty
            // entries at either dictionary level when they are missing. Because the stored
            // instance is returned, callers change the cache in place.
            Dictionary<KLinesType, RspKLinesField> dValues = null;
            RspKLinesField k = null;

            string hqkey = code + exchangeType;
            if (_kLineBaseDataSet.ContainsKey(hqkey))
            {
                dValues = _kLineBaseDataSet[hqkey];
                if (dValues.ContainsKey(type))
                {
                    k = dValues[type];
                }
                else
                {
                    k = new RspKLinesField();
                    dValues.Add(type, k);
                }
            }
            else
            {
                dValues = new Dictionary<KLinesType, RspKLinesField>();
                k = new RspKLinesField();
                dValues.Add(type, k);
                _kLineBaseDataSet.Add(hqkey, dValues);
            }
            return k;
        }
        /// <summary>
        /// The key ignores the type, so each instrument has one KLineBaseInfo whatever type is
        /// asked for, and the type is used only when creating it. With isAdd false this is a pure
        /// lookup that returns null for an unknown instrument, which is how the query methods below
        /// use it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public KLineBaseInfo GetOrAddBaseInfo(string exchange, string code, KLinesType type, bool isAdd = true)
        {
            string key = code + exchange;
            KLineBaseInfo item = null;

            if (_kLineBaseDataDict.ContainsKey(key))
            {
                item = _kLineBaseDataDict[key];
            }
            else if (isAdd)
            {
                item = new KLineBaseInfo(code, type);
                _kLineBaseDataDict.Add(key, item);
            }
            return item;
        }
        /// <summary>
        /// A cached response is reused and its Req and RequestID are overwritten with this request.
        /// If nothing is cached, a new response is returned but not added to the dictionary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RspKLinesField GetOrCreateResponse(ReqKLinesField req)
        {
            RspKLinesField v = null;
            string key = req.Code + req.ExchangeType;
            if (_kLineBaseDataSet.ContainsKey(key) && _kLineBaseDataSet[key].ContainsKey(req.KLineType))
            {
                v = _kLineBaseDataSet[key][req.KLineType];
            }
            if (null == v)
            {
                v = new RspKLinesField();
            }
            v.Req = req;
            v.RequestID = req.RequestID;

            return v;
        }

        /// <summary>
        /// 获取分时
        /// </summary>
        /// <param name="exchangeType"></param>
        /// <param name="code"></param>
        /// <param name="date"></param>
        /// <param name="type">右击菜单的K线类型</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<KLineInfo> GetDataForDate(string exchangeType, string code, int date, KLinesType type)
        {
            // Lookup-only, so an unknown instrument and a missing date both yield null.
            KLineBaseInfo item = GetOrAddBaseInfo(exchangeType, code, type, false);
            if (null != item)
            {
                // The current trade date is served from the live current-day list, not from
                // HisData, even if HisData also holds that date.
                if (_currentTradeDate == date)
                {
                    return item.GetCurrDataList();
                }
                else if (item.HisData.ContainsKey(date))
                {
                    return item.HisData[date];
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Returns null when no base record exists for the instrument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<KLineInfo> GetHistoryList(string exchangeType, string code, KLinesType type)
        {
            KLineBaseInfo item = GetOrAddBaseInfo(exchangeType, code, type, false);
            if (null != item)
            {
                return item.GetHisDateList();
            }
            return null;
        }
        /// <summary>
        /// Always returns a new response that is not stored in the cache. The resets below only
        /// touch this new object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RspKLinesField CreateResponse(ReqKLinesField req, string srcHandleID = null)
        {
            RspKLinesField rsp = new RspKLinesField();
            try
            {
                string key = req.Code + req.ExchangeType;
                rsp.BaseDataList.Clear();//保证回调中获取到的BaseDataList已经是清除过的数据
                rsp.FrontCurr.BusinessAmount = 0;
                rsp.FrontCurr.BusinessBalance = 0;
                rsp.FrontCurrDate.BusinessAmount = 0;
                rsp.FrontCurrDate.BusinessBalance = 0;
                rsp.srcHandleID = srcHandleID;//用来区分是哪个对象发出的清理前值的请求
                rsp.Req = req;

                int cnt = _kLineBaseDataSet.Count;

                #region 清理内存数据；基础数据比请求集多出5个以上时移除一个
                // Trims base records when they outnumber the response-set keys by more than 5. For
                // example, 12 base records against 6 keys gives 6, so one is removed. Only one key
                // is removed per call, and it is the first enumerated one that has no response set
                // and is not the instrument being requested.
                if (_kLineBaseDataDict.Count - cnt > 5)
                {
                    string removeKey = "";
                    foreach (var item in _kLineBaseDataDict.Keys)
                    {
                        if (!_kLineBaseDataSet.ContainsKey(item) && item != key)
                        {
                            removeKey = item;
                            break;
                        }
                    }
                    if (!string.IsNullOrEmpty(removeKey) && _kLineBaseDataDict.ContainsKey(removeKey))
                    {
                        _kLineBaseDataDict.Remove(removeKey);
                    }
                }
                #endregion
            }
            catch (Exception e)
            {
                // On an exception the error is logged, and the partly set response is still
                // returned.
                NLogger.LogSysError(e, "ClearDataSource");
            }
            return rsp;
        }
        /// <summary>
        /// 获取K线数据是否已经完整缓存
        /// </summary>
		/// <param name="exchangeType"></param>
        /// <param name="code"></param>
		/// <param name="startDate"></param>
		/// <param name="endDate"></param>
		/// <param name="type"></param>
		/// <param name="bIgnoreDate"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsDataComplete(string exchangeType, string code, int startDate, int endDate, KLinesType type, bool bIgnoreDate = false)
        {
            // Returns true only when the cache can answer the range without a server request.
            // bIgnoreDate drops the instrument's cache and forces false. Day, week, month and year
            // types need non-empty history that covers the start (or has reached the earliest
            // data) and current data no older than the end. Intraday types below KLINES_TYPE_BEG
            // need a list for every weekday in the range. Any other type gives false.
            bool isSend = true;

            if (bIgnoreDate)
            {
                // RemoveCache takes the code first and then the exchange type, the reverse of this
                // method's parameters.
                RemoveCache(code, exchangeType);
                isSend = false;
            }
            else if (type == KLinesType.日线 || type == KLinesType.周线 ||
                type == KLinesType.月线 || type == KLinesType.年线)
            {
                //获取现有的行情数据
                KLineBaseInfo kLineBase = KLineCacheManager.GetInstance().GetOrAddBaseInfo(exchangeType, code, type, false);
                if (null != kLineBase)
                {
                    List<KLineInfo> kDataList = kLineBase.GetHisDateList();
                    // The lock is taken on the list object itself, so it only orders access with
                    // code that locks the same list.
                    lock (kDataList)
                    {
                        if (kDataList.Count > 0)
                        {
                            KLineInfo firstNode = kDataList[0];
                            KLineInfo lastNode = kDataList[kDataList.Count - 1];

                            //起始日期早于缓存的第一条数据且未查询到最早数据
                            if (!kLineBase.IsEndQryDateData && startDate < firstNode.Date)
                            {
                                isSend = false;
                            }
                            //结束日期晚于最新数据
                            if (endDate > kLineBase.GetCurrData().Date)
                            {
                                isSend = false;
                            }
                        }
                        else
                        {
                            isSend = false;
                        }
                    }
                }
                else
                {
                    isSend = false;
                }
            }
            else if (type < KLinesType.KLINES_TYPE_BEG)
            {
                //保存起始日期也为交易日判断依据
                int iBegin = startDate;
                int iEnd = endDate;
                // A zero start or end narrows the check to the current trade date alone. For
                // example, start 0 with any end checks exactly one day.
                if (0 == iBegin || 0 == iEnd)
                {
                    iBegin = _currentTradeDate;
                    iEnd = _currentTradeDate;
                }
                //的分时走势保存分时数据包含所有请求过的日期，所以根据日期循环查询分时走势时间
                for (DateTime d = Util.IntToDate(iBegin); Util.DateToInt(d) <= iEnd; d = d.AddDays(1))
                {
                    string dayOfweek = d.DayOfWeek.ToString();
                    // Enum ToString gives the member name, so this compares against "Saturday" and
                    // "Sunday" whatever the culture. Weekend days are not required to have data.
                    if (dayOfweek != "Saturday" && dayOfweek != "Sunday")
                    {
                        // The first weekday without a list makes the whole range incomplete, and
                        // the loop stops there.
                        if (null == GetDataForDate(exchangeType, code, Util.DateToInt(d), type))
                        {
                            isSend = false;
                            break;
                        }
                    }
                }
            }
            else
            {
                isSend = false;
            }
           return isSend;
        }
        /// <summary>
        /// 判断请求范围日期是否已在请求集中
        /// </summary>
        /// <param name="exchangeType"></param>
        /// <param name="code"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsRangeCached(string exchangeType, string code, int startDate, int endDate, KLinesType type)
        {
            // Only the response-set dictionary is consulted here, not the base records. For
            // example, a stored request covering [b, e] accepts any [start, end] with b <= start
            // and end <= e.
            bool isIn = false;
            string key = code + exchangeType;

            if (_kLineBaseDataSet.ContainsKey(key))
            {
                Dictionary<KLinesType, RspKLinesField> v = _kLineBaseDataSet[key];
                if (v.ContainsKey(type))
                {
                    RspKLinesField rKLine = v[type];
                    // The range counts as cached only if it sits fully inside the stored request's
                    // range. A stored entry whose Req is null counts as not cached.
                    if (null != rKLine.Req && startDate >= rKLine.Req.BeginDate && endDate <= rKLine.Req.EndDate)
                    {
                        isIn = true;
                    }
                }
            }
            return isIn;
        }
        /// <summary>
        /// 根据缓存的基础数据计算请求范围内的K线数据
        /// </summary>
        /// <param name="k"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CalculateResponseData(RspKLinesField k)
        {
            // Bars are appended to k.BaseDataList without clearing it first, so only a response
            // whose list starts empty (as from CreateResponse) ends up holding just the requested
            // range.
            if (null == k || null == k.Req)
            {
                return;
            }
            if (k.Req.KLineType == KLinesType.日线 ||
                k.Req.KLineType == KLinesType.周线 ||
                k.Req.KLineType == KLinesType.月线 ||
                k.Req.KLineType == KLinesType.年线)
            {
                KLineBaseInfo kLineBase = GetOrAddBaseInfo(k.Req.ExchangeType, k.Req.Code, k.Req.KLineType, false);
                if (null != kLineBase)
                {
                    List<KLineInfo> hisList = kLineBase.GetHisDateList();
                    lock (hisList)
                    {
                        foreach (KLineInfo ci in hisList)
                        {
                            // Both range bounds are inclusive and are compared with each history
                            // bar's Date.
                            if (ci.Date >= k.Req.BeginDate && ci.Date <= k.Req.EndDate)
                            {
                                CCalKLineData.CalculateDateKLineData(k.BaseDataList, k.Req.KLineType, ci, null);
                            }
                        }
                    }
                    // The current-day bar is added only when its trading date matches the cached
                    // trade date. It is combined through FrontCurrDate.
                    if (kLineBase.GetCurrData().TradingDate == _currentTradeDate)
                    {
                        //计算日周月K线
                        CCalKLineData.CalculateDateKLineData(k.BaseDataList, k.Req.KLineType, kLineBase.GetCurrData(), k.FrontCurrDate);
                    }
                }
            }
            else if (k.Req.KLineType < KLinesType.KLINES_TYPE_BEG)
            {
                //分时走势-日期
                for (DateTime i = Util.IntToDate((int)k.Req.BeginDate); Util.DateToInt(i) <= (int)k.Req.EndDate; i = i.AddDays(1))
                {
                    // Every calendar day in the range is visited, weekends included. A day without
                    // a list adds nothing.
                    List<KLineInfo> item = GetDataForDate(k.Req.ExchangeType, k.Req.Code, Util.DateToInt(i), k.Req.KLineType);
                    if (null != item)
                    {
                        // On the current trade date, the last minute bar is passed with the flag
                        // set to true. History days always pass false.
                        if (Util.DateToInt(i) == _currentTradeDate)
                        {
                            for (int iTmp = 0; iTmp <= item.Count - 1; iTmp++)
                            {
                                CCalKLineData.CalculateKLineData(k.BaseDataList, k.Req.KLineType, item[iTmp], k.FrontCurr, iTmp == item.Count - 1);
                            }
                        }
                        else
                        {
                            for (int iTmp = 0; iTmp < item.Count; iTmp++)
                            {
                                CCalKLineData.CalculateKLineData(k.BaseDataList, k.Req.KLineType, item[iTmp], k.FrontCurr, false);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// k线快照响应
        /// </summary>
        /// <param name="rsp"></param>
        /// <param name="isHisQryRsp"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSnapshotNotify(RspQryHQSnapshot rsp, bool isHisQryRsp)
        {
            // A null snapshot or one with a zero timestamp is ignored. Only instruments that
            // already have a base record are updated, because the lookup does not create one.
            if (null == rsp || rsp.DataTimestamp == 0)
            {
                return;
            }

            string key = rsp.Code + rsp.ExchangeType;
			//查询K线基础数据
			//获取现有的数据
			KLineBaseInfo kLineBase = GetOrAddBaseInfo(rsp.ExchangeType, rsp.Code, 
                KLinesType.一分钟, false);
			if (null == kLineBase)
			{
				return;
			}
            //更新最新交易日分时
            int iResult = CUpdateKLineData.UpdateKLineData_Rtn(kLineBase, rsp);

			// UpdateKLineData_Rtn returns -1 when there is nothing to update, 1 when the
			// current-day list is empty, and 0 after the base record has been updated.
			if (-1 == iResult)//数据不存在
			{
				return;
			}
			if (1 == iResult)//数据长度为零
			{
				// When the current-day list is empty, raw one-minute bars for the current trade
				// date are requested from the server instead of computing a bar.
				ReqKLinesStruct _ReqKLinesStruct = new ReqKLinesStruct();
				_ReqKLinesStruct.Code = rsp.Code;
                _ReqKLinesStruct.HqTypeCode = rsp.ExchangeType;
				_ReqKLinesStruct.StartData = (UInt32)_currentTradeDate;
				_ReqKLinesStruct.EndData = (UInt32)_currentTradeDate;
				_ReqKLinesStruct.CandlePeriod = KLinesType.一分钟;
				_ReqKLinesStruct.CandleMode = KlinesMode.原始K线;

                // The server reply is delivered to OnReqKLinesResult.
                ClientService.GetInstance().ReqKLines(_ReqKLinesStruct, new Action<object, bool>(OnReqKLinesResult));
				return;
			}
            
			//upDataRecv之后，更新基础数据，基础数据通过对象引用，同步更新
			if (iResult == 0)//数据长度大于零
			{
				//刷新分时数据达到速度要求，更新日K走势图
				//获取刷新数据
				ReqKLinesField req = new ReqKLinesField();
                req.Code = rsp.Code;
                req.ExchangeType = rsp.ExchangeType;
				req.BeginDate = (UInt32)_currentTradeDate;
				req.EndDate = (UInt32)_currentTradeDate;
				req.KLineType = KLinesType.一分钟;
				req.KLineMode = KlinesMode.原始K线;
				// This response is looked up under the MINUTE type, so the day/week/month/year
				// branch below never runs for it. A cached response keeps its own request.
				RspKLinesField k;
				Dictionary<KLinesType, RspKLinesField> byType;
				if (!_kLineBaseDataSet.TryGetValue(key, out byType) || !byType.TryGetValue(req.KLineType, out k) || null == k.Req)
					k = GetOrCreateResponse(req);
				// The code check guards against a reused response whose request belongs to a
				// different instrument.
				if (null != k.Req && k.Req.Code == rsp.Code)
				{
                    if (k.Req.KLineType == KLinesType.日线 || 
                        k.Req.KLineType == KLinesType.周线 ||
                        k.Req.KLineType == KLinesType.月线 || 
                        k.Req.KLineType == KLinesType.年线)
                    {
                        KLineInfo ci = CCalKLineData.CalculateDateKLineData(k.BaseDataList, k.Req.KLineType,
                            kLineBase.GetCurrData(), k.FrontCurrDate);
                        // Date-type bars are published with the response's srcHandleID as the
                        // target. The intraday branch below publishes without a target.
                        HSUCF.WPF.Core.UcfContext.EventAggregator.Publish<KLineInfo>(ci, true, "", new string[] { k.srcHandleID });
                    }
                    else if (k.Req.KLineType < KLinesType.KLINES_TYPE_BEG)
                    {
                        KLineInfo ci = CCalKLineData.CalculateKLineData(k.BaseDataList, k.Req.KLineType,
                            kLineBase.GetLastCurrKLine(), k.FrontCurr, true);
                        HSUCF.WPF.Core.UcfContext.EventAggregator.Publish<KLineInfo>(ci, true);
                    }
                }

				//数据更新广播
                if (_kLineBaseDataSet.ContainsKey(key))
				{
                    // Every cached response for the instrument has its latest bar recomputed in
                    // place from the updated base record. These updates are not published.
                    foreach (RspKLinesField k1 in _kLineBaseDataSet[key].Values)
                    {
                        if (null != k1.Req && k1.Req.Code == rsp.Code)
                        {
                            if (k1.Req.KLineType == KLinesType.日线 ||
                            k1.Req.KLineType == KLinesType.周线 ||
                            k1.Req.KLineType == KLinesType.月线 ||
                            k1.Req.KLineType == KLinesType.年线)
                            {
                                CCalKLineData.CalculateDateKLineData(k1.BaseDataList, k1.Req.KLineType,
                                    kLineBase.GetCurrData(), k1.FrontCurrDate);
                            }
                            else if (k1.Req.KLineType < KLinesType.KLINES_TYPE_BEG)
                            {
                                CCalKLineData.CalculateKLineData(k1.BaseDataList, k1.Req.KLineType,
                                kLineBase.GetLastCurrKLine(), k1.FrontCurr, true);
                            }
                        }
					}
				}
			}
        }
        /// <summary>
        /// 添加K线基础数据
        /// 数据成功更新后，发布K线更新通知
        /// </summary>
        /// <param name="exchange"></param>
        /// <param name="code"></param>
        /// <param name="type"></param>
        /// <param name="kList">数据集</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddKLineList(string exchange, string code, KLinesType type, List<KLineInfo> kList)
        {
            // A null list is ignored. Each bar goes through AddKLine, so one update is published
            // per bar.
            if (null == kList)
            {
                return;
            }
            foreach (KLineInfo ci in kList)
            {
                AddKLine(exchange, code, type, ci);
            }
        }
        /// <summary>
        /// 缓存一条k线数据到数据集中
        /// 数据添加后，发布K线更新通知
        /// </summary>
        /// <param name="exchange"></param>
        /// <param name="code"></param>
        /// <param name="type"></param>
        /// <param name="ci">K线数据</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddKLine(string exchange, string code, KLinesType type, KLineInfo ci)
        {
            // The bar is appended to the response set for this key and type, not to the base
            // records, and entries are created as needed. Duplicates are not checked, so adding
            // the same bar twice stores it twice.
            if (null == ci)
            {
                return;
            }
			string key = code + exchange;
			Dictionary<KLinesType, RspKLinesField> dValues;
			if (_kLineBaseDataSet.ContainsKey(key))
			{
				dValues = _kLineBaseDataSet[key];
				RspKLinesField v;
				if (dValues.ContainsKey(type))
				{
					v = dValues[type];
				}
				else
				{
					v = new RspKLinesField();
					dValues.Add(type, v);
				}
                v.BaseDataList.Add(ci);
			}
			else
			{
				RspKLinesField v = new RspKLinesField();
                v.BaseDataList.Add(ci);
				dValues = new Dictionary<KLinesType, RspKLinesField>();
				dValues.Add(type, v);
				_kLineBaseDataSet.Add(key, dValues);
			}

            // The bar is published only after it has been stored.
            HSUCF.WPF.Core.UcfContext.EventAggregator.Publish<KLineInfo>(ci, false);
        }
        /// <summary>
        /// 根据请求类型替换原来内存请求类型
        /// </summary>
        /// <param name="exchange"></param>
        /// <param name="code"></param>
        /// <param name="type"></param>
        /// <param name="v"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetResponse(string exchange, string code, KLinesType type, RspKLinesField v)
        {
            // Only replaces an entry that already exists. An unknown key or type is left alone, so
            // this never adds to the cache.
            string key = code + exchange;
            if (_kLineBaseDataSet.ContainsKey(key))
            {
                Dictionary<KLinesType, RspKLinesField> dValues = _kLineBaseDataSet[key];
                if (dValues.ContainsKey(type))
				{
                    dValues[type] = v;
				}
			}
        }
        /// <summary>
        /// 清除合约缓存数据
        /// </summary>
        /// <param name="code"></param>
        /// <param name="exchangeType"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveCache(string code, string exchangeType)
        {
            // String concatenation turns null parts into empty text. For example, a null code and
            // a null exchange type give "", which returns early. Otherwise both dictionaries drop
            // the key.
            string key = code + exchangeType;
            if (string.IsNullOrWhiteSpace(key))
            {
                return;
            }

            _kLineBaseDataSet.Remove(key);
            _kLineBaseDataDict.Remove(key);   
        }
        /// <summary>
        /// 分时补充请求返回
        /// </summary>
        /// <param name="value"></param>
        /// <param name="result"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnReqKLinesResult(object value, bool result)
        {
            // The callback value is cast to RspKLines, so any other type throws
            // InvalidCastException.
            RspKLines rspKLines = (RspKLines)value;
        }
        #endregion


        #region 成员变量
        /// <summary>
        /// 当前交易日
        /// </summary>
        private int _currentTradeDate;

        /// <summary>
        /// 保存K线基础数据（分时、成交量、日、周、月、年、分钟）合约集合
        /// </summary>
        private Dictionary<string, KLineBaseInfo> _kLineBaseDataDict;

        /// <summary>
        /// 行情类型K线数据集(以请求类型进行区分)
        /// key：代码 + 合约类别 ；value：KLine数据集
        /// </summary>
        private Dictionary<string, Dictionary<KLinesType, RspKLinesField>> _kLineBaseDataSet;
        #endregion
    }
}
