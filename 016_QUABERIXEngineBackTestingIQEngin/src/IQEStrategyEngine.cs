/*
 * Runs backtests and live trading through an IQEContext behind the base strategy-engine interface.
 * Start calls hand the strategy to the context and set IsRunning. The context reports back through
 * its message event, whose handler forwards each batch, raises the first error, and on a result
 * attaches the current strategy and time, publishes it and clears IsRunning. Each instance accepts
 * one run at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QUABERIX.Engine.BackTesting.IQEngine
{
    public class IQEStrategyEngine : BaseStrategyEngine
    {
        public IQEContext Context { get; private set; }
        private StrategyInfo _Strategy;

        public override string Name => "QuantConnect";

        public IQEStrategyEngine()
        {
            Context = new IQEContext();
            Context.MessageEvent += _Context_MessageEvent;
        }

        /// <summary>
        /// 创建策略引擎对象
        /// </summary>
        public override BaseStrategyEngine CreateInstance()
        {
            var engine = new IQEStrategyEngine();
            engine.Initialize();
            return engine;
        }

        /// <summary>
        /// 处理接收到的错误信息
        /// </summary>
        private void _Context_MessageEvent(object o, List<IMessage> @as)
        {
            OnMessageEvent(@as);

            // Only the first ERROR debug message in a batch is raised as a debug event; the whole
            // batch was already forwarded above.
            var v = @as.OfType<DebugMessage>().FirstOrDefault((m) => m.Status == DebugStatus.ERROR);
            if (v != null)
            {
                OnDebugEvent(v);
            }

            var r = @as.OfType<ResultMessage>().FirstOrDefault();
            if (r != null)
            {
                Result = r;
                Result.StrategyInfo = _Strategy;
                Result.Time = DateTime.Now;
                OnResultEvent(Result);
                // A result ends the run, so the next start call is accepted.
                IsRunning = false;
            }
        }

        public override void Initialize()
        {
             
        }

        /// <summary>
        /// 启动回测
        /// </summary>
        public override bool StartBacktest(StrategyInfo strategy)
        {
            _Strategy = strategy;

            // A second backtest while running is rejected by returning false, whereas StartTrade
            // throws instead.
            if (IsRunning)
            {
                return false;
            }

            IsRunning = true;
            // Any exception from the context is swallowed and reported as false, with IsRunning
            // reset so a later start can proceed.
            try
            {
                Context.StartBacktest(strategy);
            }
            catch {
                IsRunning = false;
                return false;
            }
            return true;
        }

        public override void StopBacktest()
        {
            Context.StopBacktest();
            // IsRunning is cleared at once, without waiting for a result message.
            IsRunning = false;
        }

        /// <summary>
        /// 记载策略引擎
        /// </summary>
        /// <param name="strategy">交易策略信息</param>
        /// <param name="tradeHandler">交易处理接口</param>
        public override bool StartTrade(StrategyInfo strategy, BaseTradeHandler tradeHandler)
        {
            _Strategy = strategy;

            if (IsRunning)
            {
                throw new ApplicationException("已经启动相关策略引擎");
            }

            IsRunning = true;
            Context.Start(strategy, tradeHandler);
            return true;
        }

        /// <param name="isAsync">true异步调用,false同步调用</param>
        public override void StopTrade(bool isAsync = true)
        {
            Context.StopTrade(isAsync);
            IsRunning = false;
        }
    }
}
