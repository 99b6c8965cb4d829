/*
 * WPF value converter that turns a market or fund code into display text, picking its table from
 * the converter parameter. With "Market" it yields a localized market label or a short region
 * code. With "NameEn" it yields a localized label for two codes only. A null value, an unlisted
 * code or any other parameter string yields an empty string, and converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;

namespace Prironor.Plugin.Trade.View
{
    public class MarketName : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Empty string is the result for every unmatched path, so the binding shows nothing
            // rather than the raw code.
            string res = "";
            if(value==null)
                    return res;

            // The parameter's string form is compared exactly and case-sensitively.
            if (parameter.ToString() == "Market")
            {
                switch (value.ToString())
                {
                    // Switch cases must be compile-time constants with distinct values, so this
                    // literal and the TradeConst.FundCode constants below cannot repeat a code.
                    case "FSY":
                        res = ResourceUtility.LoadString("Mt_Window_fansongyong");
                        break;
                    case TradeConst.FundCode.L2:
                        res = ResourceUtility.LoadString("Mt_Window_gangu");
                        break;
                    case TradeConst.FundCode.SH:
                        res = ResourceUtility.LoadString("Mt_Window_hugu");
                        break;
                    case TradeConst.FundCode.SZ:
                        res = ResourceUtility.LoadString("Mt_Window_shengu");
                        break;
                    case TradeConst.FundCode.USS:
                        res = ResourceUtility.LoadString("Mt_Window_meigu");
                        break;
                    case TradeConst.FundCode.US:
                        // These codes map to fixed text that is not loaded from resources: US and
                        // USZ both show "US", and N2 and W1 both show "SG".
                        res = "US";
                        break;
                    case TradeConst.FundCode.N2:
                        res = "SG";
                        break;
                    case TradeConst.FundCode.USZ:
                        res = "US";
                        break;
                    case TradeConst.FundCode.W1:
                        res = "SG";
                        break;
                }
            }

            else if (parameter.ToString() == "NameEn")
            {
                // Only US and N2 have entries under this parameter, so for example USZ or W1 give
                // an empty string here although they have a Market label.
                switch (value.ToString())
                {
                    case TradeConst.FundCode.US:
                        res = ResourceUtility.LoadString("Mt_Window_US");
                        break;
                    case TradeConst.FundCode.N2:
                        res = ResourceUtility.LoadString("Mt_Window_SG");
                        break;
                }
            }
            return res;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings can use this converter; a binding that writes back throws
            // here.
            throw new NotSupportedException();
        }
    }
}
