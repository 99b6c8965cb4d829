/*
 * Holds one year's row of the heat map: twelve month strings, indexes 0 to 11, all empty at first.
 * It raises PropertyChanged only when the whole array is replaced.
 */
using System.ComponentModel;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// 收益View-Model
    /// </summary>
    public class RevenueVM : INotifyPropertyChanged
    {
        /// <summary>
        /// 月份收益百分比
        /// </summary>
        private string[] _monthRates;
        /// <summary>
        /// 月份收益百分比
        /// </summary>
        public string[] MonthRates
        {
            get { return _monthRates; }
            set
            {
                // This compares references only. Writing a single element raises nothing, which is
                // why UpdateData fills the array before adding the row to the grid.
                if (_monthRates != value)
                {
                    _monthRates = value;
                    this.Notify("MonthRates");
                }
            }
        }

        /// <summary>
        /// PropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notify
        /// </summary>
        /// <param name="propName"></param>
        protected void Notify(string propName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        /// <summary>
        /// 构造
        /// </summary>
        public RevenueVM()
        {
            _monthRates = new string[] { "", "", "", "", "", "", "", "", "", "", "", "" };
        }
    }
}
