/*
 * Holds one combination entrust record as a bindable model. Most properties are plain
 * auto-properties that change without telling listeners. EntrustStatus, HoldMargin and
 * ErrorMessage keep backing fields and raise PropertyChanged only when the assigned value differs
 * from the stored one, so subscribers hear about those three alone.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Prironor.Plugin.OptComb.Model
{
	public class CombineEntrustFlow : INotifyPropertyChanged
	{
		private char entrustStatus;

		private double holdMargin;

		private string errorMessage;

		public event PropertyChangedEventHandler PropertyChanged;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnPropertyChanged(string propertyName = null)
		{
			// With no subscribers the null-conditional call does nothing, so setters can run
			// before any binding exists.
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public string AccountID { get; set; }

		public string EntrustTime { get; set; }

		public string EntrustNo { get; set; }

		public char EntrustStatus
		{
			get
			{
				return entrustStatus;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// The inequality guard suppresses repeat notifications for an unchanged status.
				if (entrustStatus != value)
				{
					entrustStatus = value;
					OnPropertyChanged(nameof(EntrustStatus));
				}
			}
		}

		public double EntrustAmount { get; set; }

		public double HoldMargin
		{
			get
			{
				return holdMargin;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// For doubles NaN != NaN is true, so assigning NaN again raises PropertyChanged
				// every time.
				if (holdMargin != value)
				{
					holdMargin = value;
					OnPropertyChanged(nameof(HoldMargin));
				}
			}
		}

		public string ExchangeType { get; set; }

		public string FirstCode { get; set; }

		public char FirstHedgeType { get; set; }

		public string FirstHedgeTypeName { get; set; }

		public char EntrustBs { get; set; }

		public string EntrustBsName { get; set; }

		public string SecondCode { get; set; }

		public char SecondHedgeType { get; set; }

		public string SecondHedgeTypeName { get; set; }

		public string ArbitCode { get; set; }

		public string WeaveType { get; set; }

		public string WeaveName { get; set; }

		public char CombineDirection { get; set; }

		public string CombineDirName { get; set; }

		public string ErrorMessage
		{
			get
			{
				return errorMessage;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// String != compares content, so assigning an equal string held in a different
				// instance raises nothing.
				if (errorMessage != value)
				{
					errorMessage = value;
					OnPropertyChanged(nameof(ErrorMessage));
				}
			}
		}
	}
}
