#pragma warning disable 1591

namespace QUABERIX.Common.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    
    /// <summary>
    /// Adds no behaviour to RadioButton. Checking, grouping and click handling are all inherited
    /// unchanged.
    /// </summary>
    public class QuaberixRadioButton : RadioButton
    {
        
        /// <summary>
        /// Each of these seven identifiers is null until the static constructor assigns it. The
        /// runtime runs that constructor before the first instance is built or any static member is
        /// used, so the wrappers below always see a registered property.
        /// </summary>
        public static readonly DependencyProperty MouseOverBackgroundProperty;
        
        public static readonly DependencyProperty MouseOverForegroundProperty;
        
        public static readonly DependencyProperty MouseOverBorderBrushProperty;
        
        public static readonly DependencyProperty SelectedBackgroundProperty;
        
        public static readonly DependencyProperty SelectedForegroundProperty;
        
        public static readonly DependencyProperty SelectedBorderBrushProperty;
        
        public static readonly DependencyProperty TextTrimmingProperty;
        
        /// <summary>
        /// Each wrapper just forwards to GetValue or SetValue. XAML attributes, styles, bindings
        /// and animations call SetValue on the identifier directly and skip the wrapper, so logic
        /// added to a setter would not run for them.
        /// </summary>
        public SolidColorBrush MouseOverBackground
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // The property is registered with type SolidColorBrush, so SetValue throws for any
                // other Brush, such as a LinearGradientBrush. That makes this cast safe. It can
                // still return null if a caller explicitly set null.
                return ((System.Windows.Media.SolidColorBrush)(this.GetValue(MouseOverBackgroundProperty)));
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.SetValue(MouseOverBackgroundProperty, value);
            }
        }
        
        public SolidColorBrush MouseOverForeground
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ((System.Windows.Media.SolidColorBrush)(this.GetValue(MouseOverForegroundProperty)));
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.SetValue(MouseOverForegroundProperty, value);
            }
        }
        
        public SolidColorBrush MouseOverBorderBrush
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ((System.Windows.Media.SolidColorBrush)(this.GetValue(MouseOverBorderBrushProperty)));
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.SetValue(MouseOverBorderBrushProperty, value);
            }
        }
        
        public SolidColorBrush SelectedBackground
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ((System.Windows.Media.SolidColorBrush)(this.GetValue(SelectedBackgroundProperty)));
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.SetValue(SelectedBackgroundProperty, value);
            }
        }
        
        public SolidColorBrush SelectedForeground
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ((System.Windows.Media.SolidColorBrush)(this.GetValue(SelectedForegroundProperty)));
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.SetValue(SelectedForegroundProperty, value);
            }
        }
        
        public SolidColorBrush SelectedBorderBrush
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ((System.Windows.Media.SolidColorBrush)(this.GetValue(SelectedBorderBrushProperty)));
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.SetValue(SelectedBorderBrushProperty, value);
            }
        }
        
        /// <summary>
        /// The registered type is the TextTrimming enum, so the getter unboxes a value type and
        /// never yields null.
        /// </summary>
        public System.Windows.TextTrimming TextTrimming
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ((System.Windows.TextTrimming)(this.GetValue(TextTrimmingProperty)));
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.SetValue(TextTrimmingProperty, value);
            }
        }
        
        /// <summary>
        /// Runs once per AppDomain. Register throws if the name given to it is null or is already
        /// registered for this owner type, and a failure here makes the type unusable.
        /// </summary>
        static QuaberixRadioButton()
        {
            // Each default brush is one shared instance for every QuaberixRadioButton that doesn't
            // set its own. Mutating a brush got from the getter while it is still the default (for
            // example changing its Color) would change every such button. Assign a new brush
            // instead.
            MouseOverBackgroundProperty = DependencyProperty.Register(global::QUABERIX.Common.Resources.StringLookup.GetString(1694), typeof(SolidColorBrush), typeof(QuaberixRadioButton), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(((byte)(255)), ((byte)(255)), ((byte)(255))))));
            MouseOverForegroundProperty = DependencyProperty.Register(global::QUABERIX.Common.Resources.StringLookup.GetString(1736), typeof(SolidColorBrush), typeof(QuaberixRadioButton), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(((byte)(255)), ((byte)(255)), ((byte)(255))))));
            // Color.FromRgb sets alpha to 255, so each of the six brush defaults is opaque white
            // (255, 255, 255). A button that sets none of them shows white for background,
            // foreground and border in both the hover and selected states.
            MouseOverBorderBrushProperty = DependencyProperty.Register(global::QUABERIX.Common.Resources.StringLookup.GetString(1778), typeof(SolidColorBrush), typeof(QuaberixRadioButton), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(((byte)(255)), ((byte)(255)), ((byte)(255))))));
            SelectedBackgroundProperty = DependencyProperty.Register(global::QUABERIX.Common.Resources.StringLookup.GetString(1822), typeof(SolidColorBrush), typeof(QuaberixRadioButton), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(((byte)(255)), ((byte)(255)), ((byte)(255))))));
            SelectedForegroundProperty = DependencyProperty.Register(global::QUABERIX.Common.Resources.StringLookup.GetString(264), typeof(SolidColorBrush), typeof(QuaberixRadioButton), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(((byte)(255)), ((byte)(255)), ((byte)(255))))));
            SelectedBorderBrushProperty = DependencyProperty.Register(global::QUABERIX.Common.Resources.StringLookup.GetString(1862), typeof(SolidColorBrush), typeof(QuaberixRadioButton), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(((byte)(255)), ((byte)(255)), ((byte)(255))))));
            // default(TextTrimming) is TextTrimming.None, so text is clipped rather than
            // ellipsized unless this is set.
            TextTrimmingProperty = DependencyProperty.Register(global::QUABERIX.Common.Resources.StringLookup.GetString(1904), typeof(System.Windows.TextTrimming), typeof(QuaberixRadioButton), new PropertyMetadata(default(System.Windows.TextTrimming)));
            // Makes WPF look up the theme default style by this type instead of by RadioButton.
            // Without a style keyed to QuaberixRadioButton in a theme dictionary, the control gets
            // no default template, not the inherited RadioButton look.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixRadioButton), new FrameworkPropertyMetadata(typeof(QuaberixRadioButton)));
        }
        
        /// <summary>
        /// The empty constructor does no per-instance setup. All defaults live in the shared
        /// property metadata registered in the static constructor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public QuaberixRadioButton()
        {
        }
    }
}
