using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace QUABERIX.Common.Controls
{
    /// <summary>
    /// 带关闭按钮的TabItem，点击关闭按钮时引发CloseItemEvent
    /// </summary>
    [TemplatePart(Name = "PART_CloseButton", Type = typeof(ButtonBase))]
    public class QuaberixClosableTabItem : TabItem
    {
        /// <summary>
        /// 关闭标签事件，冒泡到所在的TabControl及其上层元素
        /// </summary>
        public static readonly RoutedEvent CloseItemEvent =
            EventManager.RegisterRoutedEvent("CloseItem", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(QuaberixClosableTabItem));

        private ButtonBase _closeButton;

        static QuaberixClosableTabItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixClosableTabItem), new FrameworkPropertyMetadata(typeof(QuaberixClosableTabItem)));
        }

        public event RoutedEventHandler CloseItem
        {
            add { AddHandler(CloseItemEvent, value); }
            remove { RemoveHandler(CloseItemEvent, value); }
        }

        public override void OnApplyTemplate()
        {
            if (_closeButton != null)
            {
                _closeButton.Click -= CloseButton_Click;
            }
            base.OnApplyTemplate();
            _closeButton = GetTemplateChild("PART_CloseButton") as ButtonBase;
            if (_closeButton != null)
            {
                _closeButton.Click += CloseButton_Click;
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The tab itself is the source, so handlers read it from OriginalSource.
            RaiseEvent(new RoutedEventArgs(CloseItemEvent, this));
        }
    }
}
