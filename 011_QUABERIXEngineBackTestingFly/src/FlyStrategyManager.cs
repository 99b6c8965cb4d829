/*
 * Carries out the strategy manager's operations through the shared FlyLocalApi for the current
 * user, always with the "python3" language. Any call whose ErrorNo is not 0 makes the method
 * return null instead of throwing. Update and Save send the same fields, with dates formatted as
 * yyyyMMdd.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace QUABERIX.Engine.BackTesting.Fly
{
	public class FlyStrategyManager : DefaultStrategyManager
	{
		public override string StrategyPersistKey
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => "sdk";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FlyStrategyManager()
		{
			Console.WriteLine(FlyStatic.UserId );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override StrategyInfo CreateDefaultStrategy(string businessType)
		{
			// If the template fails to load, the method returns null rather than a partly filled
			// strategy.
			var res = FlyStatic.Api.LoadLocalDefaultStratey("python3");
			if (res.ErrorNo != 0)
				return null;

			return res.Result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Delete(string strategyid)
		{
			FlyStatic.Api.DeleteLocalStrategy(FlyStatic.UserId, strategyid);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override IEnumerable<StrategyInfo> GetStrategies()
		{
			// Passing null for the id here, where GetStrategy passes one, returns the whole list.
			var res = FlyStatic.Api.QueryLocalStrategy(FlyStatic.UserId, null, "python3");
			if (res.ErrorNo != 0)
				return null;

			return res.Result.Strategies;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override StrategyInfo GetStrategy(string strategyId)
		{
			var res = FlyStatic.Api.QueryLocalStrategy(FlyStatic.UserId, strategyId, "python3");
			if (res.ErrorNo != 0)
				return null;

			// Only the first matching strategy is returned.
			return res.Result.Strategies[0];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Update(StrategyInfo strategy)
		{
			// StartBalance.ToString() follows the current culture, so the decimal separator it
			// sends depends on the machine settings.
			var res = FlyStatic.Api.SaveLocalStrategy(FlyStatic.UserId, strategy.StrategyId, strategy.StrategyName, strategy.StrategyContent, strategy.StartDate.ToString("yyyyMMdd"), strategy.EndDate.ToString("yyyyMMdd"), strategy.StartBalance.ToString(), strategy.Frequency, "python3");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string Save(StrategyInfo strategy)
		{
			var res = FlyStatic.Api.SaveLocalStrategy(FlyStatic.UserId, strategy.StrategyId, strategy.StrategyName, strategy.StrategyContent, strategy.StartDate.ToString("yyyyMMdd"), strategy.EndDate.ToString("yyyyMMdd"), strategy.StartBalance.ToString(), strategy.Frequency, "python3");
			if (res.ErrorNo != 0)
				return null;

			// The returned id is the one the API reports, not necessarily strategy.StrategyId, and
			// it is null on failure.
			return res.Result.StrategyId;
		}
	}
}
