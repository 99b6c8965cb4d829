using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// A text shown read-only (View) or edited in place (Edit).
    /// </summary>
    public class QuaberixEditableTextBlock : Control
    {
        static QuaberixEditableTextBlock()
        {
            // Control has no look of its own; the theme's style keyed on this type gives it one.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixEditableTextBlock), new FrameworkPropertyMetadata(typeof(QuaberixEditableTextBlock)));
        }

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(QuaberixEditableTextBlock),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(EditableTextBlockState), typeof(QuaberixEditableTextBlock),
            new PropertyMetadata(EditableTextBlockState.View));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public EditableTextBlockState State
        {
            get { return (EditableTextBlockState)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }
    }
}
