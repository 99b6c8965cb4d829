using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 季节Cycle模板
    /// </summary>
    public class SeasonalCycleModel
    {
        /// <summary>
        /// 日期
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// 前收盘价
        /// </summary>
        public decimal PreClosePrice { get; set; }

        /// <summary>
        /// 开盘价
        /// </summary>
        public decimal OpenPrice { get; set; }

        /// <summary>
        /// 最高价
        /// </summary>
        public decimal HighPrice { get; set; }

        /// <summary>
        /// 最低价
        /// </summary>
        public decimal LowPrice { get; set; }

        /// <summary>
        /// 收盘价
        /// </summary>
        public decimal ClosePrice { get; set; }

        /// <summary>
        /// 结算价
        /// </summary>
        public decimal SettlePrice { get; set; }

        /// <summary>
        /// 振幅
        /// </summary>
        public decimal Amplitude { get; set; }

        /// <summary>
        /// 涨跌幅
        /// </summary>
        public decimal ChangePct { get; set; }
    }

    /// <summary>
    /// 季节Cycle 导出模板
    /// </summary>
    public class ExportSeasonalCycleModel
    {
        /// <summary>
        /// 日期
        /// </summary>
        public string DateTime { get; set; }

        /// <summary>
        /// 收盘价
        /// </summary>
        public List<string> ClosePrice { get; set; }
    }

    /// <summary>
    /// 季节图参数模型
    /// </summary>
    public class SeasonalCycleParamsModel : ViewModelBase
    {
        /// <summary>
        /// 股票多头(总是被减的)
        /// </summary>
        public QuoteCode LongStock
        {
            // Stored through the ViewModelBase property store, so assigning raises change
            // notification for bindings; per the summary this instrument is always the one
            // subtracted when the data type is a spread.
            get => GetValue(() => LongStock);
            set => SetValue(() => LongStock, value);
        }

        /// <summary>
        /// 股票空头
        /// </summary>
        public QuoteCode ShortStock
        {
            // Only needed when DataType selects a spread of two instruments; for a single
            // instrument this leg can stay unset.
            get => GetValue(() => ShortStock);
            set => SetValue(() => ShortStock, value);
        }
        /// <summary>
        /// 数据类型（股票、两个股票价差）
        /// </summary>
        public SeasonalCycleDataType DataType
        {
            // Decides whether ShortStock is read at all, so change it before or together with the
            // two legs to keep the chart settings consistent.
            get => GetValue(() => DataType);
            set => SetValue(() => DataType, value);
        }


        /// <summary>
        /// 近X年
        /// </summary>
        public int Years
        {
            // Span counted back from the current year; it sits beside FirstYears and LastYears,
            // which give an explicit start and end year instead.
            get => GetValue(() => Years);
            set => SetValue(() => Years, value);
        }

        /// <summary>
        /// 起始年
        /// </summary>
        public int FirstYears
        {
            // Start of the explicit year range; nothing here checks it against LastYears, so a
            // start after the end is not rejected.
            get => GetValue(() => FirstYears);
            set => SetValue(() => FirstYears, value);
        }

        /// <summary>
        /// 截止年
        /// </summary>
        public int LastYears
        {
            get => GetValue(() => LastYears);
            set => SetValue(() => LastYears, value);
        }
        /// <summary>
        /// 月份类型
        /// </summary>
        public MonthType MonthType { get => GetValue(() => MonthType); set => SetValue(() => MonthType, value); }
    }
}
