/*
 * Builds a new ReqEntrustField on each call and sets its EntrustBs and EntrustKp character codes
 * according to the converter parameter. The bound values matter only for BSFC. An unknown
 * parameter returns the field with neither code assigned here.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Globalization;
using Prironor.DataModel.Request;
using Prironor.DataModel.Common;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class ReqEntrustParam : IMultiValueConverter
    {

        #region IMultiValueConverter 成员

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            ReqEntrustField model = new ReqEntrustField();
            switch (parameter.ToString())
            {
                // BuyOpen and BuyFC give Bs '1' and Kp '1', SellClose gives '2' and '2', and
                // SellFC gives '2' and '1'.
                case "BuyOpen":
                    model.EntrustBs = '1';
                    model.EntrustKp = '1';
                    break;
                case "SellClose":
                    model.EntrustBs = '2';
                    model.EntrustKp = '2';
                    break;
                case "BuyFC":
                    model.EntrustBs = '1';
                    model.EntrustKp = '1';
                    break;
                case "SellFC":
                    model.EntrustBs = '2';
                    model.EntrustKp = '1';
                    break;
                case "BSFC":
                    model.EntrustBs = '2';
                    model.EntrustKp = '2';
                    // BSFC starts from '2'/'2' and then reads the first bound value's text. If
                    // that text contains the SR1211 resource string, Bs becomes '1'; if it
                    // contains SR1212, Bs stays '2'. SR1211 is checked first, so text containing
                    // both resolves to '1'.
                    if (values.Count() >= 1)
                    {
                        string str = values[0].ToString();
                        if (str.Contains(Prironor.Common.Utilities.ResourceUtility.LoadString("SR1211")))
                        {
                            model.EntrustBs = '1';
                        }
                        else if (str.Contains(Prironor.Common.Utilities.ResourceUtility.LoadString("SR1212")))
                        {
                            model.EntrustBs = '2';
                        }
                    }
                    break;
                default:
                    break;
            }
            return model;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
