/*
 * One row of a price-distribution list: a time, a price and an amount, all held as display-ready
 * strings, plus the brush that colors the price. Each property reads and writes through the base
 * class's GetValue and SetValue, keyed by a lambda that names the property itself.
 */
using HSUCF.WPF.Core;
using System.Windows.Controls;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 价格分布模型
    /// </summary>
    public class MiniteAmoutInfo : ViewModelBase
    {
        /// <summary>
        /// 时间
        /// </summary>
        public string Time
        {
            get { return GetValue(() => Time); }
            set { SetValue(() => Time, value); }
        }

        /// <summary>
        /// 价格
        /// </summary>
        public string Price
        {
            get { return GetValue(() => Price); }
            set { SetValue(() => Price, value); }
        }

        /// <summary>
        /// 手数
        /// </summary>
        public string Amount
        {
            get { return GetValue(() => Amount); }
            set { SetValue(() => Amount, value); }
        }

        /// <summary>
        /// 价格颜色
        /// </summary>
        public SolidColorBrush PriceBrush
        {
            // Whoever fills the row picks the brush; this class applies no color rule of its own.
            get { return GetValue(() => PriceBrush); }
            set { SetValue(() => PriceBrush, value); }
        }
    }
}
