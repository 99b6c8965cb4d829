/*
 * Holds one combination position as a bindable model. BeginAmount, HoldAmount and the text
 * HoldMargin notify listeners only when their value actually changes; every other property,
 * including HoldMarginSrc, changes silently. HoldMargin is a string while HoldMarginSrc is a
 * double, and nothing in this class converts one into the other or keeps them in step.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Prironor.Plugin.OptComb.Model
{
	public class CombineHold : INotifyPropertyChanged
	{
		private double beginAmount;

		private double holdAmount;

		private string holdMargin;

		public event PropertyChangedEventHandler PropertyChanged;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnPropertyChanged(string propertyName = null)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public char EntrustBs { get; set; }

		public string EntrustBsName { get; set; }

		public double BeginAmount
		{
			get
			{
				return beginAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Equal amounts are skipped, so rewriting 5.0 over 5.0 raises no event.
				if (beginAmount != value)
				{
					beginAmount = value;
					OnPropertyChanged(nameof(BeginAmount));
				}
			}
		}

		public double HoldAmount
		{
			get
			{
				return holdAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (holdAmount != value)
				{
					holdAmount = value;
					OnPropertyChanged(nameof(HoldAmount));
				}
			}
		}

		public string WeaveType { get; set; }

		public string WeaveName { get; set; }

		public string HoldMargin
		{
			get
			{
				return holdMargin;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// The string comparison is by value, so an identical margin text causes no
				// refresh.
				if (holdMargin != value)
				{
					holdMargin = value;
					OnPropertyChanged(nameof(HoldMargin));
				}
			}
		}

		/// <summary>
		/// Has no notification, so changing this number alone leaves a bound HoldMargin display
		/// unchanged until HoldMargin itself is set.
		/// </summary>
		public double HoldMarginSrc { get; set; }

		public string ExchangeType { get; set; }

		public string ArbitCode { get; set; }

		public string FirstCode { get; set; }

		public char FirstHedgeType { get; set; }

		public string FirstHedgeTypeName { get; set; }

		public string SecondCode { get; set; }

		public char SecondHedgeType { get; set; }

		public string SecondHedgeTypeName { get; set; }
	}
}
