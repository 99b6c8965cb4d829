/*
 * Follows a running backtest by polling the shared local API once a second on a one-shot timer.
 * Each tick reads the error log, then new log lines and new detail rows from saved offsets, queues
 * them as messages and raises them as one batch. The tick then either stops the backtest or arms
 * the timer again. The offsets, the details list and the queue are shared state; StartPolling
 * resets them, so backtestId must be set before it runs.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;


namespace QUABERIX.Engine.BackTesting.Fly
{
	public partial class FlyStrategyEngine : BaseStrategyEngine, IDisposable
	{
		private string backtestId;

		private Timer pollTimer;

		private int detailOffset;
		private int logOffset;

		private ConcurrentQueue<IMessage> messageQueue;
		private List<FlyStrategyDetailInfo> details;

		private string debugMessage;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FlyStrategyEngine()
		{
			messageQueue = new ConcurrentQueue<IMessage>();
			details = new List<FlyStrategyDetailInfo>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StartPolling()
		{
			this.detailOffset = 0;
			this.logOffset = 0;
			this.details.Clear();

			this.pollTimer?.Dispose();
			// The timer starts disabled and is then armed for a single 1000 ms shot with no
			// period, so a slow tick never overlaps the next one; each tick re-arms it itself.
			this.pollTimer = new Timer(OnPollTimer, null, Timeout.Infinite, Timeout.Infinite);
			this.pollTimer.Change(1000, Timeout.Infinite);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SchedulePoll()
		{
			// Change throws ObjectDisposedException if the timer was disposed first, for example
			// by StopPolling; the empty catch lets a tick end quietly in that case.
			try
			{
				this.pollTimer.Change(1000, Timeout.Infinite);
			}
			catch
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StopPolling()
		{
			this.pollTimer.Dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnPollTimer(object a)
		{
			var _enqueueIsEnd = false;
			var _detectError = false;
			// 加载错误日志
			var errorLog = FlyStatic.Api.QueryLocalBacktestErrorLog(FlyStatic.UserId, this.backtestId);
			// A successful error-log query means the run ended with an error: its lines are still
			// sent in this tick's batch, and then the backtest is stopped.
			if (errorLog.ErrorNo == 0)
			{
				foreach (var i in SplitLines(errorLog.Result.LogContent).Select((c) => new LogMessage(DateTime.Now, c)))
					this.messageQueue.Enqueue((IMessage)i);
				_enqueueIsEnd = true;
			}

			// 加载日志
			var log = FlyStatic.Api.QueryLocalBacktestLog(FlyStatic.UserId, this.backtestId, this.logOffset);
			if (log.ErrorNo == 0)
			{
				foreach (var i in SplitLines(log.Result.LogContent).Select(c => new LogMessage(DateTime.Now, c)))
				{
					// A log line containing this marker text raises an error debug event after the
					// batch has been sent, but polling still goes on.
					if (i.Message.Contains("引入未来函数"))
					{
						_detectError = true;
					}

					this.messageQueue.Enqueue((IMessage)i);
				}
				// Saving the returned offset makes the next query return only lines added since
				// this one.
				this.logOffset = log.Result.Offset;
			}

			// 加载收益
			var v = FlyStatic.Api.QueryLocalBacktestDetail(FlyStatic.UserId, this.backtestId, this.detailOffset);
			if (v.ErrorNo == 0)
			{
				foreach (var i in v.Result.Details)
					this.messageQueue.Enqueue((IMessage)new DetailMessage(i));

				this.details.AddRange(v.Result.Details);
				this.detailOffset = v.Result.Offset;
			}

			// ErrorNo 1 from the detail query ends the run only when the log query also reported
			// IsEnd. The ?. operator and ?? false cover a failed log query whose Result is null.
			if (v.ErrorNo == 1)
			{
				if (log.Result?.IsEnd ?? false)
					_enqueueIsEnd = true;
			}

			// Draining the queue into one list lets a single message event carry everything
			// gathered in this tick.
			var _ls = new List<IMessage>(this.messageQueue.Count);
			while (this.messageQueue.TryDequeue(out IMessage _r)) _ls.Add(_r);
			this.OnMessageEvent(_ls);

			if (_detectError)
				this.OnDebugEvent(new DebugMessage(DebugStatus.Error, this.debugMessage));

			// Exactly one branch runs: stop, or re-arm for the next poll.
			if (_enqueueIsEnd)
			{
				this.StopBacktest();
			}
			else
			{
				this.SchedulePoll();
			}
		}

		/// <summary>
		/// Text is split on '\n', the "--end--" marker is dropped, and then '\r' is trimmed, so
		/// "a\r\n--end--\nb" gives "a" and "b". Because the filter runs before the trim, a
		/// "--end--\r" line is kept as "--end--".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private IEnumerable<string> SplitLines(string a) => a.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Where((h) => h != "--end--" && !string.IsNullOrEmpty(h)).Select(c => c.Trim(new[] { '\n', '\r' }));

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Initialize()
		{
		}

		#region IDisposable Support
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			this.pollTimer?.Dispose();
		}
		#endregion

		#region CreateInstance
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override BaseStrategyEngine CreateInstance()
		{
			// Each new instance has its own queue, details list and timer, so engines never share
			// polling state.
			var _i = new FlyStrategyEngine();
			_i.Initialize();
			return _i;
		}
		#endregion
	}
}
