using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using QUABERIX.Core;

namespace QUABERIX.Engine.BackTesting
{
    /// <summary>
    /// Base of the strategy engines that StrategyEngineManager loads. An engine runs back-tests
    /// (and, where it can, live trading) of a StrategyInfo and reports through its events.
    /// </summary>
    public abstract class BaseStrategyEngine
    {
        private bool _isRunning;

        public event EventHandler<bool> IsRunningChanged;

        public event EventHandler<IEnumerable<IMessage>> MessageEvent;

        public event EventHandler<ResultMessage> ResultEvent;

        public event EventHandler<DebugMessage> DebugEvent;

        public event EventHandler<DetailMessage> DetailEvent;

        public event EventHandler<EventArgs> CookieUpdateEvent;

        /// <summary>
        /// Display name of the engine; by default the engine class name.
        /// </summary>
        public virtual string Name => GetType().Name;

        /// <summary>
        /// Marker put in place of the time of a log line that carries no time stamp.
        /// </summary>
        public virtual string ExceptionKeyWord => "Exception";

        public StrategyEngineAbility ExtraAbility { get; set; }

        public ResultMessage Result { get; set; }

        public bool IsRunning
        {
            get { return _isRunning; }
            set
            {
                if (value != _isRunning)
                {
                    _isRunning = value;
                    IsRunningChanged?.Invoke(this, value);
                }
            }
        }

        public abstract void Initialize();

        /// <summary>
        /// A new engine of the same kind, so that every document runs on its own instance.
        /// </summary>
        public abstract BaseStrategyEngine CreateInstance();

        public virtual bool StartBacktest(StrategyInfo strategy)
        {
            return false;
        }

        public virtual void StopBacktest()
        {
            IsRunning = false;
        }

        /// <summary>
        /// Stops every back-test this engine's back end is running.
        /// </summary>
        public virtual void StopBacktests()
        {
            StopBacktest();
        }

        public virtual bool StartTrade(StrategyInfo strategy, BaseTradeHandler tradeHandler)
        {
            return false;
        }

        public virtual void StopTrade(bool isAsync = true)
        {
            IsRunning = false;
        }

        /// <summary>
        /// Engine setting; the engine's own key "Name.key" wins over the plain key.
        /// </summary>
        public virtual string GetConfig(string key)
        {
            var value = QuaberixContext.GetConfig(Name + "." + key);
            return string.IsNullOrEmpty(value) ? QuaberixContext.GetConfig(key) : value;
        }

        public virtual void UpdateCookie(List<Cookie> cookies)
        {
        }

        /// <summary>
        /// Fetches the back-tests kept by the engine's back end; an engine without one has none.
        /// </summary>
        public virtual Task<IList<ResultMessage>> DownloadBackTestInfo(BacktestPersistService services, CancellationToken token, Action<int, int> progressCallback, Action<ResultMessage> callBack = null)
        {
            return Task.FromResult<IList<ResultMessage>>(new List<ResultMessage>());
        }

        public virtual Task<bool> DeleteBackTest(string backTestId)
        {
            return Task.FromResult(false);
        }

        protected virtual void OnMessageEvent(IEnumerable<IMessage> messages)
        {
            MessageEvent?.Invoke(this, messages);
        }

        protected virtual void OnResultEvent(ResultMessage result)
        {
            ResultEvent?.Invoke(this, result);
        }

        protected virtual void OnDebugEvent(DebugMessage message)
        {
            DebugEvent?.Invoke(this, message);
        }

        protected virtual void OnDetailEvent(DetailMessage message)
        {
            DetailEvent?.Invoke(this, message);
        }

        protected virtual void OnCookieUpdateEvent()
        {
            CookieUpdateEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
