/*
 * A DrawingVisual that replaces its whole content with one line of text on each DrawText call. The
 * text is trimmed with an ellipsis to fit the rectangle, centred vertically, and aligned left,
 * right or centre. Left and right alignment keep 8-unit paddings on both sides. The text is built
 * with a shared Arial typeface, and the font family passed to DrawText then overrides it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
	public class TextSeries : DrawingVisual
	{
		public double LeftPadding;

		public double RightPadding;

		public HorizontalAlignment Alignment;

		public static readonly Typeface tf;

		public TextSeries()
		{
			LeftPadding = 8.0;
			RightPadding = 8.0;
			Alignment = HorizontalAlignment.Right;
			TextOptions.SetTextFormattingMode(this, TextFormattingMode.Display);
			TextOptions.SetTextRenderingMode(this, TextRenderingMode.Aliased);
		}

		static TextSeries()
		{
			tf = new Typeface(new FontFamily("Arial"), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
		}

		public void DrawText(string text, Brush foreground, Rect rect, double fontSize, FontFamily fontFamily)
		{
			// If any check fails (empty text, a null or transparent brush, width 6 or less, or a
			// non-positive size), the else branch leaves the visual blank.
			if (!string.IsNullOrEmpty(text) && foreground != null && foreground != Brushes.Transparent && rect.Width > 6.0 && fontSize > 0.0)
			{
				DrawingContext dc = RenderOpen();
				FormattedText formattedText = MakeFormattedText(text, foreground, fontSize);
				formattedText.SetFontFamily(fontFamily);
				formattedText.Trimming = TextTrimming.CharacterEllipsis;
				// The offset is truncated: a height of 20 and text 13.8 high give (int)6.2 = 6,
				// then 6/2 = 3.
				int num = (int)(rect.Height - formattedText.Height) / 2;
				// Limiting the height to one line makes long text end in an ellipsis instead of
				// wrapping.
				formattedText.MaxTextHeight = formattedText.Height;
				if (Alignment == HorizontalAlignment.Center)
				{
					// Centre alignment ignores padding; for example, a width of 100 and text 40
					// wide give x = 30.
					formattedText.MaxTextWidth = Math.Max(0.0, rect.Width);
					dc.DrawText(formattedText, new Point((formattedText.MaxTextWidth - formattedText.Width) / 2.0, num));
				}
				else
				{
					formattedText.MaxTextWidth = Math.Max(0.0, rect.Width - LeftPadding - RightPadding);
					if (Alignment == HorizontalAlignment.Right || Alignment == HorizontalAlignment.Stretch)
					{
						// For a width of 100 and text 40 wide, the maximum width is 84 and x = 8 +
						// 44 = 52, so the text ends 8 units from the right edge.
						dc.DrawText(formattedText, new Point(LeftPadding + (formattedText.MaxTextWidth - formattedText.Width), num));
					}
					else
					{
						dc.DrawText(formattedText, new Point(LeftPadding, num));
					}
				}
				dc.Close();
			}
			else
			{
				RenderOpen().Close();
			}
		}

		public static FormattedText MakeFormattedText(string text, Brush brush, double size)
		{
			return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, tf, size, brush);
		}
	}
}
