/*
 * Holds the display state of one trade record row: formatted time, price, amount and lot-count
 * strings, their brushes, an icon, a trade index and row flags. Most properties are read and
 * written through the ViewModelBase GetValue/SetValue pair, each keyed by a lambda that names the
 * property. TimeStamp and TransIdentifyAM use private fields instead, so setting them skips that
 * base-class path.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using System;
using System.Windows.Media;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteTransactionVM:ViewModelBase
    {
        /// <summary>
        /// Read and written directly. The raw DateTime sits beside the string Time, which callers
        /// set separately, so the two are not kept in step here.
        /// </summary>
        private DateTime timeStamp;
        /// <summary>
        /// 时间戳
        /// </summary>
        public DateTime TimeStamp
        {
            get { return timeStamp; }
            set { timeStamp = value; }
        }
        /// <summary>
        /// 成交记录时间
        /// </summary>
        public string Time
        {
            // Each GetValue/SetValue pair passes a lambda that names its own property, so a
            // renamed property must keep the lambda pointing at itself.
            get { return GetValue(() => Time); }
            set { SetValue(() => Time, value); }
        }
        /// <summary>
        /// 成交记录时间颜色
        /// </summary>
        public Brush TimeBrush
        {
            get { return GetValue(() => TimeBrush); }
            set { SetValue(() => TimeBrush, value); }
        }
        /// <summary>
        /// 成交价格
        /// </summary>
        public string Price
        {
            get { return GetValue(() => Price); }
            set { SetValue(() => Price, value); }
        }
        /// <summary>
        /// 成交价格颜色
        /// </summary>
        public Brush PriceBrush
        {
            get { return GetValue(() => PriceBrush); }
            set { SetValue(() => PriceBrush, value); }
        }
        /// <summary>
        /// 成交金额
        /// </summary>
        public string Amount
        {
            get { return GetValue(() => Amount); }
            set { SetValue(() => Amount, value); }
        }
        /// <summary>
        /// Brush for the Amount text, paired with Amount the same way TimeBrush and PriceBrush pair
        /// with Time and Price.
        /// </summary>
        public Brush AmountBrush
        {
            get { return GetValue(() => AmountBrush); }
            set { SetValue(() => AmountBrush, value); }
        }
        /// <summary>
        /// 图标路径
        /// </summary>
        public string IconPath
        {
            get { return GetValue(() => IconPath); }
            set { SetValue(() => IconPath, value); }
        }
        /// <summary>
        /// 图标大小
        /// </summary>
        public int IconSize
        {
            get { return GetValue(() => IconSize); }
            set { SetValue(() => IconSize, value); }
        }
        /// <summary>
        /// 成交手数
        /// </summary>
        public string Count
        {
            get { return GetValue(() => Count); }
            set { SetValue(() => Count, value); }
        }
        /// <summary>
        /// 成交记录索引
        /// </summary>
        public uint TradeIndex
        {
            get { return GetValue(() => TradeIndex); }
            set { SetValue(() => TradeIndex, value); }
        }
        /// <summary>
        /// A plain field like timeStamp, so assigning TransIdentifyAM does not go through SetValue.
        /// </summary>
        private TranscationIdentifyAM tranidentifyAM;
        /// <summary>
        /// 成交记录标识
        /// </summary>
        public TranscationIdentifyAM TransIdentifyAM
        {
            get { return tranidentifyAM; }
            set { tranidentifyAM = value; }
        }
        /// <summary>
        /// 是否是下一分钟。
        /// </summary>
        public Visibility IsNextMinute
        {
            // Typed as Visibility rather than bool, so a view can bind it directly to element
            // visibility or pass it to a converter that expects Visibility.
            get { return GetValue(() => IsNextMinute); }
            set { SetValue(() => IsNextMinute, value); }
        }
        public Visibility ShowDownArrow
        {
            get { return GetValue(() => ShowDownArrow); }
            set { SetValue(() => ShowDownArrow, value); }
        }
        public bool IsSelected
        {
            get { return GetValue(() => IsSelected); }
            set { SetValue(() => IsSelected, value); }
        }
    }
}
