/*
 * Runs strategy backtests against the remote API behind FlyStatic.Api and streams their progress
 * back through the base engine's events. Once armed, a one-shot timer drives OnCallBack, which
 * fetches one page of result details, checks for an error log and fetches one page of log text. It
 * queues what it finds and raises them as one message batch. It then re-arms the timer, or calls
 * StopBacktest once results or an error are done and the log has ended, which emits a final
 * result. DownloadBackTestInfo separately pages through finished history backtests, and
 * UpdateCookie waits on a shared event before refreshing the API's cookies.
 */
using QUABERIX.Core;
using Newtonsoft.Json;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace QUABERIX.Engine.BackTesting.Fly.Server
{
    /// <summary>
    /// Keeps the polling position and completion flags of one running backtest; these fields are
    /// read and written by the timer callback and by StopBacktest.
    /// </summary>
    public class FlyStrategyEngine:BaseStrategyEngine
    {
        /// <summary>
        /// Id sent with every polling, stop and debug request; StopBacktest skips the remote stop
        /// call when it is null or empty.
        /// </summary>
        string backTestId;
        string appKey;
        /// <summary>
        /// One-shot timer: each tick is armed for 1000 ms with no period, so a new poll is
        /// scheduled only after the previous one finishes.
        /// </summary>
        Timer loopTimer;
        /// <summary>
        /// Offset passed to GetStrategyResult; replaced by the offset the server returns after each
        /// page of details.
        /// </summary>
        int offsetRate = 0;
        /// <summary>
        /// Offset passed to GetStrategyLog, advanced the same way as offsetRate.
        /// </summary>
        int offsetLog = 0;
        DateTime startTime;
        /// <summary>
        /// Holds details, log lines, error and profiler messages until the end of a tick, when they
        /// are drained into one OnMessageEvent batch.
        /// </summary>
        ConcurrentQueue<IMessage> queue;
        /// <summary>
        /// Every detail received during the run, copied and sorted into the final ResultMessage by
        /// StopBacktest.
        /// </summary>
        List<StrategyDetailInfo> details;
        StrategyInfo strategy;
        /// <summary>
        /// UpdateCookie blocks on this event; the timer callback and StopTimer signal it.
        /// </summary>
        ManualResetEvent waitUpdateCookie;
        /// <summary>
        /// Completion flags combined in OnCallBack: the run ends when results are complete or an
        /// error was reported, and the log has also ended.
        /// </summary>
        bool IsResultComplete = false;
        bool IsLogComplete = false;
        bool IsAnyError = false;
        /// <summary>
        /// Divisor for each detail's CurrentProgress, computed as server offset divided by count.
        /// </summary>
        int count = 0;
        public FlyStrategyEngine()
        {
            loopTimer = null;
            offsetRate = 0;
            offsetLog = 0;

            IsResultComplete = false;
            IsLogComplete = false;
            IsAnyError = false;
            count = 0;

            // Advertises historic integral, transaction and model-detail support on top of the
            // base engine's abilities.
            ExtraAbility = StrategyEngineAbility.HistoricIntegral | StrategyEngineAbility.HistoricTransaction | StrategyEngineAbility.HistoricModelDetail;
            queue = new ConcurrentQueue<IMessage>();
            details = new List<StrategyDetailInfo>();
            waitUpdateCookie = new ManualResetEvent(false);
            // Starts signaled so the first UpdateCookie call proceeds without waiting for a poll.
            waitUpdateCookie.Set();
        }

        /// <summary>
        /// Clears the state of any previous run and starts polling: the first tick fires one second
        /// later.
        /// </summary>
        private void Reset()
        {
            offsetRate = 0;
            offsetLog = 0;
            IsResultComplete = false;
            IsLogComplete = false;
            IsAnyError = false;
            details.Clear();
            loopTimer?.Dispose();
            // Created with due time and period of -1, so it is disabled until the Change call
            // below arms it.
            loopTimer = new Timer(OnCallBack, null, -1, -1);

            loopTimer.Change(1000, -1);
        }
        /// <summary>
        /// Re-arms the one-shot timer for another tick in one second; an exception from Change,
        /// such as the one thrown once the timer is disposed, is discarded.
        /// </summary>
        private void RestartTimer()
        {
            try
            {
                loopTimer?.Change(1000, -1);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Ends polling and signals waitUpdateCookie so that a pending UpdateCookie call is not
        /// left waiting.
        /// </summary>
        private void StopTimer()
        {
            loopTimer?.Dispose();
            waitUpdateCookie.Set();
        }

        /// <summary>
        /// Falls back to midnight of the current day when the text is not a date, which includes
        /// the empty key produced by SplitTime.
        /// </summary>
        private static DateTime ParseToDate(string time)
        {
            DateTime date;
            if (DateTime.TryParse(time, out date))
            {
                return date;
            }
            return DateTime.Now.Date;
        }
        /// <summary>
        /// Yields at most one (timestamp, text) pair for a whole log chunk; an empty or whitespace
        /// chunk yields nothing.
        /// </summary>
        private IEnumerable<Tuple<string, string>> SplitTime(string log)
        {

            log = log.Trim();
            if (string.IsNullOrWhiteSpace(log))
            {
                yield break;
            }

            // 2018-09-13 15:50:15
            if (log.Length <= 19)
            {
                // Too short to carry a timestamp followed by text, so the whole chunk is returned
                // with an empty key.
                yield return new Tuple<string, string>("", log);
                yield break;
            }


            // A 19-character prefix such as "2018-09-13 15:50:15" is taken as the time; for
            // "2018-09-13 15:50:15 order filled" the pair is that time and "order filled".
            var datetimeStr = log.Substring(0, 19).Trim();
            DateTime datetime;
            if (DateTime.TryParse(datetimeStr, out datetime))
            {
                yield return new Tuple<string, string>(log.Substring(0, 19).Trim(), log.Substring(19).Trim());
            }
            else
            {
                // When the prefix is not a date, the whole chunk is returned under
                // ExceptionKeyWord instead of a time.
                yield return new Tuple<string, string>(ExceptionKeyWord, log);
            }
        }


        public async override void UpdateCookie(List<Cookie> cookies)
        {
            // Waits until the event is signaled before pushing the cookies to the API and raising
            // the cookie update event.
            waitUpdateCookie.WaitOne();
            var domain = QuaberixContext.GetConfig(Constants.CFic2IaxgY);
            var hubDomain = QuaberixContext.GetConfig(Constants.CvSEOrEVdUyYFDMAo);
            FlyStatic.Api.UpdateCookie(domain, cookies, hubDomain);
            OnCookieUpdateEvent();
        }

        public override void Initialize()
        {
            // In debug mode only the API domains are set, and only when a domain is configured; no
            // login takes place.
            var debugMode = QuaberixContext.GetConfig(Constants.CeYJ2IunqRIUg7OsP) == Constants.CVSOxZaQCS;
            var domain = QuaberixContext.GetConfig(Constants.CFic2IaxgY);
            var hubDomain = QuaberixContext.GetConfig(Constants.CvSEOrEVdUyYFDMAo);


            if (debugMode)
            {
                if (!string.IsNullOrEmpty(domain))
                {
                    FlyStatic.Api.Domain = domain;
                    FlyStatic.Api.HubDomain = hubDomain;
                }
                return;
            }

            // Outside debug mode, login uses the configured user, key, member number, token and
            // the opensource flag.
            var userId = QuaberixContext.GetConfig(Constants.CrknQgKxpj);
            var airLineKey = QuaberixContext.GetConfig(Constants.CxAGZyH0NQJ9Oj);
            var memberno = QuaberixContext.GetConfig(Constants.CmXYeP45Ag3U);
            var token = QuaberixContext.GetConfig(Constants.ClFOp4IIeQjto);
            var opensource = QuaberixContext.GetConfig(Constants.CLQOuFerVi0D5WB) == Constants.CMinWJpN;
            try
            {
                if (!string.IsNullOrEmpty(domain))
                {
                    FlyStatic.Api.Login(domain, userId, airLineKey, memberno, token, opensource, hubDomain);
                }
                else
                {
                    // With no domain configured, login is still called with empty values and a
                    // constant member number; any login exception is discarded.
                    FlyStatic.Api.Login("", "", "", Constants.CU4OxG, "", false, "");
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Stops the remote run, emits a stop log message, ends polling and, when strategy info is
        /// present, emits a ResultMessage with elapsed seconds and the sorted details. All
        /// exceptions are discarded.
        /// </summary>
        public override void StopBacktest()
        {
            try
            {
                if (!string.IsNullOrEmpty(backTestId))
                {
                    try
                    {
                        FlyStatic.Api.StopBacktest(backTestId);
                    }
                    catch
                    {

                    }
                }
                OnMessageEvent(new[] { new LogMessage(DateTime.Now, Constants.CMrSlSsrjHByr) });
                StopTimer();
                IsRunning = false;
                if (strategy != null)
                {
                    var result = new ResultMessage(DateTime.Now);
                    result.CostTime = (DateTime.Now - startTime).TotalSeconds;
                    result.StrategyInfo = strategy;
                    result.Details = new List<StrategyDetailInfo>(details);
                    // Sorts by whole seconds of difference: times 0.6 s apart compare equal, while
                    // 1.5 s apart gives 1.
                    result.Details.Sort((a, b) =>
                    {
                        return (int)(a.DateTime - b.DateTime).TotalSeconds;
                    });
                    result.BackTestId = backTestId;
                    OnResultEvent(result);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Sends the stop request with an empty id instead of a particular backtest's id; errors
        /// are discarded.
        /// </summary>
        public override void StopBacktests()
        {
            try
            {
                FlyStatic.Api.StopBacktest(string.Empty);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Downloads every history backtest that is new or whose progress differs from the stored
        /// copy, and returns them as ResultMessages. Cancellation at any await returns an empty
        /// list, even if callBack already received earlier results. Any exception returns the
        /// results collected so far.
        /// </summary>
        public async override System.Threading.Tasks.Task<IList<ResultMessage>> DownloadBackTestInfo(BacktestPersistService services, CancellationToken token, Action<int, int> progressCallback, Action<ResultMessage> callBack = null)
        {
            List<ResultMessage> listResult = new List<ResultMessage>();
            try
            {
                var historybackTestList = await FlyStatic.Api.GetHistoryBackTest();

                var backTestList = historybackTestList?.Data?.BacktestList;
                historybackTestList = null;
                if (token.IsCancellationRequested)
                {
                    return new List<ResultMessage>();
                }
                backTestList.Reverse();
                if (backTestList?.Any() == true)
                {
                    for (var index = 0; index < backTestList.Count; index++)
                    {
                        var backTest = backTestList[index];
                        // Progress is reported 1-based, so the last backtest of 10 reports (10,
                        // 10).
                        progressCallback.Invoke(index + 1, backTestList.Count);
                        var historicInDB = services.GetSimpleHistoricBacktest(i => i.BackTestId == backTest.BackTestId);
                        // A stored backtest with the same SpeedOfProgress is skipped, so only new
                        // or changed runs are downloaded.
                        if (historicInDB != null && historicInDB.SpeedOfProgress == backTest.SpeedOfProgress)
                        {
                            continue;
                        }
                        int detailOffset = 0;
                        int logOffset = 0;
                        bool isDetailComplete = false;
                        bool isLogComplete = false;
                        List<StrategyDetailInfo> historicDetails = new List<StrategyDetailInfo>();
                        StringBuilder logSb = new StringBuilder();
                        // Only runs whose SpeedOfProgress is exactly 1 are paged; for others both
                        // flags start true, so the result carries no details or log.
                        if (backTest.SpeedOfProgress != 1)
                        {
                            isDetailComplete = true;
                            isLogComplete = true;
                        }
                        // Details and logs are paged alternately until both report completion. A
                        // log code other than 1, including a null response, ends the log paging.
                        while (!isDetailComplete || !isLogComplete)
                        {
                            if (!isDetailComplete)
                            {
                                //获取回测交易信息
                                var detailResp = await FlyStatic.Api.GetStrategyResult(backTest.BackTestId, detailOffset);
                                if (token.IsCancellationRequested)
                                {
                                    return new List<ResultMessage>();
                                }
                                if (detailResp?.Code == 1)
                                {
                                    // This marker in Data means no more details remain; any other
                                    // payload is parsed and the offset advances.
                                    if (detailResp.Data == Constants.CoTEtgc9Wa97)
                                    {
                                        isDetailComplete = true;
                                    }
                                    else
                                    {
                                        foreach (var item in detailResp.GetDetails())
                                        {
                                            historicDetails.Add(item);
                                        }
                                        detailOffset = detailResp.Offset;
                                    }
                                }
                                else
                                {
                                    isDetailComplete = true;
                                }
                            }
                            if (!isLogComplete)
                            {
                                //获取回测日志信息
                                var logResp = await FlyStatic.Api.GetStrategyLog(backTest.BackTestId, logOffset);

                                if (token.IsCancellationRequested)
                                {
                                    return new List<ResultMessage>();
                                }
                                if (logResp?.Code == 1)
                                {
                                    logSb.Append(logResp.Data);
                                    logOffset = logResp.Offset;
                                    // An empty page also ends the log paging, so the loop stops
                                    // even if the server never sets IsEnd.
                                    isLogComplete = logResp.IsEnd || String.IsNullOrEmpty(logResp.Data);
                                }
                                else
                                {
                                    isLogComplete = true;
                                }
                            }
                        }


                        // The result is stamped with the backtest's own time, not the download
                        // time, and its strategy info is fetched separately.
                        var result = new ResultMessage(backTest.BackTestTime);
                        result.StrategyInfo = await FlyStatic.Api.GetStrategyInfoData(backTest.BackTestId);
                        if (token.IsCancellationRequested)
                        {
                            return new List<ResultMessage>();
                        }
                        result.Details = new List<StrategyDetailInfo>(historicDetails);
                        result.Details.Sort((a, b) =>
                        {
                            return (int)(a.DateTime - b.DateTime).TotalSeconds;
                        });
                        result.StrategyLog = logSb.ToString();
                        result.IsDownload = true;
                        result.SpeedOfProgress = backTest.SpeedOfProgress;
                        result.BackTestId = backTest.BackTestId;
                        // The callback runs for each result as soon as it is built, before the
                        // list is returned.
                        if (callBack != null)
                        {
                            callBack.Invoke(result);
                        }
                        listResult.Add(result);
                    }
                }
            }
            catch
            {

            }
            return listResult;
        }

        /// <summary>
        /// Forwards the deletion to the API and returns its result.
        /// </summary>
        public async override Task<bool> DeleteBackTest(string backTestId)
        {
            return await FlyStatic.Api.DeleteBackTest(backTestId);
        }

        /// <summary>
        /// One polling tick. Each of the three while loops ends with break, so it runs at most once
        /// and fetches at most one page. Any exception is discarded, which leaves the timer unarmed
        /// and skips the final event signal.
        /// </summary>
        private async void OnCallBack(object state)
        {
            try
            {
                bool isShowDebugWindow = false;

                // Result details are requested only while results are incomplete and no error has
                // been seen.
                while (!IsResultComplete && !IsAnyError)
                {
                    var detailResp = await FlyStatic.Api.GetStrategyResult(backTestId, offsetRate);
                    if (detailResp?.Code == 1)
                    {
                        if (detailResp.Data == Constants.CoTEtgc9Wa97)
                        {
                            IsResultComplete = true;
                        }
                        else
                        {
                            foreach (var item in detailResp.GetDetails())
                            {
                                // Each detail is queued for the batch, kept for the final result
                                // and also raised at once through OnDetailEvent, so it reaches
                                // both paths.
                                item.CurrentProgress = detailResp.Offset * 1.0 / count;
                                var detail = new DetailMessage(item);
                                queue.Enqueue(detail);
                                details.Add(item);
                                OnDetailEvent(detail);
                            }
                            offsetRate = detailResp.Offset;
                        }
                    }
                    break;
                }

                // A successful error-log response marks the run as failed, which stops further
                // detail requests on later ticks.
                while (!IsAnyError)
                {
                    var messageErrorResp = await FlyStatic.Api.GetStrategyErrorLog(backTestId);
                    if (messageErrorResp?.Code == 1)
                    {
                        IsAnyError = true;
                    }
                    break;
                }

                // Logs keep being requested until both the log and the results are complete,
                // including after an error.
                while (!IsLogComplete || !IsResultComplete)
                {
                    var logResp = await FlyStatic.Api.GetStrategyLog(backTestId, offsetLog);
                    if (logResp?.Code == 1)
                    {
                        // Every log line is queued; any line containing the marker constant causes
                        // a debug message to be raised after the loops.
                        foreach (var item in SplitTime(logResp.Data).Select(a => new LogMessage(ParseToDate(a.Item1), a.Item2)))
                        {
                            if (item.Message.Contains(Constants.CxFvAV8I4EXw4Q))
                            {
                                isShowDebugWindow = true;
                            }
                            queue.Enqueue(item);
                        }
                        offsetLog = logResp.Offset;
                        // An empty page counts as the end of the log only once results are
                        // complete or an error occurred; earlier, an empty page means the log has
                        // not caught up yet.
                        IsLogComplete = logResp.IsEnd || ((IsAnyError || IsResultComplete) && String.IsNullOrEmpty(logResp.Data));
                    }
                    break;
                }


                // The run ends when results are complete or an error was reported, and the log has
                // also ended.
                bool backTestEnd = (IsAnyError || IsResultComplete) && IsLogComplete;
                if (isShowDebugWindow)
                {
                    string debugResource = FlyStatic.Api.GetDomain(FlyStatic.Api.DebugStrategyResource);

                    // Carries the backtest id, app key, route joined with shard, and the debug
                    // resource address joined to its base domain with its trailing slash removed.
                    DebugMessage message = new DebugMessage(default(DebugStatus), string.Empty);
                    message.Params.Add(Constants.CvgToqXv, backTestId);
                    message.Params.Add(Constants.CuvYa7owEu, appKey);
                    message.Params.Add(Constants.CHAqFrzjvzJY, FlyStatic.Api.Route + Constants.CxpID5IJ3vQhqSg + FlyStatic.Api.Shard);
                    message.Params.Add(Constants.CuvCnUBzVr, String.Join(Constants.CxpID5IJ3vQhqSg, debugResource.TrimEnd('/'), FlyStatic.Api.DebugStrategyResource));
                    OnDebugEvent(message);
                }
                if (backTestEnd)
                {
                    // On failure, the error log is fetched again so its text becomes the last log
                    // entry of the batch.
                    if (IsAnyError)
                    {
                        var messageErrorResp = await FlyStatic.Api.GetStrategyErrorLog(backTestId);
                        if (messageErrorResp?.Code == 1)
                        {
                            var log = new LogMessage(DateTime.Now, messageErrorResp.Data);
                            queue.Enqueue(log);
                        }
                    }

                    // A profiler message is always queued at the end of a run, with empty text
                    // when the response or its data is null.
                    var profileResp = await FlyStatic.Api.GetExecuteProfile(backTestId);
                    var profileMessage = new ProfilerMessage(DateTime.Now, profileResp?.Data ?? string.Empty);
                    queue.Enqueue(profileMessage);
                }
                // Drains everything queued during this tick, including details already raised one
                // by one, into a single batch.
                var messages = new List<IMessage>(queue.Count);
                while (queue.TryDequeue(out IMessage message))
                {
                    messages.Add(message);
                }
                OnMessageEvent(messages);
                // Either finishes the run, which emits the final result, or schedules the next
                // tick one second later.
                if (backTestEnd)
                {
                    StopBacktest();
                }
                else
                {
                    RestartTimer();
                }
                // Signals waitUpdateCookie after each completed tick so a pending UpdateCookie
                // call can run between polls.
                waitUpdateCookie.Set();
            }
            catch
            {

            }
        }


        /// <summary>
        /// Disposes the timer only; unlike StopTimer it does not signal waitUpdateCookie.
        /// </summary>
        public void Dispose()
        {
            loopTimer.Dispose();
        }

        /// <summary>
        /// Each new instance calls Initialize, which configures or logs in the shared FlyStatic.Api
        /// again.
        /// </summary>
        public override BaseStrategyEngine CreateInstance()
        {
            var result = new FlyStrategyEngine();
            result.Initialize();
            return result;
        }
    }
}
