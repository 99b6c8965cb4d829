using System.Globalization;

namespace CommonDataInterfaceCenter
{
    public static class HSWinnerUtils
    {
        /// <summary>
        /// The number the text holds; 0 for empty, "--" or other text that is no number.
        /// </summary>
        public static double StringToDouble(string value)
        {
            double result;
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        public static int StringToInt(string value)
        {
            int result;
            if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return (int)StringToDouble(value);
        }
    }

    public static class DataFormatUtils
    {
        /// <summary>
        /// The value with the given number of decimals, e.g. (12.5, 2) gives "12.50".
        /// </summary>
        public static string GenerateSignificantDigitsForDouble(double value, int digits)
        {
            return value.ToString("F" + digits, CultureInfo.InvariantCulture);
        }
    }
}
