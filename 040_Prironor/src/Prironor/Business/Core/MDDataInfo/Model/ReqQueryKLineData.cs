/*
 * Serves K-line history requests. It answers from KLineCacheManager when the cached range is
 * complete; otherwise it fetches raw bars through ClientService and answers from the callbacks
 * once they have filled the cache. QueryKLineData reports through the KLinesFieldNotic event,
 * while Init writes onto a MsgUnit; both share the same request logic and each has its own daily
 * and intraday callbacks. For HK codes, GetCodeInfo splits a code into legs, is_3SubQuotation
 * buffers leg responses in LoadKLineField until every leg for a request ID has arrived, and
 * GetKLineByMinus merges them into one series of group-1 minus group-2 bars.
 */
using KLineCache;
using Prironor.Business.Core.MDDataInfo.CalFunc;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.DataModel.BusinessFrame;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Request;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Prironor.Business.Core.MDDataInfo.Model
{
    /// <summary>
    /// K线历史行情
    /// </summary>
    public class ReqQueryKLineData
    {
        /// <summary>
        /// Always returns an empty string.
        /// </summary>
        public string SubID { get { return ""; } }

        /// <summary>
        /// Lazily created by GetInstance; the constructor is private, so this is the only way to
        /// obtain the object.
        /// </summary>
        static ReqQueryKLineData instance;

        /// <summary>
        /// Buffer of raw leg responses, keyed by RequestID + Code + ExchangeType + requested
        /// KLineType concatenated as strings. A later response with the same key overwrites the
        /// earlier one, and no method of this class removes entries.
        /// </summary>
        private Dictionary<string, Prironor.DataModel.Hq.Rsponse.RspKLines> LoadKLineField;

        /// <summary>
        /// K线字段通知
        /// </summary>
        public event Action<RspKLinesField> KLinesFieldNotic;

        private ReqQueryKLineData()
        {
            LoadKLineField = new Dictionary<string, Prironor.DataModel.Hq.Rsponse.RspKLines>();
        }

        public static ReqQueryKLineData GetInstance()
        {
            if (instance == null)
            {
                instance = new ReqQueryKLineData();
            }

            return instance;
        }


        /// <summary>
        /// 请求K线字段
        /// </summary>
        /// <param name="value"></param>
        public void QueryKLineData(ReqKLinesField value)
        {
            // Event-based variant of Init: it never returns a response directly, and every result,
            // cached or fetched, is delivered through KLinesFieldNotic.
            RspKLinesField tmp;
            // A complete cached range is answered at once, with no network request.
            if (KLineCacheManager.GetInstance().IsDataComplete(value.ExchangeType,
                                        value.Code,
                                        (int)value.BeginDate,
                                        (int)value.EndDate,
                                        value.KLineType,
                value.IsForceRefresh))
            {
                // Passes null for the sub ID here, whereas Init passes mu.PreSubID.
                tmp = KLineCacheManager.GetInstance().CreateResponse(value, null);
                KLineCacheManager.GetInstance().CalculateResponseData(tmp);
                KLinesFieldNotic?.Invoke(tmp);
            }
            else
            {
                // tmp is the response object that the callbacks later fill and publish, so every
                // leg and every day request shares this same instance.
                tmp = KLineCacheManager.GetInstance().GetOrCreateResponse(value);
                // Day, week, month and year types are all built from daily bars, so they share one
                // request path.
                if (value.KLineType == KLinesType.日线 || value.KLineType == KLinesType.周线
                    || value.KLineType == KLinesType.月线 || value.KLineType == KLinesType.年线)
                {
                    // A null result ends the call silently without raising the event; for JP this
                    // always happens, because GetCodeInfo returns null for that exchange.
                    List<string[]> codeinfo = GetCodeInfo(value.Code, value.ExchangeType);
                    if (codeinfo == null || codeinfo.Count == 0)
                    {
                        return;
                    }

                    for (int i = 0; i < codeinfo.Count; i++)
                    {
                        var re = new ReqKLinesStruct();
                        re.Code = codeinfo[i][0];
                        re.HqTypeCode = codeinfo[i][1];
                        // The daily request starts one month before BeginDate and runs to the
                        // current trade date rather than to EndDate.
                        re.StartData = (uint)(Util.IntToDate((int)value.BeginDate).AddMonths(-1)).DateToInt();
                        re.EndData = (uint)KLineCacheManager.GetInstance().GetCurrentTradeDate();
                        re.CandlePeriod = KLinesType.日线;
                        re.CandleMode = KlinesMode.原始K线;
                        // One request is sent per leg, so a two-leg HK code produces two
                        // callbacks, and OnQueryDayKLines waits until both are buffered.
                        ClientService.GetInstance().ReqKLines(re, (obj, isEnd) => OnQueryDayKLines(value, tmp, obj));
                    }

                }
                else if (value.KLineType <= KLinesType.年线)
                {
                    // Covers any remaining type whose enum value is not above 年线. Such types are
                    // served from one-minute bars fetched one calendar day per request.
                    var begin = Util.IntToDate((int)value.BeginDate);
                    List<string[]> codeinfo = GetCodeInfo(value.Code, value.ExchangeType);
                    if (codeinfo == null || codeinfo.Count == 0)
                    {
                        return;
                    }
                    // Walks day by day from BeginDate to EndDate inclusive, comparing the integer
                    // form produced by DateToInt.
                    while (begin.DateToInt() <= value.EndDate)
                    {
                        // Saturdays and Sundays are skipped without a request; holidays are not
                        // filtered here.
                        var isWeekEnd = begin.DayOfWeek.ToString() == "Saturday" || begin.DayOfWeek.ToString() == "Sunday";
                        if (isWeekEnd)
                        {
                            begin = begin.AddDays(1);
                            continue;
                        }

                        for (int i = 0; i < codeinfo.Count; i++)
                        {
                            // The cache check uses value.Code, not the leg code, so its result is
                            // the same for every leg: either no leg is requested for this day or
                            // every leg is.
                            if (KLineCacheManager.GetInstance().GetDataForDate(value.ExchangeType,
                                        value.Code, Util.DateToInt(begin), value.KLineType) != null)
                            {
                                break;
                            }
                            else
                            {
                                var re = new ReqKLinesStruct();
                                re.Code = codeinfo[i][0];
                                re.HqTypeCode = codeinfo[i][1];
                                re.StartData = (uint)Util.DateToInt(begin);
                                re.EndData = (uint)Util.DateToInt(begin);
                                re.CandlePeriod = KLinesType.一分钟;
                                re.CandleMode = KlinesMode.原始K线;
                                // RequestID is set to the date, so the responses for one day share
                                // a key prefix in LoadKLineField. This lets is_3SubQuotation match
                                // the legs of the same day.
                                re.RequestID = Util.DateToInt(begin);

                                ClientService.GetInstance().ReqKLines(re, (rsp, isEnd) => OnQueryMinKLines(value, tmp, rsp));
                            }
                        }

                        begin = begin.AddDays(1);
                    }
                }

            }
        }

        /// <summary>
        /// 请求K线字段
        /// </summary>
        /// <param name="mu"></param>
        public bool Init(MsgUnit mu)
        {
            // Returns true only when the response was set synchronously from the cache. A false
            // return means either no request could be built or the response will be set later on
            // mu by a callback.
            var value = (ReqKLinesField)mu.Req;
            RspKLinesField tmp;
            if (KLineCacheManager.GetInstance().IsDataComplete(value.ExchangeType,
                                        value.Code,
                                        (int)value.BeginDate,
                                        (int)value.EndDate,
                                        value.KLineType,
                value.IsForceRefresh))
            {
                // mu.PreSubID is passed into the cached response, unlike QueryKLineData, which
                // passes null.
                tmp = KLineCacheManager.GetInstance().CreateResponse(value, mu.PreSubID);
                KLineCacheManager.GetInstance().CalculateResponseData(tmp);
                mu.SetRsponse<RspKLinesField>(tmp);
                return true;
            }
            else
            {
                // From here the logic mirrors QueryKLineData, except that the callbacks write to
                // mu instead of raising the event.
                tmp = KLineCacheManager.GetInstance().GetOrCreateResponse(value);
                if (value.KLineType == KLinesType.日线 || value.KLineType == KLinesType.周线
                    || value.KLineType == KLinesType.月线 || value.KLineType == KLinesType.年线)
                {
                    List<string[]> codeinfo = GetCodeInfo(value.Code, value.ExchangeType);
                    if (codeinfo == null || codeinfo.Count == 0)
                    {
                        return false;
                    }

                    for (int i = 0; i < codeinfo.Count; i++)
                    {
                        var re = new ReqKLinesStruct();
                        re.Code = codeinfo[i][0];
                        re.HqTypeCode = codeinfo[i][1];
                        re.StartData = (uint)(Util.IntToDate((int)value.BeginDate).AddMonths(-1)).DateToInt();
                        re.EndData = (uint)KLineCacheManager.GetInstance().GetCurrentTradeDate();
                        re.CandlePeriod = KLinesType.日线;
                        re.CandleMode = KlinesMode.原始K线;
                        // Each leg's callback captures the same value, tmp and mu, so whichever
                        // callback completes the set of legs sets the response.
                        ClientService.GetInstance().ReqKLines(re, (obj, isEnd) => OnInitDayKLines(value, tmp, mu, obj));
                    }

                }
                else if (value.KLineType <= KLinesType.年线)
                {
                    var begin = Util.IntToDate((int)value.BeginDate);
                    List<string[]> codeinfo = GetCodeInfo(value.Code, value.ExchangeType);
                    if (codeinfo == null || codeinfo.Count == 0)
                    {
                        return false;
                    }
                    // Same weekday walk as QueryKLineData. Days already present in the cache are
                    // skipped, and the others are requested as one-minute bars with the date as
                    // RequestID.
                    while (begin.DateToInt() <= value.EndDate)
                    {
                        var isWeekEnd = begin.DayOfWeek.ToString() == "Saturday" || begin.DayOfWeek.ToString() == "Sunday";
                        if (isWeekEnd)
                        {
                            begin = begin.AddDays(1);
                            continue;
                        }

                        for (int i = 0; i < codeinfo.Count; i++)
                        {
                            if (KLineCacheManager.GetInstance().GetDataForDate(value.ExchangeType,
                                        value.Code, Util.DateToInt(begin), value.KLineType) != null)
                            {
                                break;
                            }
                            else
                            {
                                var re = new ReqKLinesStruct();
                                re.Code = codeinfo[i][0];
                                re.HqTypeCode = codeinfo[i][1];
                                re.StartData = (uint)Util.DateToInt(begin);
                                re.EndData = (uint)Util.DateToInt(begin);
                                re.CandlePeriod = KLinesType.一分钟;
                                re.CandleMode = KlinesMode.原始K线;
                                re.RequestID = Util.DateToInt(begin);

                                ClientService.GetInstance().ReqKLines(re, (rsp, isEnd) => OnInitMinKLines(value, tmp, mu, rsp));
                            }
                        }

                        begin = begin.AddDays(1);
                    }
                }

            }

            // Asynchronous fetches were started (or nothing was missing on the days checked); the
            // caller must not treat mu as answered yet.
            return false;
        }

        /// <summary>
        /// Daily-bar callback for Init. It merges the new bars into the cache, recalculates
        /// tmpKLinesData, sets it on mu and stores it as the cached response for this code and
        /// type.
        /// </summary>
        private void OnInitDayKLines(ReqKLinesField value, RspKLinesField tmpKLinesData, MsgUnit mu, object obj)
        {

            var rsp = (Prironor.DataModel.Hq.Rsponse.RspKLines)obj;
            // HK and JP responses are single legs and must be combined before use; other exchanges
            // use the response as it arrives.
            if (value.ExchangeType == CommUtil.EXCHANGE_HK
                  || value.ExchangeType == CommUtil.EXCHANGE_JP)
            {
                // Returns early until every leg for this RequestID is buffered. Only the callback
                // that completes the set carries on with the merged series.
                if (is_3SubQuotation(value, rsp))
                {
                    rsp = GetKLineByMinus(value, rsp);
                }
                else
                {
                    return;
                }

                // The merged series carries the requested composite code, not the code of
                // whichever leg arrived last.
                if (rsp.Code != value.Code)
                {
                    rsp.Code = value.Code;
                }
            }

            // The cache is updated first, so that CalculateResponseData reads the new bars when it
            // recalculates the response.
            CUpdateKLineData.UpdateDateKLineData(value, rsp);
            KLineCacheManager.GetInstance().CalculateResponseData(tmpKLinesData);
            mu.SetRsponse<RspKLinesField>(tmpKLinesData);

            KLineCacheManager.GetInstance().SetResponse(value.ExchangeType,
                                  value.Code,
                                  value.KLineType,
                                  tmpKLinesData);
        }

        /// <summary>
        /// Event-based counterpart of OnInitDayKLines, with the same merge and cache steps; the
        /// result goes out through KLinesFieldNotic instead of a MsgUnit.
        /// </summary>
        private void OnQueryDayKLines(ReqKLinesField value, RspKLinesField tmpKLinesData, object obj)
        {
            var rsp = (Prironor.DataModel.Hq.Rsponse.RspKLines)obj;
            if (value.ExchangeType == CommUtil.EXCHANGE_HK
                   || value.ExchangeType == CommUtil.EXCHANGE_JP)
            {
                if (is_3SubQuotation(value, rsp))
                {
                    rsp = GetKLineByMinus(value, rsp);
                }
                else
                {
                    return;
                }

                if (rsp.Code != value.Code)
                {
                    rsp.Code = value.Code;
                }
            }

            CUpdateKLineData.UpdateDateKLineData(value, rsp);
            KLineCacheManager.GetInstance().CalculateResponseData(tmpKLinesData);
            KLinesFieldNotic?.Invoke(tmpKLinesData);

            KLineCacheManager.GetInstance().SetResponse(value.ExchangeType,
                                  value.Code,
                                  value.KLineType,
                                  tmpKLinesData);
        }

        /// <summary>
        /// One-minute callback for Init. Each call handles one day's bars, and the response is only
        /// set once the cache reports the whole requested range as complete.
        /// </summary>
        private void OnInitMinKLines(ReqKLinesField value, RspKLinesField tmpKLinesData, MsgUnit mu, object obj)
        {
            var rsp = (Prironor.DataModel.Hq.Rsponse.RspKLines)obj;

            // Responses without a code or exchange type are dropped before buffering, so they
            // never count as an arrived leg.
            if (string.IsNullOrWhiteSpace(rsp.Code)
                || string.IsNullOrWhiteSpace(rsp.ExchangeType))
            {
                return;
            }

            if (value.ExchangeType == CommUtil.EXCHANGE_HK
                      || value.ExchangeType == CommUtil.EXCHANGE_JP)
            {
                if (is_3SubQuotation(value, rsp))
                {
                    rsp = GetKLineByMinus(value, rsp);
                }
                else
                {
                    return;
                }

                if (rsp.Code != value.Code)
                {
                    rsp.Code = value.Code;
                }
            }

            // If UpdateKLineData returns false, nothing more happens for this callback.
            if (CUpdateKLineData.UpdateKLineData(rsp))
            {
                // The completeness check uses false for IsForceRefresh, so a forced refresh is
                // still answered once the fetched days fill the range. Only the callback for the
                // last missing day passes this check and sets the response.
                if (KLineCacheManager.GetInstance().IsDataComplete(rsp.ExchangeType,
                                     rsp.Code,
                                     (int)value.BeginDate,
                                                                    (int)value.EndDate,
                                                                    value.KLineType,
                                                                    false))
                {
                    KLineCacheManager.GetInstance().CalculateResponseData(tmpKLinesData);
                    mu.SetRsponse<RspKLinesField>(tmpKLinesData);
                    KLineCacheManager.GetInstance().SetResponse(rsp.ExchangeType,
                                    rsp.Code,
                                    value.KLineType,
                                    tmpKLinesData);
                }
            }
        }

        /// <summary>
        /// Event-based counterpart of OnInitMinKLines: it raises KLinesFieldNotic once the
        /// requested range is complete in the cache.
        /// </summary>
        private void OnQueryMinKLines(ReqKLinesField value, RspKLinesField tmpKLinesData, object obj)
        {
            var rsp = (Prironor.DataModel.Hq.Rsponse.RspKLines)obj;

            if (string.IsNullOrWhiteSpace(rsp.Code)
                || string.IsNullOrWhiteSpace(rsp.ExchangeType))
            {
                return;
            }
            if (value.ExchangeType == CommUtil.EXCHANGE_HK
                  || value.ExchangeType == CommUtil.EXCHANGE_JP)
            {
                if (is_3SubQuotation(value, rsp))
                {
                    rsp = GetKLineByMinus(value, rsp);
                }
                else
                {
                    return;
                }

                if (rsp.Code != value.Code)
                {
                    rsp.Code = value.Code;
                }
            }

            if (CUpdateKLineData.UpdateKLineData(rsp))
            {
                if (KLineCacheManager.GetInstance().IsDataComplete(rsp.ExchangeType,
                                     rsp.Code,
                                     (int)value.BeginDate,
                                                                    (int)value.EndDate,
                                                                    value.KLineType,
                                                                    false))
                {
                    KLineCacheManager.GetInstance().CalculateResponseData(tmpKLinesData);
                    KLinesFieldNotic?.Invoke(tmpKLinesData);
                    KLineCacheManager.GetInstance().SetResponse(rsp.ExchangeType,
                                    rsp.Code,
                                    value.KLineType,
                                    tmpKLinesData);
                }
            }
        }

        /// <summary>
        /// Looks up the HK market list in PublicDataService for an entry with this code and returns
        /// its OriginalExchangeType, or null when the market, the list or the code is missing.
        /// </summary>
        private string GetOriginalExchangeType(string code)
        {
            string originalExchangeType = null;
            if (!PublicDataService.GetInstance().Market.ContainsKey(CommUtil.EXCHANGE_HK))
            {
                return originalExchangeType;
            }

            var rsps = PublicDataService.GetInstance().Market[CommUtil.EXCHANGE_HK];
            if (rsps == null || rsps.Count == 0)
            {
                return originalExchangeType;
            }

            // Takes the first match only.
            foreach (var item in rsps)
            {
                if (item.Code == code && item.ExchangeType == CommUtil.EXCHANGE_HK)
                {
                    originalExchangeType = item.OriginalExchangeType;
                    break;
                }
            }

            return originalExchangeType;
        }

        /// <summary>
        /// Splits a code into legs of the form [leg code, exchange code, group "1" or "2"]. It
        /// returns null for blank input, for JP, for malformed HK codes or when no legs result. Any
        /// other exchange yields one leg: [code, exchangetype, "1"].
        /// </summary>
        private List<string[]> GetCodeInfo(string code, string exchangetype)
        {
            List<string[]> coreinfo = null;

            if (string.IsNullOrWhiteSpace(code) || string.IsNullOrWhiteSpace(exchangetype))
            {
                return coreinfo;
            }

            var infos = new List<string[]>();
            if (exchangetype == CommUtil.EXCHANGE_HK)
            {
                // Every character outside the listed set (parentheses, ^, &, +, -, word characters
                // and the CJK range) becomes '&', so that separators of any kind turn into '&'.
                var tmpCode = Regex.Replace(code, @"[^(^\&+)(^\-+)(^\w+)(^\u4e00-\u9fa5)]", "&");
                int index = tmpCode.IndexOf("&");
                if (index + 1 > tmpCode.Length) index--;
                // Drops everything up to and including the first '&'. When there is no '&',
                // IndexOf gives -1, so the whole string is kept.
                tmpCode = tmpCode.Substring(tmpCode.IndexOf("&") + 1);
                var parts = tmpCode.Split('&');

                // More than two '&'-separated parts is rejected, because the result supports only
                // group "1" and group "2".
                if (parts == null || parts.Length == 0 || parts.Length > 2)
                {
                    return coreinfo;
                }

                string[] exs = null;
                if (exchangetype == CommUtil.EXCHANGE_HK)
                {
                    // The per-leg exchange codes come from the HK market entry's
                    // OriginalExchangeType, split on '-' or '&'. Without that entry, null is
                    // returned.
                    exs = GetOriginalExchangeType(code)?.Replace('-', '&').Split('&')
                         .Where(str => !string.IsNullOrWhiteSpace(str)).ToArray();
                }
                else
                {
                    exs = exchangetype.Replace('-', '&').Split('&')
                         .Where(str => !string.IsNullOrWhiteSpace(str)).ToArray();
                }

                if (exs == null || exs.Length == 0)
                {
                    return coreinfo;
                }

                // Example: "P&A&B" becomes parts ["A", "B"]. With an original exchange type
                // "E1-E2", this gives [A, E1, "1"] and [B, E2, "2"]. "P&A-B" instead gives two
                // legs that are both in group "1".
                for (int i = 0; i < parts.Length; i++)
                {
                    var legs = parts[i].Split('-');

                    foreach (var item in legs)
                    {
                        if (string.IsNullOrWhiteSpace(item))
                        {
                            continue;
                        }

                        var cex = new[] { item, "", "" };
                        infos.Add(cex);
                        // The n-th leg overall takes the n-th exchange code. Once the legs
                        // outnumber the codes, it falls back to the first code.
                        if (exs.Length < infos.Count)
                        {
                            cex[1] = exs[0];
                        }
                        else
                        {
                            cex[1] = exs[infos.Count - 1];
                        }
                        // The group number is the 1-based index of the '&' part that the leg came
                        // from.
                        cex[2] = (i + 1).ToString();
                    }
                }
            }
            else if (exchangetype != CommUtil.EXCHANGE_JP)
            {
                infos.Add(new string[] { code, exchangetype, "1" });
            }

            // An empty list is turned into null, so callers only need to check for null or zero
            // count.
            if (infos != null && infos.Count > 0)
            {
                coreinfo = infos;
            }

            return coreinfo;
        }

        /// <summary>
        /// Buffers rsp in LoadKLineField, then returns true only if every leg from GetCodeInfo has
        /// a buffered response under the same RequestID and KLineType.
        /// </summary>
        private bool is_3SubQuotation(ReqKLinesField value, Prironor.DataModel.Hq.Rsponse.RspKLines rsp)
        {
            var isok = false;

            var codeinfo = GetCodeInfo(value.Code, value.ExchangeType);

            // Relies on the response's Code and ExchangeType matching the leg code and exchange
            // code that were requested, since the lookup keys below are built from the leg info.
            var key = "" + rsp.RequestID + rsp.Code + rsp.ExchangeType + value.KLineType;
            LoadKLineField[key] = rsp;

            if (codeinfo == null || codeinfo.Count == 0)
            {
                return isok;
            }

            // Any missing leg makes the result false. An empty or null leg list also returns
            // false, even though the response has already been buffered.
            foreach (var item in codeinfo)
            {
                var keyItem = "" + rsp.RequestID + item[0] + item[1] + value.KLineType;
                if (!LoadKLineField.ContainsKey(keyItem))
                {
                    isok = false;
                    break;
                }

                isok = true;
            }

            return isok;
        }

        /// <summary>
        /// Aligns the buffered leg series on date plus minute. For each timestamp present in every
        /// leg, it sums the group-1 legs and the group-2 legs with the CandleGrp + operator and,
        /// for HK, adds their difference as one candle. It returns null if any leg is not buffered.
        /// </summary>
        private Prironor.DataModel.Hq.Rsponse.RspKLines GetKLineByMinus(ReqKLinesField value, Prironor.DataModel.Hq.Rsponse.RspKLines rsp)
        {
            Prironor.DataModel.Hq.Rsponse.RspKLines rspKlines = null;
            var codeinfo = GetCodeInfo(value.Code, value.ExchangeType);

            Dictionary<string[], Dictionary<string, Prironor.DataModel.Hq.Rsponse.CandleGrp>> infos
                = new Dictionary<string[], Dictionary<string, Prironor.DataModel.Hq.Rsponse.CandleGrp>>();
            foreach (var c in codeinfo)
            {
                infos[c] = new Dictionary<string, Prironor.DataModel.Hq.Rsponse.CandleGrp>();
                var key = "" + rsp.RequestID + c[0] + c[1] + value.KLineType;
                if (LoadKLineField.ContainsKey(key))
                {
                    foreach (var item in LoadKLineField[key].Candle)
                    {
                        // The minute time is zero-padded to four digits, so a MinTime of 931 gives
                        // the key suffix 0931 and keys of the same date compare consistently.
                        var date = "" + item.Date + item.MinTime.ToString("0000");
                        infos[c][date] = item;
                    }
                }
                else
                {
                    // A leg without a buffered response means the legs cannot be combined yet.
                    return rspKlines;
                }
            }

            rspKlines = new Prironor.DataModel.Hq.Rsponse.RspKLines();
            // The first enumerated leg drives the timestamps and is removed, so the inner loop
            // only visits the other legs.
            var firstLeg = infos.FirstOrDefault();
            infos.Remove(firstLeg.Key);
            foreach (var item in firstLeg.Value)
            {
                var tmpGrp = new Prironor.DataModel.Hq.Rsponse.CandleGrp();
                var tmpGrp2 = new Prironor.DataModel.Hq.Rsponse.CandleGrp();
                // Only the first leg's group is checked against both "1" and "2". For the other
                // legs, anything that is not "1" counts as group 2.
                if (firstLeg.Key[2] == "1")
                {
                    tmpGrp += item.Value;
                }
                else if (firstLeg.Key[2] == "2")
                {
                    tmpGrp2 += item.Value;
                }

                foreach (var iems in infos)
                {
                    if (iems.Value.ContainsKey(item.Key))
                    {
                        if (iems.Key[2] == "1")
                        {
                            tmpGrp += iems.Value[item.Key];
                        }
                        else
                        {
                            tmpGrp2 += iems.Value[item.Key];
                        }
                    }
                    else
                    {
                        // A timestamp missing from any other leg is dropped entirely rather than
                        // combined from partial data.
                        tmpGrp = null;
                        tmpGrp2 = null;
                        break;
                    }
                }

                // A bar is emitted only when both group sums have a nonzero close. With a single
                // group, the other sum stays empty, so presumably nothing is emitted.
                if (tmpGrp != null && tmpGrp2 != null && tmpGrp.ClosePx != 0 && tmpGrp2.ClosePx != 0)
                {
                    rspKlines.Code = value.Code;
                    rspKlines.ExchangeType = value.ExchangeType;
                    rspKlines.RequestID = rsp.RequestID;
                    rspKlines.CandleMode = rsp.CandleMode;
                    rspKlines.CandlePeriod = rsp.CandlePeriod;
                    if (value.ExchangeType == CommUtil.EXCHANGE_HK)
                    {
                        // The emitted candle is group 1 minus group 2, using the CandleGrp -
                        // operator.
                        rspKlines.Candle.Add(tmpGrp - tmpGrp2);
                    }
                }
            }

            // If no timestamp qualified, this is a new RspKLines whose header fields were never
            // set and which holds no candles.
            return rspKlines;
        }
    }
}
