using System.Windows;
using System.Windows.Media;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteTickVM
    {
        public Brush TimeBrush { get => GetValue(() => TimeBrush); set => SetValue(() => TimeBrush, value); }
        public Visibility ArrowUpVisibility { get => GetValue(() => ArrowUpVisibility); set => SetValue(() => ArrowUpVisibility, value); }
        public Visibility ArrowDownVisibility { get => GetValue(() => ArrowDownVisibility); set => SetValue(() => ArrowDownVisibility, value); }
        /// <summary>
        /// 逐笔成交序号
        /// </summary>
        public uint TradeIndex { get => GetValue(() => TradeIndex); set => SetValue(() => TradeIndex, value); }
        /// <summary>
        /// 成交价（数值）
        /// </summary>
        public decimal OrignPrice { get => GetValue(() => OrignPrice); set => SetValue(() => OrignPrice, value); }
        public TranscationIdentifyAM TransIdentifyAM { get => GetValue(() => TransIdentifyAM); set => SetValue(() => TransIdentifyAM, value); }
        /// <summary>
        /// 价格变动时的提醒背景
        /// </summary>
        public Brush RemindBackground { get => GetValue(() => RemindBackground); set => SetValue(() => RemindBackground, value); }
        public bool IsWorthChanged { get => GetValue(() => IsWorthChanged); set => SetValue(() => IsWorthChanged, value); }
    }
}
