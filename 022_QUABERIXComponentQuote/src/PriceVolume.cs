/*
 * Holds one price row's display values as bindable properties: the price and its brush, the volume
 * with its proportion and width, and the buy and sell counts with their proportion. Each property
 * is stored and read through ViewModelBase's GetValue and SetValue, keyed by a lambda that names
 * the property itself.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using System.Linq.Expressions;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// The class holds data only and has no logic of its own.
    /// </summary>
    public class PriceVolume : ViewModelBase
    {
        /// <summary>
        /// 价格
        /// </summary>
        public decimal Price
        {
            get { return GetValue(() => Price); }
            set { SetValue(() => Price, value); }
        }

        /// <summary>
        /// 价格颜色
        /// </summary>
        public Brush PriceBrush
        {
            get { return GetValue(() => PriceBrush); }
            set { SetValue(() => PriceBrush, value); }
        }

        /// <summary>
        /// 数量
        /// </summary>
        public long Volume
        {
            get { return GetValue(() => Volume); }
            set { SetValue(() => Volume, value); }
        }

        /// <summary>
        /// 数量比例
        /// </summary>
        public double VolumneProportion
        {
            // Nothing here is derived from other properties. VolumneProportion,
            // VolumneProportionWidth and BuyProportion are plain stored values, so whoever fills
            // the row must keep them consistent with Volume, BuyCount and SellCount.
            get { return GetValue(() => VolumneProportion); }
            set { SetValue(() => VolumneProportion, value); }
        }

        /// <summary>
        /// 数量比例宽度
        /// </summary>
        public double VolumneProportionWidth
        {
            get { return GetValue(() => VolumneProportionWidth); }
            set { SetValue(() => VolumneProportionWidth, value); }
        }

        /// <summary>
        /// 内外盘比例
        /// </summary>
        public double BuyProportion
        {
            get { return GetValue(() => BuyProportion); }
            set { SetValue(() => BuyProportion, value); }
        }

        /// <summary>
        /// 外盘
        /// </summary>
        public long BuyCount
        {
            get { return GetValue(() => BuyCount); }
            set { SetValue(() => BuyCount, value); }
        }

        /// <summary>
        /// 内盘
        /// </summary>
        public long SellCount
        {
            get { return GetValue(() => SellCount); }
            set { SetValue(() => SellCount, value); }
        }
    }
}
