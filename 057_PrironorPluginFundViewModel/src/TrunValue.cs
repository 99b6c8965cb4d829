/*
 * Parses text to a double with double.TryParse, returning 0 when parsing fails or the input is
 * null.
 */
using HSUCF.WPF.Controls;

namespace Prironor.Plugin.Fund.ViewModel
{
    /// <summary>
    /// 转换字符串
    /// </summary>
    public class TrunValue
    {

        public static double StrToDouble(string str)
        {
            double result = 0;
             double.TryParse(str, out result);
            return result;
        }
    }
}
