/*
 * Stores one position-detail record (strategy, exchange, instrument, direction, volume, price,
 * date and time), and each setter raises PropertyChanged only when the assigned value differs from
 * the stored one.
 */
using System.ComponentModel;

namespace Prironor.DataModel.TradeCmd
{
	public class CmdPositionDetail : INotifyPropertyChanged
	{
		private string strategyId;

		private string exchangeId;

		private string instrumentId;

		private char direction;

		private int cmdBusinVolume;

		private double cmdBusinPrice;

		private int cmdBusinDate;

		private int cmdBusinTime;

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName = null)
		{
			// The handler is copied to a local first, so a subscriber detaching between the null
			// check and the call cannot cause a null dereference; with no subscribers nothing is
			// raised, and a null propertyName is conventionally read by listeners as all
			// properties having changed.
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public string StrategyID
		{
			get
			{
				return strategyId;
			}
			set
			{
				// String != compares contents, so assigning an equal string from a different
				// instance stores nothing and raises no event.
				if (value != strategyId)
				{
					strategyId = value;
					OnPropertyChanged(nameof(StrategyID));
				}
			}
		}

		public string ExchangeID
		{
			get
			{
				return exchangeId;
			}
			set
			{
				if (value != exchangeId)
				{
					exchangeId = value;
					OnPropertyChanged(nameof(ExchangeID));
				}
			}
		}

		public string InstrumentID
		{
			get
			{
				return instrumentId;
			}
			set
			{
				if (value != instrumentId)
				{
					instrumentId = value;
					OnPropertyChanged(nameof(InstrumentID));
				}
			}
		}

		public char Direction
		{
			get
			{
				return direction;
			}
			set
			{
				if (value != direction)
				{
					direction = value;
					OnPropertyChanged(nameof(Direction));
				}
			}
		}

		public int CmdBusinVolume
		{
			get
			{
				return cmdBusinVolume;
			}
			set
			{
				if (value != cmdBusinVolume)
				{
					cmdBusinVolume = value;
					OnPropertyChanged(nameof(CmdBusinVolume));
				}
			}
		}

		public double CmdBusinPrice
		{
			get
			{
				return cmdBusinPrice;
			}
			set
			{
				// Because NaN != NaN is true, assigning NaN again still counts as a change and
				// raises the event each time.
				if (value != cmdBusinPrice)
				{
					cmdBusinPrice = value;
					OnPropertyChanged(nameof(CmdBusinPrice));
				}
			}
		}

		public int CmdBusinDate
		{
			get
			{
				return cmdBusinDate;
			}
			set
			{
				if (value != cmdBusinDate)
				{
					cmdBusinDate = value;
					OnPropertyChanged(nameof(CmdBusinDate));
				}
			}
		}

		public int CmdBusinTime
		{
			get
			{
				return cmdBusinTime;
			}
			set
			{
				if (value != cmdBusinTime)
				{
					cmdBusinTime = value;
					OnPropertyChanged(nameof(CmdBusinTime));
				}
			}
		}
	}
}
