/*
 * Converts between hex color strings and WPF colors: ToColor splits a parsed hex number into
 * alpha, red, green and blue bytes, and ToArgb packs those four channels back into one int.
 */
using System;

namespace QUABERIX.Component.Quote
{
    public static class ColorRevert
    {
        public static System.Windows.Media.Color ToColor(this string colorName)
        {
            if (string.IsNullOrEmpty(colorName) || colorName == null)
                return System.Windows.Media.Colors.White;
            if (colorName.StartsWith("#"))
                colorName = colorName.Replace("#", string.Empty);
            // Parse throws on non-hex text; six digits leave alpha at zero, so "FF0000" gives A=0,
            // R=255, G=0, B=0.
            int argb = Int32.Parse(colorName, System.Globalization.NumberStyles.HexNumber);

            return System.Windows.Media.Color.FromArgb(Convert.ToByte(argb >> 24 & 0xff),
                                    Convert.ToByte(argb >> 16 & 0xff),
                                    Convert.ToByte(argb >> 8 & 0xff),
                                    Convert.ToByte(argb & 0xff));
        }
        public static int ToArgb(this System.Windows.Media.Color color)
        {
            // Unchecked shifting makes any alpha of 128 or more produce a negative int, the same
            // value Int32.Parse gives for eight hex digits.
            return (color.A << 24) + (color.R << 16) + (color.G << 8) + color.B;
        }
    }
}
