using System.Windows;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    public partial class CommonHistoryTradeVM
    {
        /// <summary>
        /// 标题单元格：只有文字和对齐方式
        /// </summary>
        public CommonHistoryTradeVM(string value, HorizontalAlignment horizontalAlignment)
        {
            Value = value;
            HorizontalAlignment = horizontalAlignment;
        }

        /// <summary>
        /// 更新单元格的文字和颜色
        /// </summary>
        public void Update(string value, Brush foreground)
        {
            Value = value;
            Foreground = foreground;
        }
    }
}
