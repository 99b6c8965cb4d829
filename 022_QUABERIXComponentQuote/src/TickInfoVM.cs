/*
 * Backs one row of the tick-by-tick chart. Every value except LTime goes through the base class's
 * GetValue/SetValue, keyed by a lambda that names the property, while LTime is a plain
 * auto-property. Price, amount, balance and count are held as strings, so the code that fills this
 * object must do the formatting. Alongside the data, the brushes, icon size and path, and the
 * minute-separator visibility carry presentation state. The parameterless constructor sets
 * nothing, so callers must assign every property after creating the object.
 */
using QUABERIX.Common.Config;
using HSUCF.Log;
using HSUCF.WPF.Core;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 逐笔图表VM
    /// </summary>
    public class TickInfoVM : ViewModelBase
    {
        #region 数据字段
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
        /// 成交量
        /// </summary>
        public string Amount
        {
            // Amount and StrAmount are separate string properties, and nothing here derives one
            // from the other, so a caller that needs both must set both.
            get { return GetValue<string>(() => Amount); }
            set { SetValue(() => Amount, value); }
        }
        /// <summary>
        /// 成交量字符
        /// </summary>
        public string StrAmount
        {
            get { return GetValue<string>(() => StrAmount); }
            set { SetValue(() => StrAmount, value); }
        }
        /// <summary>
        /// 成交余额字符
        /// </summary>
        public string StrBalance
        {
            get { return GetValue<string>(() => StrBalance); }
            set { SetValue(() => StrBalance, value); }
        }
        /// <summary>
        /// 成交笔数
        /// </summary>
        public string Count
        {
            get { return GetValue<string>(() => Count); }
            set { SetValue(() => Count, value); }
        }
        /// <summary>
        /// 变化量
        /// </summary>
        public string Change
        {
            get { return GetValue<string>(() => Change); }
            set { SetValue(() => Change, value); }
        }
        /// <summary>
        /// 成交额字体画刷
        /// </summary>
        public SolidColorBrush TradeTextBrush
        {
            // The trade and amount brushes are independent per-row values, so two rows can show
            // the same field in different colours.
            get { return GetValue<SolidColorBrush>(() => TradeTextBrush); }
            set { SetValue<SolidColorBrush>(() => TradeTextBrush, value); }
        }
        /// <summary>
        /// 成交量字体画刷
        /// </summary>
        public SolidColorBrush AmountTextBrush
        {
            get { return GetValue<SolidColorBrush>(() => AmountTextBrush); }
            set { SetValue<SolidColorBrush>(() => AmountTextBrush, value); }
        }
        /// <summary>
        /// 是否下一分钟柱
        /// </summary>
        public Visibility IsNextMinute
        {
            // BorderThicknessConverter turns Visible into a one-unit top border and any other
            // value into no border, so this property is held as a Visibility rather than a bool.
            get { return GetValue<Visibility>(() => IsNextMinute); }
            set { SetValue<Visibility>(() => IsNextMinute, value); }
        }
        /// <summary>
        /// 当前时间1970至今的毫秒数
        /// </summary>
        public long LTime { get; set; }
        /// <summary>
        /// 图标大小
        /// </summary>
        public int IconSize
        {
            get { return GetValue<int>(() => IconSize); }
            set { SetValue(() => IconSize, value); }
        }
        /// <summary>
        /// 图标路径
        /// </summary>
        public string IconPath
        {
            get { return GetValue<string>(() => IconPath); }
            set { SetValue(() => IconPath, value); }
        }
        /// <summary>
        /// 是否采集买入逐笔成交数据 false:买入逐笔成交数据 true:卖出逐笔成交
        /// </summary>
        public bool IsCollectBidTick
        {
            // Unlike the other flags on this row, this one is a bool that is routed through the
            // same GetValue/SetValue store.
            get { return GetValue<bool>(() => IsCollectBidTick); }
            set { SetValue<bool>(() => IsCollectBidTick, value); }
        }
        #endregion

        public TickInfoVM()
        {
        }
    }
}
