using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 报价表字段：列头、宽度、对齐、精度、前后缀与涨跌颜色，由行情表模板（Headers/Header）读出
    /// </summary>
    public partial class QuoteBoardFieldParam
    {
        public QuoteBoardFieldParam()
        {
            Visibility = Visibility.Visible;
            CanUserSort = true;
            Width = DataGridLength.Auto;
            HeaderHorizontalAlignment = HorizontalAlignment.Left;
            CellHorizontalAlignment = HorizontalAlignment.Left;
            FontSize = 12;
            PrecisionMode = PrecisionMode.ComponentPrecision;
        }

        /// <summary>
        /// 绑定的行属性名
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// 列头文字
        /// </summary>
        public string Header { get; set; }

        public Visibility Visibility { get; set; }

        public bool CanUserSort { get; set; }

        public double MinWidth { get; set; }

        public DataGridLength Width { get; set; }

        public HorizontalAlignment HeaderHorizontalAlignment { get; set; }

        public HorizontalAlignment CellHorizontalAlignment { get; set; }

        public double FontSize { get; set; }

        public FontFamily FontFamily { get; set; }

        /// <summary>
        /// 小数位数
        /// </summary>
        public int Precision { get; set; }

        /// <summary>
        /// 前缀字符（比较涨跌前去掉）
        /// </summary>
        public string PrefixString { get; set; }

        /// <summary>
        /// 后缀字符（比较涨跌前去掉）
        /// </summary>
        public string PostfixString { get; set; }

        /// <summary>
        /// 是否显示正号
        /// </summary>
        public bool IsShowPrefixSign { get; set; }

        public PrecisionMode PrecisionMode { get; set; }

        public bool IsForegroundRemind { get; set; }

        public bool IsBackgroundRemind { get; set; }

        public Brush ValueUpBackground { get; set; }

        public Brush ValueUpBorderBrush { get; set; }

        public Brush ValueUpForeground { get; set; }

        public Brush ValueDownBackground { get; set; }

        public Brush ValueDownBorderBrush { get; set; }

        public Brush ValueDownForeground { get; set; }

        /// <summary>
        /// 平盘（或无值）时的前景色
        /// </summary>
        public Brush Foreground { get; set; }

        /// <summary>
        /// 是否由宿主转换字段值
        /// </summary>
        public bool IsCustomConvertFieldValue { get; set; }

        /// <summary>
        /// 是否按中文单位（万、亿）显示
        /// </summary>
        public bool IsConvertToChineseUnitNumber { get; set; }

        /// <summary>
        /// 前景色转换器名称
        /// </summary>
        public string ForegroundConverter { get; set; }

        /// <summary>
        /// 宿主提供的前景色计算（ForgroundCustomConverter 使用）
        /// </summary>
        public ForegroundCustomConvertHandler ForegroundCustomConvertHandler { get; set; }
    }
}
