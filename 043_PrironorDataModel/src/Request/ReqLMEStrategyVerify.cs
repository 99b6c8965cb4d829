/*
 * Holds three settings for one strategy check request. The constructor pre-sets the manual order
 * indicator, while the other two stay at their defaults.
 */
using Prironor.DataModel.Common;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Request
{
	public class ReqLMEStrategyVerify
	{
		private LMEManualOrderIndicator manualOrderIndicator;

		private string mifidAlgorithmId;

		/// <summary>
		/// The constructor never assigns this field, so it starts at the enum's zero value, and
		/// MifidAlgorithmId starts as null.
		/// </summary>
		private LMEMifidAlgorithmIdType mifidAlgorithmIdType;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReqLMEStrategyVerify()
		{
			// Assigned through the property setter, so a new instance reports NormalOrder until it
			// is changed.
			ManualOrderIndicator = LMEManualOrderIndicator.NormalOrder;
		}

		public LMEManualOrderIndicator ManualOrderIndicator
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return manualOrderIndicator;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				manualOrderIndicator = value;
			}
		}

		public string MifidAlgorithmId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return mifidAlgorithmId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				mifidAlgorithmId = value;
			}
		}

		public LMEMifidAlgorithmIdType MifidAlgorithmIdType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return mifidAlgorithmIdType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				mifidAlgorithmIdType = value;
			}
		}
	}
}
