/*
 * Spinner control that keeps its value as text in a two-way-bound Text property and steps it by
 * one with two template buttons, never writing a value below zero. OnApplyTemplate looks up the
 * named template parts and wires the buttons' Click events to the step handlers, so stepping only
 * works after the template has been applied. Each handler parses Text as a decimal, adds or
 * subtracts one, and writes back either the result or "0". The brush properties hold the colours
 * the template can use for the divider and for the buttons in their normal, hover and pressed
 * states.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using HSUCF.WPF.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// The template is expected to name these parts; OnApplyTemplate casts the text box part to
    /// HsTextBox and the button parts to HsButton.
    /// </summary>
    [TemplatePart(Name = "PART_UpButton", Type = typeof(HsButton))]
    [TemplatePart(Name = "PART_DownButton", Type = typeof(HsButton))]
    [TemplatePart(Name = "PART_TextBox", Type = typeof(TextBox))]
    public class QuaberixNumericUpDown : Control
    {
        private HsTextBox textBox;

        private HsButton upButton;

        private HsButton downButton;

        /// <summary>
        ///     文本，使用双向绑定
        /// </summary>
        [Description("文本")]
        public string Text
        {
            // Defaults to null; both step handlers treat null, empty or any text decimal.TryParse
            // rejects as zero and overwrite it with "0".
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        ///     文本，使用双向绑定	
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(QuaberixNumericUpDown),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        ///     文本输入框的分隔线颜色
        /// </summary>
        [Description("文本输入框分隔线颜色")]
        public SolidColorBrush SpliterBrush
        {
            // The default brush is one instance created at registration and shared by every
            // control that does not set its own.
            get { return (SolidColorBrush)GetValue(SpliterBrushProperty); }
            set { SetValue(SpliterBrushProperty, value); }
        }

        /// <summary>
        ///     文本输入框的分隔线颜色
        /// </summary>
        public static readonly DependencyProperty SpliterBrushProperty =
            DependencyProperty.Register("SpliterBrush", typeof(SolidColorBrush), typeof(QuaberixNumericUpDown),
                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0x10, 0x23, 0x39))));
        /// <summary>
        ///     过滤按钮的背景色
        /// </summary>
        [Description("过滤按钮背景色")]
        public SolidColorBrush ButtonBackgroundBrush
        {
            // All six button brush properties register the same default RGB value, so foreground
            // and background start out identical until a style or caller sets them.
            get { return (SolidColorBrush)GetValue(ButtonBackgroundBrushProperty); }
            set { SetValue(ButtonBackgroundBrushProperty, value); }
        }

        /// <summary>
        ///     过滤按钮的背景色
        /// </summary>
        public static readonly DependencyProperty ButtonBackgroundBrushProperty =
            DependencyProperty.Register("ButtonBackgroundBrush", typeof(SolidColorBrush), typeof(QuaberixNumericUpDown),
                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2d, 0xe7, 0xd2))));

        /// <summary>
        ///     按钮鼠标经过时的背景色
        /// </summary>
        [Description("按钮鼠标经过背景色")]
        public SolidColorBrush ButtonMouseOverBackgroundBrush
        {
            get { return (SolidColorBrush)GetValue(ButtonMouseOverBackgroundBrushProperty); }
            set { SetValue(ButtonMouseOverBackgroundBrushProperty, value); }
        }

        /// <summary>
        ///     按钮鼠标经过时的背景色
        /// </summary>
        public static readonly DependencyProperty ButtonMouseOverBackgroundBrushProperty =
            DependencyProperty.Register("ButtonMouseOverBackgroundBrush", typeof(SolidColorBrush), typeof(QuaberixNumericUpDown),
                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2d, 0xe7, 0xd2))));

        /// <summary>
        ///     按钮鼠标点击时的背景色
        /// </summary>
        [Description("按钮鼠标点击背景色")]
        public SolidColorBrush ButtonMousePressedBackgroundBrush
        {
            get { return (SolidColorBrush)GetValue(ButtonMousePressedBackgroundBrushProperty); }
            set { SetValue(ButtonMousePressedBackgroundBrushProperty, value); }
        }

        /// <summary>
        ///     按钮鼠标点击时的背景色
        /// </summary>
        public static readonly DependencyProperty ButtonMousePressedBackgroundBrushProperty =
            DependencyProperty.Register("ButtonMousePressedBackgroundBrush", typeof(SolidColorBrush), typeof(QuaberixNumericUpDown),
                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2d, 0xe7, 0xd2))));

        /// <summary>
        ///     按钮的前景色
        /// </summary>
        [Description("按钮前景色")]
        public SolidColorBrush ButtonForegroundBrush
        {
            get { return (SolidColorBrush)GetValue(ButtonForegroundBrushProperty); }
            set { SetValue(ButtonForegroundBrushProperty, value); }
        }

        /// <summary>
        ///     按钮的前景色
        /// </summary>
        public static readonly DependencyProperty ButtonForegroundBrushProperty =
            DependencyProperty.Register("ButtonForegroundBrush", typeof(SolidColorBrush), typeof(QuaberixNumericUpDown),
                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2d, 0xe7, 0xd2))));

        /// <summary>
        ///     按钮鼠标经过时的前景色
        /// </summary>
        [Description("按钮鼠标经过前景色")]
        public SolidColorBrush ButtonMouseOverForegroundBrush
        {
            get { return (SolidColorBrush)GetValue(ButtonMouseOverForegroundBrushProperty); }
            set { SetValue(ButtonMouseOverForegroundBrushProperty, value); }
        }

        /// <summary>
        ///     按钮鼠标经过时的前景色
        /// </summary>
        public static readonly DependencyProperty ButtonMouseOverForegroundBrushProperty =
            DependencyProperty.Register("ButtonMouseOverForegroundBrush", typeof(SolidColorBrush), typeof(QuaberixNumericUpDown),
                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2d, 0xe7, 0xd2))));

        /// <summary>
        ///     按钮鼠标点击时的前景色
        /// </summary>
        [Description("按钮鼠标点击前景色")]
        public SolidColorBrush ButtonMousePressedForegroundBrush
        {
            get { return (SolidColorBrush)GetValue(ButtonMousePressedForegroundBrushProperty); }
            set { SetValue(ButtonMousePressedForegroundBrushProperty, value); }
        }

        /// <summary>
        ///     按钮鼠标点击时的前景色
        /// </summary>
        public static readonly DependencyProperty ButtonMousePressedForegroundBrushProperty =
            DependencyProperty.Register("ButtonMousePressedForegroundBrush", typeof(SolidColorBrush), typeof(QuaberixNumericUpDown),
                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2d, 0xe7, 0xd2))));

        /// <summary>
        /// Points the default style key at this type, so the control picks up its look from the
        /// theme resources keyed by QuaberixNumericUpDown.
        /// </summary>
        static QuaberixNumericUpDown()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixNumericUpDown), new FrameworkPropertyMetadata(typeof(QuaberixNumericUpDown)));
        }

        /// <summary>
        /// Runs when the template is applied; both HsButton parts must be present, because Click is
        /// attached to them without a null check.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // FindName searches the template's namescope relative to this control; the as cast
            // yields null for a part that is missing or of another type.
            textBox = (Template.FindName("PART_TextBox", this) as HsTextBox);
            upButton = (Template.FindName("PART_UpButton", this) as HsButton);
            downButton = (Template.FindName("PART_DownButton", this) as HsButton);
            upButton.Click += OnUpButtonClick;
            downButton.Click += OnDownButtonClick;
        }

        /// <summary>
        /// Steps the value down by one and clamps at zero: "3.5" becomes "2.5", "0.5" gives -0.5
        /// and is written as "0", and "abc" becomes "0".
        /// </summary>
        private void OnDownButtonClick(object sender, RoutedEventArgs e)
        {
            decimal value;
            value = 0;
            // TryParse and ToString both use the current culture, so the text written back parses
            // again; the decimal keeps its scale, so "1.50" steps to "0.50".
            bool parsed = decimal.TryParse(this.Text, out value);
            if (parsed)
            {
                value--;
                // Only a strictly positive result is written as a number; zero and negatives fall
                // through to the literal "0".
                if (value > 0)
                {
                    this.Text = value.ToString();
                    return;
                }
                // Reached when a parsed value drops to zero or below; for example "1" steps to 0
                // and is written as "0".
                this.Text = "0";
            }
            else
            {
                this.Text = "0";
            }
        }
        /// <summary>
        /// Steps the value up by one with the same clamp: "2" becomes "3", "-5" gives -4 and is
        /// written as "0", while "-0.5" gives 0.5 and is kept.
        /// </summary>
        private void OnUpButtonClick(object sender, RoutedEventArgs e)
        {
            decimal value;
            value = 0;
            bool parsed = decimal.TryParse(this.Text, out value);
            if (parsed)
            {
                value++;
                if (value > 0)
                {
                    this.Text = value.ToString();
                    return;
                }
                this.Text = "0";
            }
            else
            {
                this.Text = "0";
            }
        }
    }
}
