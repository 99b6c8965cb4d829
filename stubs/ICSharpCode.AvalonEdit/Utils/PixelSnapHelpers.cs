// Stands in for AvalonEdit (ICSharpCode.AvalonEdit): snapping drawing positions to device pixels.
using System;
using System.Windows;
using System.Windows.Media;

namespace ICSharpCode.AvalonEdit.Utils
{
    public static partial class PixelSnapHelpers
    {
        /// <summary>The size of one device pixel in the visual's units.</summary>
        public static Size GetPixelSize(Visual visual)
        {
            if (visual == null)
                throw new ArgumentNullException(nameof(visual));
            PresentationSource source = PresentationSource.FromVisual(visual);
            if (source?.CompositionTarget == null)
                return new Size(1, 1);
            Matrix matrix = source.CompositionTarget.TransformFromDevice;
            return new Size(matrix.M11, matrix.M22);
        }

        public static double Round(double value, double pixelSize)
        {
            return pixelSize * Math.Round(value / pixelSize, MidpointRounding.AwayFromZero);
        }

        public static double PixelAlign(double value, double pixelSize)
        {
            return pixelSize * (Math.Round(value / pixelSize - 0.5, MidpointRounding.AwayFromZero) + 0.5);
        }
    }
}
