/*
 * Runs one Lean backtest or live job in-process and relays what it produces. Start arms a one-shot
 * polling timer and launches CreateEngine on a background task. CreateEngine composes Lean's
 * system and algorithm handlers from the environment and algorithm configs, runs the engine, then
 * tears everything down. Every packet the engine emits goes into the shared
 * QuaberixMessagingHandler. The timer drains that handler each second and raises message events;
 * when a result packet arrives it stops the run and publishes the converted result. Order packets
 * skip the timer and are raised at once through the handler's OrderEvent.
 */
using QUABERIX.Common.Models;
using Newtonsoft.Json.Linq;
using QuantConnect;
using QuantConnect.Api;
using QuantConnect.Brokerages;
using QuantConnect.Brokerages.Backtesting;
using QuantConnect.Configuration;
using QuantConnect.Interfaces;
using QuantConnect.Lean.Engine;
using QuantConnect.Lean.Engine.DataFeeds;
using QuantConnect.Lean.Engine.DataFeeds.Queues;
using QuantConnect.Lean.Engine.HistoricalData;
using QuantConnect.Lean.Engine.RealTime;
using QuantConnect.Lean.Engine.Results;
using QuantConnect.Lean.Engine.Server;
using QuantConnect.Lean.Engine.Setup;
using QuantConnect.Lean.Engine.TransactionHandlers;
using QuantConnect.Logging;
using QuantConnect.Packets;
using QuantConnect.Queues;
using QuantConnect.Statistics;
using QuantConnect.Util;
using System;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.Linq;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Timer = System.Threading.Timer;

namespace QUABERIX.Engine.BackTesting.Lean
{
    public class LeanAlgorithmEngine : BaseAlgorithmEngine
    {
        /// <summary>
        /// Receives every packet from the engine; Send and GetMessages lock internally, so the
        /// engine thread and the timer thread can share it.
        /// </summary>
        QuaberixMessagingHandler _messageHandler;
        CancellationToken _token;
        QuantConnect.Lean.Engine.Engine _engine;
        /// <summary>
        /// Set at the start of CreateEngine and read by Timer_Tick to report elapsed seconds.
        /// </summary>
        DateTime _startTime;
        readonly EnvironmentConfig _env;
        readonly AlgorithmConfig _alg;
        /// <summary>
        /// One-shot timer: it fires once and Timer_Tick re-arms it after finishing, so a slow tick
        /// never overlaps the next one.
        /// </summary>
        Timer _timer;

        public LeanAlgorithmEngine(JObject env, JObject alg)
        {
            _messageHandler = new QuaberixMessagingHandler();
            // Subscribed in the constructor so order packets reach OnOrderEvent as soon as the
            // engine sends them, on the sending thread.
            _messageHandler.OrderEvent += _messageHandler_OrderEvent;
            _env = new EnvironmentConfig(env);
            _alg = new AlgorithmConfig(alg);
        }

        private void _messageHandler_OrderEvent(object sender, OrderPacket e)
        {
            OnOrderEvent(e.Convert());
        }

        void Timer_Tick(object o)
        {
            // GetMessages returns null rather than an empty list when nothing was buffered, hence
            // the null check.
            var msg = _messageHandler.GetMessages();
            if (msg != null)
            {
                // A result packet in the batch marks completion: the run is stopped, the result is
                // stored and raised, and a closing log line with elapsed seconds is sent. That log
                // line is buffered and reaches OnMessageEvent on the next tick.
                var result = msg.OfType<QUABERIXResultPacket>().FirstOrDefault();
                if (result != null)
                {
                    Stop();
                    Result = result.Convert();

                    var now = DateTime.Now;
                    _messageHandler.Send(new LogPacket("", string.Format("策略执行结束, 结束时间 : {0}, 耗时 : {1}秒", now.ToString("yyyy-MM-dd HH:mm:ss"), (now - _startTime).TotalSeconds)));
                    OnResultEvent(Result);
                }
                // The whole batch, result packet included, is still forwarded as messages.
                OnMessageEvent(msg.Select(e => e.Convert()).ToList());
            }
            _timer.Change(1000, Timeout.Infinite);
        }

        public override void FillEvent(OrderConvert fill)
        {
            // Fills are routed through the brokerage registered for this algorithm id, and the
            // call throws when none is registered.
            var brokerage = QUABERIXBrokerageFactory.GetBrokerageByAlgorithmId(_alg.AlgorithmId);
            if (brokerage == null) throw new ArgumentNullException("brokerage");

            brokerage.FillEvent(fill);
        }

        public override void Start()
        {
            // Repeated Start calls while running are ignored.
            if (IsRunning) return;
            IsRunning = true;
            _timer = new Timer(Timer_Tick, null, 1000, Timeout.Infinite);
            Task.Factory.StartNew(() =>
            {
                try
                {
                    CreateEngine(_env, _alg, _token, _messageHandler);
                }
                catch
                {
                    // An exception escaping CreateEngine is swallowed here and only clears
                    // IsRunning.
                    IsRunning = false;
                }
            });
        }

        public override void Stop()
        {
            // Clearing IsRunning first lets Start be called again; a registered brokerage is also
            // told to stop the algorithm.
            IsRunning = false;

            var brokerage = QUABERIXBrokerageFactory.GetBrokerageByAlgorithmId(_alg.AlgorithmId);
            if (brokerage != null)
                brokerage.StopAlgorithm();
        }

        void CreateEngine(EnvironmentConfig env, AlgorithmConfig alg, CancellationToken token, IMessagingHandler messageHandler)
        {
            _startTime = DateTime.Now;
            _messageHandler.Send(new LogPacket(alg.AlgorithmId, string.Format("开始执行策略, 开始时间 : {0}", _startTime.ToString("yyyy-MM-dd HH:mm:ss"))));

            Log.DebuggingEnabled = true;
            Thread.CurrentThread.Name = "Algorithm Analysis Thread: " + alg.AlgorithmId;

            // Python algorithms need the bundled Python runtime under the application's DLL folder
            // and the algorithm's own directory set before the handlers are composed.
            if (alg.AlgorithmLanguage == "Python")
            {
                AlgorithmEngineManager.SetPythonHome(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DLL\\Resources\\Python27\\Win32\\"),
                    Path.GetDirectoryName(alg.AlgorithmLocation));
            }

            LeanEngineSystemHandlers systemHandlers;
            try
            {
                // Composition fails with CompositionException when a plugin library can't be
                // loaded; the run is then abandoned through Stop.
                systemHandlers = new LeanEngineSystemHandlers(new JobQueue(), new QuantConnect.Api.Api(), messageHandler, new LocalLeanManagement());
            }
            catch (CompositionException compEx)
            {
                Log.Error("Engine.Main(): Failed to load library: " + compEx);
                Stop();
                return;
            }

            systemHandlers.Initialize();

            // The job queue is seeded from the two config objects, so NextJob returns this run's
            // job and puts the algorithm location in algorithm.
            systemHandlers.JobQueue.Initialize(env, alg);

            string algorithm;
            var job = systemHandlers.JobQueue.NextJob(out algorithm);

            if (job == null)
            {
                Log.Error("Engine.Main(): Job was null.");
                Stop();
                return;
            }

            LeanEngineAlgorithmHandlers algorithmHandlers = null;
            try
            {
                // Algorithm handlers, including the results handler read in the finally block, are
                // resolved from the environment config through the shared Composer.
                algorithmHandlers = LeanEngineAlgorithmHandlers.FromConfiguration(Composer.Instance, env);
            }
            catch (CompositionException compEx)
            {
                Log.Error("Engine.Main(): Failed to load library: " + compEx);
                Stop();
                return;
            }

            /*
             * Launch the algorithm manager to run this strategy
             */
            try
            {
                //Create the algorithm manager:
                var manager = new AlgorithmManager(env.LiveMode);

                _engine = new QuantConnect.Lean.Engine.Engine(systemHandlers, algorithmHandlers, env.LiveMode);
                _engine.Run(job, manager, algorithm);
            }
            catch (Exception err)
            {
                Log.Error(string.Format("Engine.Main(): Failed running algorithm:  {0}", err.ToString()));
            }
            finally
            {
                // Runs whether Run succeeded or threw. algorithmHandlers is non-null here because
                // a composition failure already returned. IsRunning mirrors whether the results
                // handler still reports activity, and the final Stop clears it.
                IsRunning = algorithmHandlers.Results.IsActive;

                //Delete the message from the job queue:
                systemHandlers.JobQueue.AcknowledgeJob(job);
                Log.Trace("Engine.Main(): Packet removed from queue: " + job.AlgorithmId);

                // clean up resources
                systemHandlers.Dispose();
                algorithmHandlers.Dispose();
                Log.LogHandler.Dispose();

                Log.Trace("Program.Main(): Exiting Lean...");
                // Resetting the Composer drops its composed instances so the next run composes
                // fresh handlers.
                Composer.Instance.Reset();
                Stop();
            }
        }
    }
}
