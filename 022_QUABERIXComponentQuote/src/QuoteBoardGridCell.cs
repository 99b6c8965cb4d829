/*
 * Renders one quote-board cell's string through a TextSeries drawing visual. Changes to the text,
 * foreground or font size, and resizes of the cell, are routed to RenderContent, which draws into
 * a rectangle the size of the cell's ActualWidth and ActualHeight. SetRemind flashes a background
 * tint. It clones the given brush, and only when StartAnimation is true does it fade the brush's
 * opacity from 0.3 to 0 over two seconds. It then clears the flag, so each flash must be requested
 * again by setting StartAnimation.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace QUABERIX.Component.Quote
{
	public class QuoteBoardGridCell : BaseGridCell
	{
		public static DependencyProperty ContentProperty;

		public static DependencyProperty ColumnAlignmentProperty;

		public static readonly DependencyProperty ForegroundProperty;

		public static readonly DependencyProperty StartAnimationProperty;

		public static readonly DependencyProperty FontSizeProperty;

		public static readonly DependencyProperty FontFamilyProperty;

		public string Content
		{
			get
			{
				return (string)GetValue(ContentProperty);
			}
			set
			{
				SetValue(ContentProperty, value);
			}
		}

		public HorizontalAlignment ColumnAlignment
		{
			get
			{
				return (HorizontalAlignment)GetValue(ColumnAlignmentProperty);
			}
			set
			{
				SetValue(ColumnAlignmentProperty, value);
			}
		}

		public Brush Foreground
		{
			get
			{
				return (Brush)GetValue(ForegroundProperty);
			}
			set
			{
				SetValue(ForegroundProperty, value);
			}
		}

		public bool StartAnimation
		{
			get
			{
				return (bool)GetValue(StartAnimationProperty);
			}
			set
			{
				SetValue(StartAnimationProperty, value);
			}
		}

		public double FontSize
		{
			get
			{
				return (double)GetValue(FontSizeProperty);
			}
			set
			{
				SetValue(FontSizeProperty, value);
			}
		}

		public FontFamily FontFamily
		{
			get
			{
				return (FontFamily)GetValue(FontFamilyProperty);
			}
			set
			{
				SetValue(FontFamilyProperty, value);
			}
		}

		public QuoteBoardGridCell()
		{
			base.Series = new TextSeries();
			TextOptions.SetTextFormattingMode(this, TextFormattingMode.Display);
			TextOptions.SetTextRenderingMode(this, TextRenderingMode.Aliased);
			// Both registrations make the series a real child, matching the single child that
			// BaseGridCell reports through VisualChildrenCount and GetVisualChild.
			AddVisualChild(base.Series);
			AddLogicalChild(base.Series);
			// The drawing rectangle comes from ActualWidth and ActualHeight, which change with
			// layout, so every resize redraws.
			base.SizeChanged += Cell_SizeChanged;
			// A non-null transparent background makes the whole panel area hit-testable while
			// staying invisible.
			base.Background = Brushes.Transparent;
		}

		public void SetRemind(SolidColorBrush background)
		{
			// Cloning lets the opacity be set and animated without changing the caller's brush,
			// which may be shared or frozen.
			background = background.Clone();
			// Opacity starts at zero, so if StartAnimation is false the tint stays invisible.
			background.Opacity = 0.0;
			base.Background = background;
			if (StartAnimation)
			{
				DoubleAnimation animation = new DoubleAnimation(0.3, 0.0, new System.Windows.Duration(System.TimeSpan.FromSeconds(2.0)));
				base.Background.BeginAnimation(Brush.OpacityProperty, animation);
				StartAnimation = false;
			}
		}

		private void Cell_SizeChanged(object sender, System.EventArgs e)
		{
			if (Content != null)
			{
				RenderContent(Content);
				return;
			}
			// Passing empty text makes DrawText only open and close the visual, which clears any
			// earlier drawing.
			base.Series.DrawText(string.Empty, Foreground, new Rect(0.0, 0.0, 0.0, 0.0), FontSize, FontFamily);
		}

		private static void OnContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			QuoteBoardGridCell quoteBoardGridCell = (d as QuoteBoardGridCell);
			string text = e.NewValue as string;
			if (text != null)
			{
				quoteBoardGridCell.RenderContent(text);
			}
			else
			{
				// Null content clears the drawing in the same way as an empty string.
				quoteBoardGridCell.Series.DrawText(string.Empty, Brushes.Transparent, new Rect(0.0, 0.0, 0.0, 0.0), quoteBoardGridCell.FontSize, quoteBoardGridCell.FontFamily);
			}
		}

		private static void OnFontSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((d as QuoteBoardGridCell)).RenderContent(((d as QuoteBoardGridCell)).Content);
		}

		/// <summary>
		/// Alignment is a plain field on TextSeries, so this callback does not redraw; the new
		/// alignment shows at the next render.
		/// </summary>
		private static void OnColumnAlignmentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((d as QuoteBoardGridCell)).Series.Alignment = (HorizontalAlignment)e.NewValue;
		}

		private static void OnForegroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((d as QuoteBoardGridCell)).RenderContent(((d as QuoteBoardGridCell)).Content);
		}

		private async void RenderContent(string cell)
		{
			// The rectangle starts at the origin with the cell's size; for example, an 80×20 cell
			// gives Rect(0,0,80,20).
			Series.DrawText(cell, Foreground, new Rect(0.0, 0.0, base.ActualWidth, base.ActualHeight), FontSize, FontFamily);
		}

		static QuoteBoardGridCell()
		{
			// The defaults are empty content, right alignment, a transparent foreground (which
			// DrawText treats as nothing to draw), size 12 and Arial. StartAnimation and
			// FontFamily have no change callbacks, so changing either of them alone does not
			// redraw.
			ContentProperty = DependencyProperty.Register("Content", typeof(string), typeof(QuoteBoardGridCell), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.None, OnContentChanged));
			ColumnAlignmentProperty = DependencyProperty.Register("ColumnAlignment", typeof(HorizontalAlignment), typeof(QuoteBoardGridCell), new FrameworkPropertyMetadata(HorizontalAlignment.Right, FrameworkPropertyMetadataOptions.None, OnColumnAlignmentChanged));
			ForegroundProperty = DependencyProperty.Register("Foreground", typeof(Brush), typeof(QuoteBoardGridCell), new PropertyMetadata(Brushes.Transparent, OnForegroundChanged));
			StartAnimationProperty = DependencyProperty.Register("StartAnimation", typeof(bool), typeof(QuoteBoardGridCell), new PropertyMetadata(false));
			FontSizeProperty = DependencyProperty.Register("FontSize", typeof(double), typeof(QuoteBoardGridCell), new PropertyMetadata(12.0, OnFontSizeChanged));
			FontFamilyProperty = DependencyProperty.Register("FontFamily", typeof(FontFamily), typeof(QuoteBoardGridCell), new PropertyMetadata(new FontFamily("Arial")));
		}
	}
}
