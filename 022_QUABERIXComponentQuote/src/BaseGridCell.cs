/*
 * A panel with one visual child, the TextSeries in Series; the count is fixed at one, so
 * subclasses assign Series and register it themselves.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
	public class BaseGridCell : Panel
	{
		private TextSeries series;

		public TextSeries Series
		{
			get
			{
				return series;
			}
			set
			{
				series = value;
			}
		}

		protected override int VisualChildrenCount
		{
			get
			{
				return 1;
			}
		}

		protected override Visual GetVisualChild(int index)
		{
			if (index < 0 || index >= 1)
			{
				return null;
			}
			return Series;
		}
	}
}
