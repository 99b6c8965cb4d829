using System;
using System.Collections.Generic;
using System.Linq;

namespace QUABERIX.Engine.BackTesting.Fly
{
	public partial class FlyStrategyEngine
	{
		private StrategyInfo strategy;

		private DateTime startTime;

		/// <summary>
		/// Starts the back-test on the local engine and polls it until its details and log end;
		/// the result follows through StopBacktest.
		/// </summary>
		public override bool StartBacktest(StrategyInfo strategy)
		{
			if (IsRunning || strategy == null)
			{
				return false;
			}

			var res = FlyStatic.Api.StartLocalBacktest(FlyStatic.UserId, strategy.StrategyId, strategy.StartDate.ToString("yyyyMMdd"), strategy.EndDate.ToString("yyyyMMdd"), strategy.Frequency, strategy.StartBalance, strategy.StrategyContent, "python3", strategy.EnableDebug);
			if (res.ErrorNo != 0 || res.Result == null)
			{
				this.OnMessageEvent(new List<IMessage> { new ErrorMessage(DateTime.Now, res.ErrorInfo, string.Empty) });
				return false;
			}

			this.strategy = strategy;
			this.startTime = DateTime.Now;
			this.backtestId = res.Result.BacktestId;
			// A look-ahead warning in the log points the debugger at the strategy file the engine runs.
			this.debugMessage = res.Result.UserStrategyPath;
			IsRunning = true;
			this.StartPolling();
			return true;
		}

		/// <summary>
		/// Stops polling and the engine's back-test, then reports the result built from the
		/// details collected so far.
		/// </summary>
		public override void StopBacktest()
		{
			this.pollTimer?.Dispose();
			if (!string.IsNullOrEmpty(this.backtestId))
			{
				FlyStatic.Api.StopLocalBacktest(this.backtestId);
			}

			IsRunning = false;
			if (this.strategy == null)
			{
				return;
			}

			var result = new ResultMessage(DateTime.Now);
			result.StrategyInfo = this.strategy;
			result.BackTestId = this.backtestId;
			result.CostTime = (DateTime.Now - this.startTime).TotalSeconds;
			result.Details = this.details.Cast<StrategyDetailInfo>().OrderBy(d => d.DateTime).ToList();
			this.strategy = null;
			this.Result = result;
			this.OnResultEvent(result);
		}
	}
}
