/*
 * Formats a numeric field for display, choosing the rule by the field name passed as the converter
 * parameter. Null, or the text of int.MinValue, becomes "--". The other branches parse the value
 * as a double, with unparsable text becoming 0, then scale it and return text; a field that
 * matches no branch falls through to "--".
 */
using Prironor.DataModel.UserComb;
using System;
using System.Windows;
using System.Windows.Data;

namespace Prironor.Plugin.CombHQ.ViewModel
{
    [ValueConversion(typeof(string), typeof(string))]
    public class SetDataStyle : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string DataStyle = "--";

            if (value == null || value.ToString() == "-2147483648")
                return DataStyle;

            // Lots and CurrentCOT are divided by 1000 and cut, not rounded, after one decimal
            // digit: 12345 gives 12.345 and then "12.3", while 5000 gives "5".
            if (parameter.ToString() == "Lots" || parameter.ToString() == "CurrentCOT")
            {
                double DouTryParse = 0;

                double.TryParse(value.ToString(), out DouTryParse);

                DouTryParse = DouTryParse / 1000;

                if (DouTryParse.ToString().IndexOf(".") != -1)
                {
                    DataStyle = DouTryParse.ToString().Substring(0, DouTryParse.ToString().IndexOf(".") + 2);
                }
                else
                {
                    DataStyle = DouTryParse.ToString();
                }

                return DataStyle;
            }

            // OptimalPrice and Theta are divided by 100 with no trimming: 1250 gives "12.5".
            if (parameter.ToString() == "OptimalPrice" || parameter.ToString() == "Theta")
            {
                double DouTryParse = 0;

                double.TryParse(value.ToString(), out DouTryParse);



                DouTryParse = DouTryParse / 100;

                DataStyle = DouTryParse.ToString();


                return DataStyle;
            }

            // Text shorter than five characters is returned as is for the remaining fields, except ImpliedVolatility.
            if (value.ToString().Length < 5 && parameter.ToString() != "ImpliedVolatility")
            {
                return value;
            }
            else
            {
                //万元
                if (parameter.ToString() == "Turnover")
                {
                    double DouTryParse = 0;

                    double.TryParse(value.ToString(), out DouTryParse);

                    // Turnover of 10000 or more is shown in units of 万, rounded to two places:
                    // 123456 gives "12.35万". Smaller values are returned unchanged.
                    if (DouTryParse >= 10000)
                    {
                        DouTryParse = Math.Round(DouTryParse / 10000, 2);

                        DataStyle = DouTryParse + "万";

                        return DataStyle;
                    }
                    else
                        return value;
                }

                if (parameter.ToString() == "Volume" || parameter.ToString() == "Openinterest" || parameter.ToString() == "USEOpenInterest")
                {
                    double DouTryParse = 0;

                    double.TryParse(value.ToString(), out DouTryParse);

                    // Volume and open interest use 万 from 10000 up to below 100000000, and 亿 from
                    // there on: 250000000 gives "2.5亿".
                    if (DouTryParse >= 10000 && DouTryParse < 100000000)
                    {
                        DouTryParse = Math.Round(DouTryParse / 10000, 2);

                        DataStyle = DouTryParse + "万";

                        return DataStyle;
                    }
                    else if (DouTryParse >= 100000000)
                    {

                        DouTryParse = Math.Round(DouTryParse / 100000000, 2);

                        DataStyle = DouTryParse + "亿";

                        return DataStyle;
                    }
                    else
                        return value;

                }

                if (parameter.ToString() == "ImpliedVolatility")
                {
                    if (value.ToString() == "-2147483648")
                    {
                        return "-2147483648";
                    }
                    double DouTryParse = 0;

                    double.TryParse(value.ToString(), out DouTryParse);

                    // ImpliedVolatility is divided by 100 whatever its length: "2350" gives
                    // "23.5".
                    DouTryParse = DouTryParse / 100;

                    DataStyle = DouTryParse.ToString();

                    return DataStyle;
                }

            }
            // Any other field of five or more characters ends here and shows "--".
            return DataStyle;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }
    }
}
