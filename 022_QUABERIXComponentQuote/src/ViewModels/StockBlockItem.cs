/*
 * View model for one row of stock block data, holding its code, name, gain text and brush, type,
 * product count and abbreviation for binding.
 */
using System.Windows.Media;
using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote.ViewModels
{
	internal class StockBlockItem : ViewModelBase
	{
		private string tag;

		public string BlockCode
		{
			get
			{
				return GetValue(() => BlockCode);
			}
			set
			{
				SetValue(() => BlockCode, value);
			}
		}

		public string BlockName
		{
			get
			{
				return GetValue(() => BlockName);
			}
			set
			{
				SetValue(() => BlockName, value);
			}
		}

		public string Gains
		{
			get
			{
				return GetValue(() => Gains);
			}
			set
			{
				SetValue(() => Gains, value);
			}
		}

		public Brush GainsForeground
		{
			get
			{
				return GetValue(() => GainsForeground);
			}
			set
			{
				SetValue(() => GainsForeground, value);
			}
		}

		public string BlockType
		{
			get
			{
				return GetValue(() => BlockType);
			}
			set
			{
				SetValue(() => BlockType, value);
			}
		}

		public int ProductCount
		{
			get
			{
				return GetValue(() => ProductCount);
			}
			set
			{
				SetValue(() => ProductCount, value);
			}
		}

		/// <summary>
		/// Only Tag is kept in a plain field instead of the base class's GetValue/SetValue storage,
		/// so whatever that storage does on a set does not happen when Tag changes.
		/// </summary>
		public string Tag
		{
			get
			{
				return tag;
			}
			set
			{
				tag = value;
			}
		}

		public string Abbr
		{
			get
			{
				return GetValue(() => Abbr);
			}
			set
			{
				SetValue(() => Abbr, value);
			}
		}
	}
}
