/*
 * Supplies the display pieces for a seasonal cycle table of monthly percentage changes.
 * ChangePctBackgroundConverter picks a cell brush by comparing a percentage string against the
 * thresholds and colours of the table passed to its constructor. StaticTableModel holds twelve
 * monthly change strings and raises change notification when the array is replaced.
 * DataGridRowWidthConverter scales a single width by twelve, one share per month.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Controls;
using HSUCF.Log;
using QUABERIX.Adapter.Quote;
using System.Windows.Threading;

namespace QUABERIX.Component.Quote
{
    public class ChangePctBackgroundConverter : IValueConverter
    {
        /// <summary>
        /// Read on every conversion; thresholds and brushes both come from this table.
        /// </summary>
        private QuaberixQuoteSeasonalCycleStaticTable _configValues;

        public ChangePctBackgroundConverter(QuaberixQuoteSeasonalCycleStaticTable table)
        {
            //构造背景颜色的依据
            _configValues = table;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return Brushes.Transparent;
            }
            // The "-" placeholder cells get no colour.
            if (value.ToString() == "-")
            {
                return Brushes.Transparent;
            }

            decimal result;
            // A failed parse leaves result at zero, so unparseable text falls through to
            // CommonColor; only trailing '%' signs are removed before parsing.
            decimal.TryParse(value.ToString().TrimEnd('%'), out result);
            if (result < decimal.Zero)
            {
                // With SecondDownValue -5 and FirstDownValue -2, "-3%" fails this test and passes
                // the next, giving SecondDownColor, while "-1%" gives ThirdDownColor.
                if ((result) < _configValues.SecondDownValue)
                {
                    return _configValues.FirstDownColor;
                }
                if ((result) < _configValues.FirstDownValue)
                {
                    return _configValues.SecondDownColor;
                }
                else
                {
                    return _configValues.ThirdDownColor;
                }
            }
            if (result == decimal.Zero)
            {
                return _configValues.CommonColor;
            }

            // Positive values mirror the negative branch: with FirstUpValue 2 and SecondUpValue 5,
            // "3%" gives SecondUpColor and "6%" gives FirstUpColor.
            if ((result) < _configValues.FirstUpValue)
            {
                return _configValues.ThirdUpColor;
            }
            if ((result) < _configValues.SecondUpValue)
            {
                return _configValues.SecondUpColor;
            }
            else
            {
                return _configValues.FirstUpColor;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
    public class StaticTableModel : INotifyPropertyChanged
    {
        private string[] _monthChangePctColumns;

        public string[] MonthChangePctColumns
        {
            get { return _monthChangePctColumns; }
            set
            {
                // Compares references, so changing elements in place raises no notification;
                // assign a new array instead.
                if (_monthChangePctColumns != value)
                {
                    _monthChangePctColumns = value;
                    Notify("MonthChangePctColumns");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void Notify(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        /// <summary>
        /// The twelve "-" entries, one per month, render transparent until real values are
        /// assigned.
        /// </summary>
        public StaticTableModel()
        {
            //占位符
            _monthChangePctColumns = new string[] { "-", "-", "-", "-", "-", "-", "-", "-", "-", "-", "-", "-" };
        }
    }
    public class DataGridRowWidthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double w = 1000; //单元格默认宽度
            if (value == null)
            {
                return w;
            }
            // For a value of 80 this gives 960; non-numeric text throws FormatException.
            w = double.Parse(value.ToString()) * 12;
            return w;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

}
