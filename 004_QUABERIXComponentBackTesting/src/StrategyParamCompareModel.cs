/*
 * Holds one strategy's backtest settings and result figures as a bindable record for comparing
 * parameters. No property keeps a field of its own. Each getter and setter passes a lambda naming
 * the property to the inherited GetValue and SetValue, so storage and whatever happens on change
 * are decided in ViewModelBase.
 */
using HSUCF.WPF.Core;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace QUABERIX.Component.BackTesting
{
	public class StrategyParamCompareModel : ViewModelBase
	{
		[DisplayName("策略名称")]
		public string StrategyName
		{
			// NoInlining stops the JIT from folding this accessor into its caller, so each get and
			// set runs as its own method frame. The same attribute is on every accessor and on the
			// constructor.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetValue(() => this.StrategyName);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(() => this.StrategyName, value);
			}
		}

		/// <summary>
		/// StartDate, EndDate and Balance are plain strings, so no date or number parsing happens
		/// here, and any text, null included, is handed to SetValue unchecked.
		/// </summary>
		[DisplayName("开始时间")]
		public string StartDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetValue(() => this.StartDate);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(() => this.StartDate, value);
			}
		}

		[DisplayName("结束时间")]
		public string EndDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetValue(() => this.EndDate);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(() => this.EndDate, value);
			}
		}

		[DisplayName("起始金额")]
		public string Balance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetValue(() => this.Balance);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(() => this.Balance, value);
			}
		}

		[DisplayName("回测周期")]
		public string RunType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetValue(() => this.RunType);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(() => this.RunType, value);
			}
		}

		[DisplayName("策略收益")]
		public double StrategyProfit
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetValue(() => this.StrategyProfit);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(() => this.StrategyProfit, value);
			}
		}

		[DisplayName("基准收益")]
		public double BenchmarkProfit
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetValue(() => this.BenchmarkProfit);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(() => this.BenchmarkProfit, value);
			}
		}

		/// <summary>
		/// ExcessProfit is stored as given, and nothing here derives it from StrategyProfit and
		/// BenchmarkProfit, so callers must set all three to keep them consistent.
		/// </summary>
		[DisplayName("超额收益")]
		public double ExcessProfit
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetValue(() => this.ExcessProfit);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(() => this.ExcessProfit, value);
			}
		}

		/// <summary>
		/// Alpha, Beta and Sharp carry no DisplayName, so a property descriptor reading display
		/// names falls back to the property name itself.
		/// </summary>
		public double Alpha
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetValue(() => this.Alpha);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(() => this.Alpha, value);
			}
		}

		public double Beta
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetValue(() => this.Beta);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(() => this.Beta, value);
			}
		}

		public double Sharp
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetValue(() => this.Sharp);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(() => this.Sharp, value);
			}
		}

		[DisplayName("最大回撤")]
		public double MaxDrawdown
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetValue(() => this.MaxDrawdown);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(() => this.MaxDrawdown, value);
			}
		}

		/// <summary>
		/// The constructor does no setup, so every property stays unset until a caller assigns it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StrategyParamCompareModel()
		{
		}
	}
}
