/*
 * Holds one row of a quote ranking: a position index, product code, name, last price and a value,
 * with a brush for each text field except the market code. Every property except MarketCode reads
 * and writes through the base class's GetValue and SetValue, keyed by a lambda that names the
 * property itself.
 */
using System.Windows.Media;
using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote
{
	public class QuaberixQuoteRankingVM : ViewModelBase
	{
		public int Index
		{
			get
			{
				return GetValue(() => Index);
			}
			set
			{
				SetValue(() => Index, value);
			}
		}

		public SolidColorBrush ProdCodeBrush
		{
			get
			{
				return GetValue(() => ProdCodeBrush);
			}
			set
			{
				SetValue(() => ProdCodeBrush, value);
			}
		}

		public string ProdCode
		{
			get
			{
				return GetValue(() => ProdCode);
			}
			set
			{
				SetValue(() => ProdCode, value);
			}
		}

		/// <summary>
		/// This is a plain auto-property, so unlike the others it bypasses the base-class
		/// GetValue/SetValue store.
		/// </summary>
		public string MarketCode
		{
			get;
			set;
		}

		public SolidColorBrush NameBrush
		{
			get
			{
				return GetValue(() => NameBrush);
			}
			set
			{
				SetValue(() => NameBrush, value);
			}
		}

		/// <summary>
		/// This is only a flag; nothing in this class reads it to change the other values.
		/// </summary>
		public bool IsIndividualStock
		{
			get
			{
				return GetValue(() => IsIndividualStock);
			}
			set
			{
				SetValue(() => IsIndividualStock, value);
			}
		}

		public string Name
		{
			get
			{
				return GetValue(() => Name);
			}
			set
			{
				SetValue(() => Name, value);
			}
		}

		public SolidColorBrush LastPriceBrush
		{
			get
			{
				return GetValue(() => LastPriceBrush);
			}
			set
			{
				SetValue(() => LastPriceBrush, value);
			}
		}

		public string LastPrice
		{
			get
			{
				return GetValue(() => LastPrice);
			}
			set
			{
				SetValue(() => LastPrice, value);
			}
		}

		public SolidColorBrush ValueBrush
		{
			get
			{
				return GetValue(() => ValueBrush);
			}
			set
			{
				SetValue(() => ValueBrush, value);
			}
		}

		public string Value
		{
			get
			{
				return GetValue(() => Value);
			}
			set
			{
				SetValue(() => Value, value);
			}
		}
	}
}
