/*
 * A TabControl subclass that looks up its default style by its own type and generates a
 * QuaberixClosableTabItem for each item. It adds two dependency properties: an IsPopup flag that
 * is cleared after every selection change, and an AddCommand for the template to bind to. The
 * class itself never executes AddCommand.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.ComponentModel;
using HSUCF.WPF.Core;
using QUABERIX.Common.Controls;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// 自定义扩展的TabControl
    /// </summary>
    public class QuaberixHeaderPanel : TabControl
    {
        /// <summary>
        /// 布尔类型，标识是否使用Popup显示TabItem
        /// </summary>
        public static readonly DependencyProperty IsPopupProperty = DependencyProperty.Register(
            "IsPopup", typeof(bool), typeof(QuaberixHeaderPanel), new PropertyMetadata(false));

        /// <summary>
        /// 布尔类型，标识是否使用Popup显示TabItem
        /// </summary>
        public bool IsPopup
        {
            get { return (bool)GetValue(IsPopupProperty); }
            set { SetValue(IsPopupProperty, value); }
        }

        /// <summary>
        /// 静态构造函数
        /// </summary>
        static QuaberixHeaderPanel()
        {
            // Without this override the control keeps TabControl's style; with it, WPF looks for a
            // style keyed by this type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixHeaderPanel), new FrameworkPropertyMetadata(typeof(QuaberixHeaderPanel)));
        }

        #region 重写方法

        /// <summary>
        /// 重写：重写基类的方法，返回一个IuvClosableTabItem对象
        /// </summary>
        /// <returns>返回一个IuvClosableTabItem对象</returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Every tab is a closable item, and its close routed event is the one
            // QuaberixStrategyHeaderPanel handles.
            return new QuaberixClosableTabItem();
        }

        /// <summary>
        /// 重写：选中项发生变化时，关闭Popup
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            // The flag is cleared after the base class raises SelectionChanged, so it is false
            // after any new selection, including one set in code.
            IsPopup = false;
     
        }
        public static readonly DependencyProperty AddCommandProperty =
    DependencyProperty.Register("AddCommand", typeof(ICommand), typeof(QuaberixHeaderPanel));

        public ICommand AddCommand
        {
            get { return (ICommand)this.GetValue(AddCommandProperty); }
            set { this.SetValue(AddCommandProperty, value); }
        }

        #endregion
    }
}
