/*
 * Shares most properties with RspCombActionField but adds CombStrategyID and lacks InsertDate,
 * TradingDay, OrderSource and ErrorMsg; it is a plain property holder with no behaviour, so unset
 * strings stay null and numbers zero.
 */
namespace Prironor.DataModel.Rsponse
{
	public class RspCombActionInsertField
	{
		public string AccountID
		{
			get;
			set;
		}

		public string CombOrderSysID
		{
			get;
			set;
		}

		public string ExchangeID
		{
			get;
			set;
		}

		public string InstrumentID
		{
			get;
			set;
		}

		public string CombStrategyID
		{
			get;
			set;
		}

		public string CombPositionID
		{
			get;
			set;
		}

		public char CombDirection
		{
			get;
			set;
		}

		/// <summary>
		/// As a double, this accepts fractional volumes without complaint.
		/// </summary>
		public double OrderVolume
		{
			get;
			set;
		}

		public char HedgeType
		{
			get;
			set;
		}

		public char SecondHedgeType
		{
			get;
			set;
		}

		public char OrderStatus
		{
			get;
			set;
		}

		public int InsertTime
		{
			get;
			set;
		}

		public char Direction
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
