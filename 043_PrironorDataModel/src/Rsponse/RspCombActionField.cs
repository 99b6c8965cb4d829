/*
 * Holds one record as mutable auto-properties with no logic, so callers may set or read fields in
 * any order and nothing checks values; strings start null, numbers zero and chars '\0' until set.
 */
namespace Prironor.DataModel.Rsponse
{
	public class RspCombActionField
	{
		public string AccountID
		{
			get;
			set;
		}

		public char CombDirection
		{
			get;
			set;
		}

		public string CombOrderSysID
		{
			get;
			set;
		}

		public string CombPositionID
		{
			get;
			set;
		}

		public char Direction
		{
			get;
			set;
		}

		/// <summary>
		/// This is separate from ErrorInfo, and nothing in this class copies one into the other.
		/// </summary>
		public string ErrorMsg
		{
			get;
			set;
		}

		public string ExchangeID
		{
			get;
			set;
		}

		public char HedgeType
		{
			get;
			set;
		}

		public int InsertDate
		{
			get;
			set;
		}

		public int InsertTime
		{
			get;
			set;
		}

		public string InstrumentID
		{
			get;
			set;
		}

		public char OrderSource
		{
			get;
			set;
		}

		public char OrderStatus
		{
			get;
			set;
		}

		public double OrderVolume
		{
			get;
			set;
		}

		public int TradingDay
		{
			get;
			set;
		}

		public char SecondHedgeType
		{
			get;
			set;
		}

		public int RequestID
		{
			get;
			set;
		}

		public int ErrorNo
		{
			get;
			set;
		}

		public string ErrorInfo
		{
			get;
			set;
		}
	}
}
