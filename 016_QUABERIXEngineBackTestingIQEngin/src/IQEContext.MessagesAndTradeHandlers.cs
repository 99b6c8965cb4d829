/*
 * Connects the backtest engine's output and the trade handler to a shared message queue.
 * PushMessage parses a JSON array of engine events into messages and queues them, adding daily
 * statistics and the final exit data to a shared result. Start stores the trade handler,
 * subscribes to its order and trade events, creates the result and the start time that later
 * events use, and starts the trade runner. The handler callbacks look up the Python object stored
 * for the order id and, while holding the GIL, pass a Python form of the order or trade to the
 * trade runner.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using QUABERIX.Core;
using Newtonsoft.Json.Linq;
using Python.Runtime;

namespace QUABERIX.Engine.BackTesting.IQEngine
{
	public partial class IQEContext:IDisposable
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void EnqueueMessage(IMessage message)
		{
			_IQEMsgQueue.Enqueue(message);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void PushMessage(string message)
		{
			// Each array element is handled on its own: if reading or converting an element
			// throws, the catch drops it and the loop goes on. An unknown Event value leaves msg
			// null, so nothing is queued.
			foreach (var token in JArray.Parse(message))
			{
				IMessage msg = null;
				try
				{
					var type = token["Event"].Value<string>();
					var time = token["Time"].Value<DateTime>();
					// Name is read, but its value is not used.
					token["Name"].Value<string>();
					var data = token["Data"];
					switch (type)
					{
						case "DebugEvent":
							msg = data.ToObject<LogModel>().GetMessage();
							msg.Time = time;
							break;

						case "RiskCalculation":
							msg = data.ToObject<RiskCalculationModel>().GetMessage();
							msg.Time = time;
							break;

						case "DailyStatistic":
							msg = data.ToObject<DailyStatisticModel>().GetMessage();
							// Daily statistics keep only the date, so a time of 15:00 becomes
							// midnight of the same day.
							msg.Time = time.Date;
							_Result.Details.Add((msg as DetailMessage).Detail);
							break;

						case "SystemExit":
							_Result.Time = time;
							// Seconds from Start's wall-clock time to the engine's exit time:
							// starting at 10:00:00 and exiting at 10:00:12.5 gives 12.5.
							_Result.CostTime = (_Result.Time - _RunningTime).TotalSeconds;
							var statistic = data.ToObject<SystemExitModel>();
							// The text "null" counts as no exception, the same as null or empty.
							if(!string.IsNullOrEmpty(statistic.Exception) && statistic.Exception!= "null")
							{
								_Result.HasError = true;
								_Result.Error = statistic.Exception;
								// The error and log messages are queued before the result, which
								// is only queued after the switch.
								_IQEMsgQueue.Enqueue((IMessage)new ErrorMessage(
									_Result.Time,
									"引擎发生错误:\n" + statistic.Exception,""));
							}
							_IQEMsgQueue.Enqueue(new LogMessage(
								_Result.Time,
								$"回测结束 用时({_Result.Time:yyyy-MM-dd HH:mm:ss})，策略耗时 ： {_Result.CostTime:0.000} 秒"));
							msg = _Result;
							break;
						case "ProfilingResults":
							var str = data["Results"].Value<string>();
							msg = new ProfilerMessage(time, str);
							break;
						case "StrategyLoad":
							msg = new DebugMessage(DebugStatus.Success, _IQERunner.FilePath)
							{
								Params = {{"FilePath", _IQERunner.FilePath}}
							};
							break;
					}
					
					if (msg!=null)
					{
						_IQEMsgQueue.Enqueue(msg);
					}
				}
				catch
				{
					continue;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void Start(StrategyInfo info, BaseTradeHandler handler)
		{
			_TradeHandler = handler;
			handler.BusinessResponse += Handler_BusinessResponse;
			handler.EntrustResponse += Handler_EntrustResponse;
			handler.EntrustWithdraw += Handler_EntrustWithdraw;
			_RunningTime = DateTime.Now;
			_Result = new ResultMessage
			{
				StrategyInfo = info,
				Details = new List<StrategyDetailInfo>()
			};
			_IQETradeRunner = new IQETradeRunner(this);
			_IQETradeRunner.StartTrade(info);
		}

		/// <summary>
		/// Withdrawals go through the runner's EntrustResponse, the same path as entrust responses.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Handler_EntrustWithdraw(object sender, OrderEventArgs e)
		{
			// With no stored Python object for this order id, an error is queued and the runner is
			// not called.
			if (!_PyInstances.ContainsKey(e.Order.OrderId))
			{
				EnqueueMessage(new ErrorMessage(DateTime.Now, "无法获取报单信息", string.Empty));
				return;
			}

			using (Py.GIL())
			{
				var python = PyDict(e.Order, _PyInstances[e.Order.OrderId]);
				_IQETradeRunner.EntrustResponse(python);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Handler_EntrustResponse(object sender, OrderEventArgs e)
		{
			if (!_PyInstances.ContainsKey(e.Order.OrderId))
			{
				EnqueueMessage(new ErrorMessage(DateTime.Now, "无法获取报单信息", string.Empty));
				return;
			}

			using (Py.GIL())
			{
				var python = PyDict(e.Order, _PyInstances[e.Order.OrderId]);
				_IQETradeRunner.EntrustResponse(python);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Handler_BusinessResponse(object sender, TradeEventArgs e)
		{
			// The order id is checked here, but GetPyTrade is given only the trade.
			if (!_PyInstances.ContainsKey(e.Trade.OrderId))
			{
				EnqueueMessage(new ErrorMessage(DateTime.Now, "无法获取报单信息", string.Empty));
				return;
			}

			using (Py.GIL())
			{
				var python = GetPyTrade(e.Trade);
				_IQETradeRunner.BusinessResponse(python);
			}
		}
	}
}
