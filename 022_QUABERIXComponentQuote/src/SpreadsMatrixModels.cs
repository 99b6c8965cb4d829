using QUABERIX.Common.Models;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Data;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 价差矩阵的一个品种（行或列）：代码、最新价和价格精度
    /// </summary>
    public class MatrixQuoteCode : QuoteCode
    {
        public MatrixQuoteCode(string prodCode, string marketCode) : base(prodCode, marketCode)
        {
        }

        /// <summary>
        /// 最新价，未收到行情前为空
        /// </summary>
        public decimal? LastPrice { get; set; }

        /// <summary>
        /// 价格精度，未知时为空
        /// </summary>
        public int? PricePrecision { get; set; }
    }

    /// <summary>
    /// 价差矩阵的一行：行标题（左侧品种代码）和每一列的价差文本
    /// </summary>
    public class SpreadsMatrixValues
    {
        public string Title { get; set; }

        public ObservableCollection<string> Values { get; set; }
    }

    /// <summary>
    /// 价差矩阵单元格的前景色：按矩阵的计算方式把价差文本与基准值比较（见 GetForeground）；
    /// 无法解析的文本（如空值占位符）用平盘颜色
    /// </summary>
    public class SpreadsMatrixValueForegroundConverter : IValueConverter
    {
        private readonly QuaberixQuoteSpreadsMatrix _matrix;

        public SpreadsMatrixValueForegroundConverter(QuaberixQuoteSpreadsMatrix matrix)
        {
            _matrix = matrix;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            decimal result;
            if (value == null || !decimal.TryParse(value.ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out result))
            {
                return _matrix.ValueNormalBrush;
            }
            return _matrix.GetForeground(result);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
