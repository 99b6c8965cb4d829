/*
 * Computes the price step for a price spinner from the latest quote of the bound code. As a side
 * effect, it sets the spinner's minimum and maximum from the quote's lower and upper price limits.
 * values[0] holds the code and values[1] the HsNumericUpDown. When values[0] is null or no quote
 * is found, the spinner is left unchanged and the result is 0.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;
using HSUCF.WPF.Controls;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Plugin.HQ.Converter
{
    public class PriceUpDownConvert : System.Windows.Data.IMultiValueConverter
    {
        #region IMultiValueConverter 成员

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            //最小变动价格单位
            decimal val = 0;

            if (values == null || values.Length != 2)
            {
                val = decimal.One;
            }

            if (values[0] != null)
            {
                string strCode = values[0].ToString();

                RspQryHQSnapshot entity =  PublicDataService.GetInstance().GetLastHQ(strCode, "");

                if (entity != null)
                {
                    // A step that is zero to within 1e-14 falls back to 1, so PriceStep 0 gives 1
                    // and PriceStep 0.2 gives 0.2.
                    val = Math.Abs(entity.PriceStep) <= 0.00000000000001 ? decimal.One : (decimal)entity.PriceStep;
                    //将最小变动价格传给价格输入控件
                    HsNumericUpDown spinner = values[1] as HsNumericUpDown;

                    if (spinner != null)
                    {
                        //绑定上下限的信息
                        if (Math.Abs(entity.DownPx) <= 0.000001 || Math.Abs(entity.UpPx) <= 0.000001)
                        {
                            spinner.Minimum = new decimal(-1, -1, -1, true, 0);
                            spinner.Maximum = new decimal(-1, -1, -1, false, 0);
                        }
                        else
                        {
                            spinner.Minimum = (decimal)entity.DownPx;
                            spinner.Maximum = (decimal)entity.UpPx;
                        }
                    }
                }
            }

            return val;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
