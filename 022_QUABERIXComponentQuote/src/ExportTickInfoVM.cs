/*
 * Holds one tick-by-tick trade row for export, with each field read and written through the base
 * class's GetValue/SetValue, keyed by a lambda that names the property. The constructor normalizes
 * the raw numbers: price becomes text and amount becomes a whole-number long, while time, balance,
 * count and change pass through as given.
 */
using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 导出逐笔图表实体
    /// </summary>
    public class ExportTickInfoVM : ViewModelBase
    {
        /// <summary>
        /// 时间
        /// </summary>
        public string Time
        {
            get { return GetValue<string>(() => Time); }
            set { SetValue(() => Time, value); }
        }

        /// <summary>
        /// 价格
        /// </summary>
        public string Price
        {
            get { return GetValue<string>(() => Price); }
            set { SetValue(() => Price, value); }
        }

        /// <summary>
        /// 数量
        /// </summary>
        public long Amount
        {
            get { return GetValue<long>(() => Amount); }
            set { SetValue(() => Amount, value); }
        }

        /// <summary>
        /// 总额
        /// </summary>
        public long Balance
        {
            get { return GetValue<long>(() => Balance); }
            set { SetValue(() => Balance, value); }
        }

        /// <summary>
        /// 笔数
        /// </summary>
        public long Count
        {
            get { return GetValue<long>(() => Count); }
            set { SetValue(() => Count, value); }
        }

        /// <summary>
        /// 方向
        /// </summary>
        public string Change
        {
            get { return GetValue<string>(() => Change); }
            set { SetValue(() => Change, value); }
        }

        public ExportTickInfoVM(string time, decimal price, decimal amount, long balance, long count, string change)
        {
            Time = time;
            // decimal.ToString uses the current culture and keeps the value's scale, so 12.50m
            // stays "12.50" rather than "12.5".
            Price = price.ToString();
            // decimal.Round uses banker's rounding before the cast to long, so 2.5 becomes 2 and
            // 3.5 becomes 4.
            Amount = (long)decimal.Round(amount);
            Balance = balance;
            Count = count;
            Change = change;
        }
    }
}
