using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace QUABERIX.Common.Controls
{
    /// <summary>
    /// GroupBox subclass that adds header and tooltip colour properties whose defaults are shared
    /// static brushes, with its look taken from a style keyed to this type.
    /// </summary>
    public class QuaberixGroupBox : GroupBox
    {
        /// <summary>
        /// Built once in the static constructor and used only as default values of the dependency
        /// properties below.
        /// </summary>
        private readonly static System.Windows.Media.SolidColorBrush GuiBackground;
        private readonly static System.Windows.Media.SolidColorBrush TitleBackground;
        private readonly static System.Windows.Media.SolidColorBrush DefaultBorderBrush;
        public static readonly System.Windows.DependencyProperty HeaderBackgroundProperty;
        public System.Windows.Media.Brush HeaderBackground
        {
            get { return (Brush)GetValue(HeaderBackgroundProperty); }
            set { SetValue(HeaderBackgroundProperty, value); }
        }
        public static readonly System.Windows.DependencyProperty HeaderForegroundProperty;
        public System.Windows.Media.Brush HeaderForeground
        {
            get { return (Brush)GetValue(HeaderForegroundProperty); }
            set { SetValue(HeaderForegroundProperty, value); }
        }
        public static readonly System.Windows.DependencyProperty ToolTipProperty;
        /// <summary>
        /// Registered through its own ToolTipProperty, so this string is stored apart from the base
        /// element's tooltip value.
        /// </summary>
        public string ToolTip
        {
            get { return (string)GetValue(ToolTipProperty); }
            set { SetValue(ToolTipProperty, value); }
        }
        public static readonly System.Windows.DependencyProperty ToolTipForegroundProperty;
        public System.Windows.Media.Brush ToolTipForeground
        {
            get { return (Brush)GetValue(ToolTipForegroundProperty); }
            set { SetValue(ToolTipForegroundProperty, value); }
        }
        static QuaberixGroupBox()
        {
            GuiBackground = new SolidColorBrush(Color.FromRgb(40, 72, 107));
            // Freezing makes the brush immutable, so one instance can serve as the default for
            // every control.
            GuiBackground.Freeze();
            TitleBackground = new SolidColorBrush(Color.FromRgb(80, 186, 246));
            TitleBackground.Freeze();
            DefaultBorderBrush = new SolidColorBrush(Color.FromRgb(138, 174, 201));
            DefaultBorderBrush.Freeze();
            // Makes theme style lookup use this type rather than GroupBox, so a style keyed to
            // QuaberixGroupBox supplies the template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixGroupBox), new FrameworkPropertyMetadata(typeof(QuaberixGroupBox)));
            // The brushes must already exist here because the metadata captures them as defaults;
            // HeaderForeground gets TitleBackground and ToolTipForeground gets DefaultBorderBrush.
            HeaderBackgroundProperty = DependencyProperty.Register(nameof(HeaderBackground), typeof(Brush), typeof(QuaberixGroupBox), new PropertyMetadata(GuiBackground));
            HeaderForegroundProperty = DependencyProperty.Register(nameof(HeaderForeground), typeof(System.Windows.Media.Brush), typeof(QuaberixGroupBox), new PropertyMetadata(TitleBackground));
            ToolTipForegroundProperty = DependencyProperty.Register(nameof(ToolTipForeground), typeof(System.Windows.Media.Brush), typeof(QuaberixGroupBox), new PropertyMetadata(DefaultBorderBrush));
            // A tooltip that is never set reads as an empty string.
            ToolTipProperty = DependencyProperty.Register(nameof(ToolTip), typeof(string), typeof(QuaberixGroupBox), new PropertyMetadata(string.Empty));
        }
    }
}
