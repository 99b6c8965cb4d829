using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 代码列单元格：代码后跟 R（实时）、T（特别提示）与 G（分组）标签
    /// </summary>
    public class QuaberixQuoteRTC : Control
    {
        public static readonly DependencyProperty ProdCodeProperty =
            DependencyProperty.Register(nameof(ProdCode), typeof(string), typeof(QuaberixQuoteRTC), new PropertyMetadata(null));

        public static readonly DependencyProperty ShowRTagProperty =
            DependencyProperty.Register(nameof(ShowRTag), typeof(Visibility), typeof(QuaberixQuoteRTC), new PropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty ShowTTagProperty =
            DependencyProperty.Register(nameof(ShowTTag), typeof(Visibility), typeof(QuaberixQuoteRTC), new PropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty TTagToolTipProperty =
            DependencyProperty.Register(nameof(TTagToolTip), typeof(string), typeof(QuaberixQuoteRTC), new PropertyMetadata(null));

        public static readonly DependencyProperty ShowGTagProperty =
            DependencyProperty.Register(nameof(ShowGTag), typeof(Visibility), typeof(QuaberixQuoteRTC), new PropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty GTagNameProperty =
            DependencyProperty.Register(nameof(GTagName), typeof(string), typeof(QuaberixQuoteRTC), new PropertyMetadata(null));

        /// <summary>
        /// 标签边长（像素）
        /// </summary>
        public static readonly DependencyProperty BorderSizeProperty =
            DependencyProperty.Register(nameof(BorderSize), typeof(int), typeof(QuaberixQuoteRTC), new PropertyMetadata(14));

        /// <summary>
        /// 标签文字大小
        /// </summary>
        public static readonly DependencyProperty TextBlockFontSizeProperty =
            DependencyProperty.Register(nameof(TextBlockFontSize), typeof(int), typeof(QuaberixQuoteRTC), new PropertyMetadata(12));

        static QuaberixQuoteRTC()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteRTC), new FrameworkPropertyMetadata(typeof(QuaberixQuoteRTC)));
        }

        public string ProdCode { get => (string)GetValue(ProdCodeProperty); set => SetValue(ProdCodeProperty, value); }
        public Visibility ShowRTag { get => (Visibility)GetValue(ShowRTagProperty); set => SetValue(ShowRTagProperty, value); }
        public Visibility ShowTTag { get => (Visibility)GetValue(ShowTTagProperty); set => SetValue(ShowTTagProperty, value); }
        public string TTagToolTip { get => (string)GetValue(TTagToolTipProperty); set => SetValue(TTagToolTipProperty, value); }
        public Visibility ShowGTag { get => (Visibility)GetValue(ShowGTagProperty); set => SetValue(ShowGTagProperty, value); }
        public string GTagName { get => (string)GetValue(GTagNameProperty); set => SetValue(GTagNameProperty, value); }
        public int BorderSize { get => (int)GetValue(BorderSizeProperty); set => SetValue(BorderSizeProperty, value); }
        public int TextBlockFontSize { get => (int)GetValue(TextBlockFontSizeProperty); set => SetValue(TextBlockFontSizeProperty, value); }
    }

    /// <summary>
    /// 行上的分组标签属性名（代码列的 G 标签绑定）
    /// </summary>
    public static class PageData
    {
        public const string GROUP = nameof(QuoteBoardDetailVM.GTagName);
        public const string EXISTSGROUP = nameof(QuoteBoardDetailVM.ShowGTag);
    }
}
