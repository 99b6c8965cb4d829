/*
 * Keeps at most one stock block dialog open at a time and passes its double-click events on to the
 * static DoubleClicked handler.
 */
using System.Windows;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
	public class StockBlockWindow
	{
		private static QuaberixQuoteStockBlockDialog dialog;

		public static StockBlockWindowDoubleClickEventHandler DoubleClicked;

		public static void Show(QuoteCode code, Window owner)
		{
			// While a dialog is open, Show does nothing, not even switch it to the new code;
			// RefreshData does that.
			if (dialog == null)
			{
				dialog = new QuaberixQuoteStockBlockDialog();
				dialog.DoubleClickEvent += OnDialogDoubleClick;
				((Window)dialog).Closed += delegate
				{
					// Clearing the field after closing lets the next Show build a new dialog.
					dialog.DoubleClickEvent -= OnDialogDoubleClick;
					dialog = null;
				};
				dialog.Show(code, owner);
			}
		}

		private static void OnDialogDoubleClick(object sender, BlockInfo block, QuoteCode code)
		{
			DoubleClicked?.Invoke(sender, block, code);
		}

		public static void Close()
		{
			((Window)dialog)?.Close();
		}

		public static void RefreshData(QuoteCode code, Window owner)
		{
			// Only the dialog owned by the same window is refreshed, and the returned task is
			// discarded.
			if (dialog != null && dialog.IsOpened && ((Window)dialog).Owner == owner)
			{
				_ = dialog.ShowAsync(code);
			}
		}
	}
}
