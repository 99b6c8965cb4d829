/*
 * Dialog that asks for a line number between 1 and the end line given to the constructor,
 * prefilled with the current line. Each text edit is validated, and OK is enabled only for an
 * in-range value. OK stores the parsed value in LineNumber and closes with DialogResult true.
 * Escape or Cancel closes with false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Controls;

namespace QUABERIX.Tool.CodeEditor
{
	public partial class JumpWindow : HsWindow
	{
		public uint LineNumber { get; private set; }
		public int EndLineNumber { get; private set; }

		public JumpWindow(int endLineNumber, int currentLineNumber)
		{
			InitializeComponent();

			EndLineNumber = endLineNumber;
			REndLine.Text = EndLineNumber.ToString();
			TbLineNumber.Text = currentLineNumber.ToString();
		}

		protected override void OnPreviewKeyDown(KeyEventArgs e)
		{
			base.OnPreviewKeyDown(e);
			if (e.Key == Key.Escape)
			{
				DialogResult = false;
			}
			else if (e.Key == Key.Enter && BtnOk.IsEnabled)
			{
				// Enter acts as OK only while the range check has enabled the button, and it is
				// marked handled so it goes no further.
				BtnOk_Click(null, null);
				e.Handled = true;
			}
		}

		private void BtnOk_Click(object c, RoutedEventArgs e)
		{
			if (!uint.TryParse(TbLineNumber.Text, out uint val))
			{
				return;
			}
			LineNumber = val;
			DialogResult = true;
		}

		private void BtnCancel_Click(object c, RoutedEventArgs e)
		{
			DialogResult = false;
		}

		private void TbLineNumber_TextChanged(object c, TextChangedEventArgs e)
		{
			// Returns early while either named control is still null.
			if (BtnOk == null || TbNotice == null)
			{
				return;
			}
			// With EndLineNumber 120, "0", "121", "-3" or "abc" disable OK and show the notice,
			// while "120" enables OK and hides it.
			if (!uint.TryParse(TbLineNumber.Text, out uint val) || val < 1 || val > EndLineNumber)
			{
				BtnOk.IsEnabled = false;
				TbNotice.Visibility = Visibility.Visible;
			}
			else
			{
				BtnOk.IsEnabled = true;
				TbNotice.Visibility = Visibility.Hidden;
			}
		}

		private void TbLineNumber_GotFocus(object c, RoutedEventArgs e)
		{
			// Selecting everything lets typing replace the prefilled line number at once.
			TbLineNumber.SelectAll();
		}
	}
}
