// Stands in for the HSUCF host framework (HSUCF.WPF.Controls): host-styled versions of the plain WPF controls.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace HSUCF.WPF.Controls
{
    public partial class HsButton : Button
    {
        public static readonly DependencyProperty IconResourceKeyProperty =
            DependencyProperty.Register(nameof(IconResourceKey), typeof(string), typeof(HsButton));

        public static readonly DependencyProperty CornerIconTypeProperty =
            DependencyProperty.Register(nameof(CornerIconType), typeof(CornerIconType), typeof(HsButton));

        /// <summary>Key of the icon resource drawn beside the content.</summary>
        public string IconResourceKey
        {
            get { return (string)GetValue(IconResourceKeyProperty); }
            set { SetValue(IconResourceKeyProperty, value); }
        }

        public CornerIconType CornerIconType
        {
            get { return (CornerIconType)GetValue(CornerIconTypeProperty); }
            set { SetValue(CornerIconTypeProperty, value); }
        }
    }

    public enum CornerIconType
    {
        None
    }

    public partial class HsIconButton : Button
    {
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register(nameof(Icon), typeof(string), typeof(HsIconButton));

        public static readonly DependencyProperty BackgroundPressedProperty =
            DependencyProperty.Register(nameof(BackgroundPressed), typeof(Brush), typeof(HsIconButton));

        public static readonly DependencyProperty MouseOverBackgroundProperty =
            DependencyProperty.Register(nameof(MouseOverBackground), typeof(Brush), typeof(HsIconButton));

        public static readonly DependencyProperty MouseOverForegroundProperty =
            DependencyProperty.Register(nameof(MouseOverForeground), typeof(Brush), typeof(HsIconButton));

        public static readonly DependencyProperty DownloadProperty =
            DependencyProperty.Register(nameof(Download), typeof(Brush), typeof(HsIconButton));

        public static readonly DependencyProperty DownloadPressedProperty =
            DependencyProperty.Register(nameof(DownloadPressed), typeof(Brush), typeof(HsIconButton));

        /// <summary>Icon-font glyph shown as the button face.</summary>
        public string Icon
        {
            get { return (string)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public Brush BackgroundPressed
        {
            get { return (Brush)GetValue(BackgroundPressedProperty); }
            set { SetValue(BackgroundPressedProperty, value); }
        }

        public Brush MouseOverBackground
        {
            get { return (Brush)GetValue(MouseOverBackgroundProperty); }
            set { SetValue(MouseOverBackgroundProperty, value); }
        }

        public Brush MouseOverForeground
        {
            get { return (Brush)GetValue(MouseOverForegroundProperty); }
            set { SetValue(MouseOverForegroundProperty, value); }
        }

        public Brush Download
        {
            get { return (Brush)GetValue(DownloadProperty); }
            set { SetValue(DownloadProperty, value); }
        }

        public Brush DownloadPressed
        {
            get { return (Brush)GetValue(DownloadPressedProperty); }
            set { SetValue(DownloadPressedProperty, value); }
        }
    }

    public partial class HsCheckBox : CheckBox
    {
    }

    public partial class HsRadioButton : RadioButton
    {
    }

    public partial class HsToggleButton : ToggleButton
    {
    }

    public partial class HsTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.Register(nameof(Watermark), typeof(string), typeof(HsTextBox));

        public static readonly DependencyProperty LabelContentProperty =
            DependencyProperty.Register(nameof(LabelContent), typeof(object), typeof(HsTextBox));

        /// <summary>Hint shown while the box is empty.</summary>
        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        /// <summary>Caption shown in front of the box.</summary>
        public object LabelContent
        {
            get { return GetValue(LabelContentProperty); }
            set { SetValue(LabelContentProperty, value); }
        }
    }

    public partial class HsContextMenu : ContextMenu
    {
        public static readonly DependencyProperty IsPolygonVisibleProperty =
            DependencyProperty.Register(nameof(IsPolygonVisible), typeof(Visibility), typeof(HsContextMenu), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register(nameof(CornerRadius), typeof(CornerRadius), typeof(HsContextMenu));

        /// <summary>Visibility of the pointer triangle drawn towards the placement target.</summary>
        public Visibility IsPolygonVisible
        {
            get { return (Visibility)GetValue(IsPolygonVisibleProperty); }
            set { SetValue(IsPolygonVisibleProperty, value); }
        }

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
    }

    public partial class HsTabControl : TabControl
    {
    }

    public partial class HsTreeView : TreeView
    {
    }

    public partial class HsAccordion : ListBox
    {
    }

    public partial class HsListBox : ListBox
    {
        public static readonly DependencyProperty IsPopupProperty =
            DependencyProperty.Register(nameof(IsPopup), typeof(bool), typeof(HsListBox));

        /// <summary>true: the list is shown as the drop-down of another control.</summary>
        public bool IsPopup
        {
            get { return (bool)GetValue(IsPopupProperty); }
            set { SetValue(IsPopupProperty, value); }
        }
    }

    public partial class HsProgressRing : Control
    {
        public static readonly DependencyProperty IsActiveProperty =
            DependencyProperty.Register(nameof(IsActive), typeof(bool), typeof(HsProgressRing),
                new PropertyMetadata(false, (d, e) => ((HsProgressRing)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed));

        public HsProgressRing()
        {
            Visibility = Visibility.Collapsed;
        }

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }
    }
}
