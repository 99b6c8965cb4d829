/*
 * Implements a WPF content control that serves as a window inside a LayoutPanel, with dependency
 * properties for its title bar, selection, size and window grouping. When the template is applied,
 * it takes its popup part and loads group settings from the enclosing panel's data service.
 * Picking a group then recolours the title bar and border. The commands and the Publish, Register
 * and GetObject helpers each look for the nearest LayoutPanel ancestor when they run and do
 * nothing, or return defaults, when there is none. A dictionary-backed property bag, keyed by
 * property names taken from lambda expressions, raises PropertyChanged only when a stored value
 * changes.
 */
using HSUCF.WPF.Core;
using QUABERIX.Core.LayoutManager.MvxCommon;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using System.Reflection;
using QUABERIX.Core.ShellManager;
using System.Windows.Media.Animation;

namespace QUABERIX.Core.LayoutManager
{
    /// <summary>
    /// 基础框架元素
    /// </summary>
    public class LayoutElement : ContentControl, ILayoutElement, INotifyPropertyChanged
    {
        #region 字段
        /// <summary>
        /// Template part set in OnApplyTemplate. GroupClickCommand and the outside-click handler
        /// both use it, so they depend on the template having been applied first.
        /// </summary>
        private Popup popup;
        // Using a DependencyProperty as the backing store for Title.  This enables animation, styling, binding, etc...
        /// <summary>
        /// 标题栏依赖属性
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(LayoutElement), new UIPropertyMetadata("LayoutElement"));

        /// <summary>
        /// 是否显示标题栏依赖属性
        /// </summary>
        public static readonly DependencyProperty IsLockedProperty =
            DependencyProperty.Register("IsLocked", typeof(bool), typeof(LayoutElement), new UIPropertyMetadata(true));


        /// <summary>
        /// 标题栏高度依赖属性
        /// </summary>
        public static readonly DependencyProperty TitleBarHeightProperty =
            DependencyProperty.Register("TitleBarHeight", typeof(double), typeof(LayoutElement), new UIPropertyMetadata(25.0));

        /// <summary>
        /// 标题栏背景依赖属性
        /// </summary>
        public static readonly DependencyProperty TitleBarBackgroundProperty =
            DependencyProperty.Register("TitleBarBackground", typeof(System.Windows.Media.Brush), typeof(LayoutElement), new UIPropertyMetadata(null));

        /// <summary>
        /// 选中依赖属性
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(LayoutElement), new UIPropertyMetadata(false));

        /// <summary>
        /// 最小值依赖属性
        /// </summary>
        public static readonly DependencyProperty MinSizeProperty =
            DependencyProperty.Register("MinSize", typeof(Size), typeof(LayoutElement), new UIPropertyMetadata(new Size(20, 20)));

        /// <summary>
        /// 最大值依赖属性
        /// </summary>
        public static readonly DependencyProperty MaxSizeProperty =
            DependencyProperty.Register("MaxSize", typeof(Size), typeof(LayoutElement), new UIPropertyMetadata(new Size(0, 0)));

        // 窗口属性 标题前景色，背景色，标题栏背景色
        private string _titleForeground;
        /// <summary>
        /// These colour strings are stored as plain text and are never turned into the Brush
        /// dependency properties. TitleBarBackgroundStr is separate from TitleBarBackground.
        /// </summary>
        private string _titleBackground;
        private string _titleBarBackground;
        #endregion

        #region 公共属性
        /// <summary>
        /// 获取或设置窗口标题
        /// </summary>
        [Description("获取或设置窗口标题")]
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }


        /// <summary>
        /// 获取或设置是否显示窗口标题栏
        /// </summary>
        [Description("获取或设置是否显示窗口标题栏")]
        public bool IsLocked
        {
            get { return (bool)GetValue(IsLockedProperty); }
            set { SetValue(IsLockedProperty, value); }
        }

        /// <summary>
        /// 获取或设置标题栏高度
        /// </summary>
        [Description("获取或设置标题栏高度")]
        public double TitleBarHeight
        {
            get { return (double)GetValue(TitleBarHeightProperty); }
            set { SetValue(TitleBarHeightProperty, value); }
        }

        /// <summary>
        /// 获取或设置标题栏背景色
        /// </summary>
        [Description("获取或设置标题栏背景色")]
        public System.Windows.Media.Brush TitleBarBackground
        {
            get { return (System.Windows.Media.Brush)GetValue(TitleBarBackgroundProperty); }
            set { SetValue(TitleBarBackgroundProperty, value); }
        }



        /// <summary>
        /// 是否选中
        /// </summary>
        [Description("是否选中")]
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// 设置最小值
        /// </summary>
        [Description("设置最小值")]
        public System.Windows.Size MinSize
        {
            get { return (System.Windows.Size)GetValue(MinSizeProperty); }
            set { SetValue(MinSizeProperty, value); }
        }

        /// <summary>
        /// 设置最大值
        /// </summary>
        [Description("设置最小值")]
        public System.Windows.Size MaxSize
        {
            get { return (System.Windows.Size)GetValue(MaxSizeProperty); }
            set { SetValue(MaxSizeProperty, value); }

        }

        /// <summary>
        /// 标题前景色颜色
        /// </summary>
        internal string TitleForeground
        {
            get { return _titleForeground; }
            set { _titleForeground = value; }
        }

        /// <summary>
        /// 标题背景颜色
        /// </summary>
        internal string TitleBackground
        {
            get { return _titleBackground; }
            set { _titleBackground = value; }
        }

        /// <summary>
        /// 标题栏背景颜色
        /// </summary>
        internal string TitleBarBackgroundStr
        {
            get { return _titleBarBackground; }
            set { _titleBarBackground = value; }
        }

        /// <summary>
        /// popup控件是否打开
        /// </summary>
        [Description("设置最小值")]
        public bool IsPopupOpen
        {
            // Set to true by GroupClickCommand and back to false by the outside-click handler.
            get { return (bool)GetValue(IsPopupOpenProperty); }
            set { SetValue(IsPopupOpenProperty, value); }
        }

        /// <summary>
        /// 窗口分组集合
        /// </summary>
        [Description("设置最小值")]
        public IList<GroupSetting> GroupItemSource
        {
            // Stays at its null default until OnApplyTemplate finds an enclosing LayoutPanel and
            // loads its group settings.
            get { return (IList<GroupSetting>)GetValue(GroupItemSourceProperty); }
            set { SetValue(GroupItemSourceProperty, value); }
        }

        /// <summary>
        /// 窗口分组ID
        /// </summary>
        [Description("设置最小值")]
        public int GroupID
        {
            // Starts at 1 and changes only when GroupItemClickCommand applies a group setting.
            get { return (int)GetValue(GroupIDProperty); }
            set { SetValue(GroupIDProperty, value); }
        }

        /// <summary>
        /// 创建该元素的动态库名称、动态库路径与类型全称，保存布局时写入布局文件
        /// </summary>
        public string DllName { get; set; }
        public string DirPath { get; set; }
        public string TypeFullName { get; set; }
        #endregion

        #region 构造方法
        /// <summary>
        /// 注册默认样式
        /// </summary>
        static LayoutElement()
        {
            // Makes WPF use the theme style keyed by LayoutElement, which supplies the template
            // holding the popup part.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LayoutElement), new FrameworkPropertyMetadata(typeof(LayoutElement)));
        }

        /// <summary>
        /// 初始化一个基础框架元素的实例
        /// </summary>
        public LayoutElement()
        {
            // The dictionary is created before any early return, so the property bag works even
            // when the theme resources below are missing.
            dict = new Dictionary<string, object>();
            var res1 = Application.Current.TryFindResource(ResourceShellKeys.FormBorderBrush);
            if (res1 == null)
            {
                // Returning here also skips the title-bar lookup. A missing border resource
                // therefore leaves TitleBarBackground at its null default even when the title
                // resource exists.
                return;
            }
            this.BorderBrush = (Brush)res1;

            var res2 = Application.Current.TryFindResource(ResourceShellKeys.FormTitleBackgroundBrush);
            if (res2 != null)
            {
                // Applied only when the resource is found; otherwise the null default remains.
                TitleBarBackground = (Brush)res2;
            }
        }


        /// <summary>
        /// 应用控件模板时执行逻辑
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The as-cast leaves popup null when the template has no part under that name.
            popup = this.GetTemplateChild(ClassMembers.PopupMembers) as Popup;

            // The panel is found only if the element is already in the visual tree when the
            // template is applied. The group list is loaded once here and is not refreshed
            // afterwards.
            LayoutPanel panel = this.FindVisualParent<LayoutPanel>();
            if (panel == null)
            {
                return;
            }

            //从布局控件上获取分组配置对象集合
            GroupItemSource = panel.DataService.SelectGroupSetting();

        }
        #endregion

        #region 私有函数

        private void popup_PreviewMouseDownOutsideCapturedElement(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Releasing capture, closing the popup and removing this handler undo the three steps
            // in GroupClickCommand. A new delegate with the same target and method compares equal,
            // so the removal matches the handler that was added.
            this.popup.ReleaseMouseCapture();
            this.IsPopupOpen = false;
            Mouse.RemovePreviewMouseDownOutsideCapturedElementHandler(this.popup, new MouseButtonEventHandler(popup_PreviewMouseDownOutsideCapturedElement));
        }
        #endregion

        #region ILayoutElement 成员

        /// <summary>
        /// Explicit interface implementation that forwards to Control.BorderBrush, so both names
        /// read and write the same value.
        /// </summary>
        Brush ILayoutElement.BorderBrush
        {
            get
            {
                return (Brush)this.BorderBrush;
            }
            set
            {
                this.BorderBrush = value;
            }
        }



        #endregion

        #region 重载方法
        /// <summary>
        /// popup控件是否打开
        /// </summary>
        public static readonly DependencyProperty IsPopupOpenProperty = DependencyProperty.Register(ClassMembers.IsPopupOpen, typeof(bool), typeof(LayoutElement), new UIPropertyMetadata(false));

        /// <summary>
        /// 窗口分组集合依赖属性
        /// </summary>
        public static readonly DependencyProperty GroupItemSourceProperty = DependencyProperty.Register(ClassMembers.GroupItemSource, typeof(IList<GroupSetting>), typeof(LayoutElement), new UIPropertyMetadata(null));

        /// <summary>
        /// 窗口分组ID体依赖属性
        /// </summary>
        public static readonly DependencyProperty GroupIDProperty = DependencyProperty.Register(ClassMembers.GroupID, typeof(int), typeof(LayoutElement), new UIPropertyMetadata(1));
        #endregion

        #region Command
        /// <summary>
        /// 关闭窗口命令
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                // Each read of CloseCommand builds a new command. Its parameter must be the
                // LayoutElement to close, and that element must have a non-null logical parent.
                return new RelayCommand<object>(obj => 
                {
                    if (obj == null)
                    {
                        return;
                    }
                    LayoutElement element = obj as LayoutElement;
                    if (element == null)
                    {
                        return;
                    }

                    if (element.Parent == null)
                    {
                        return;
                    }
                    // The panel is searched for from this element, not from the parameter. The
                    // element is removed only if it is a direct child of that panel.
                    LayoutPanel panel = this.FindVisualParent<LayoutPanel>();
                    if (panel == null)
                    {
                        return;
                    }
                    // The cast succeeds only when the LayoutPanel instance is a Canvas, whose
                    // Children collection holds the windows.
                    Canvas childPanel = panel as Canvas;
                    if (childPanel == null)
                    {
                        return;
                    }

                    // The Contains check makes closing an element that was already removed a
                    // no-op.
                    if (childPanel.Children.Contains
                        (element))
                    {
                        childPanel.Children.Remove(element);
                    }
                });
            }
        }


        /// <summary>
        /// 发布全局消息
        /// </summary>
        public ICommand PublishCommand
        {
            get
            {
                // CreateCommand captures whichever LayoutPanel is an ancestor at the moment this
                // getter is read.
                return CreateCommand((s, e) =>
                {
                    if (s == null || e == null)
                    {
                        return;
                    }

                    LayoutElement element = s as LayoutElement;
                    if (element == null)
                    {
                        return;
                    }

                    LayoutPanel panel = element.FindVisualParent<LayoutPanel>();
                    if (panel == null)
                    {
                        return;
                    }

                    if (panel.EventManagerService == null)
                    {
                        return;
                    }

                    // The sender published is this element, while the panel was found from the
                    // first argument. The second argument is passed on as the message.
                    panel.EventManagerService.Publish(this, e);

                });
            }
        }

        /// <summary>
        /// 打开窗口分组选择弹出框
        /// </summary>
        public ICommand GroupClickCommand
        {
            get
            {
                return new RelayCommand<object>(obj =>
                {
                    // The guard stops a second mouse capture and a duplicate outside-click handler
                    // while the popup is already open.
                    if (!this.IsPopupOpen)
                    {
                        this.IsPopupOpen = true;
                        // Capturing the mouse on the popup is what makes a mouse-down elsewhere
                        // raise the preview event that closes it.
                        this.popup.CaptureMouse();
                        Mouse.AddPreviewMouseDownOutsideCapturedElementHandler(this.popup, new MouseButtonEventHandler(popup_PreviewMouseDownOutsideCapturedElement));
                     }
                });

            }
        }

        /// <summary>
        /// 选择窗口分组，应用分组颜色
        /// </summary>
        public ICommand GroupItemClickCommand
        {
            get
            {
                return new RelayCommand<object>(obj =>
                {
                    if (obj == null)
                    {
                        return;
                    }
                    GroupSetting setting = obj as GroupSetting;
                    if (setting == null)
                    {
                        return;
                    }
                    // For example, choosing a setting with GroupID 3 gives both the title bar and
                    // the border that setting's Brush and sets GroupID to 3.
                    this.TitleBarBackground = setting.Brush;
                    this.BorderBrush = setting.Brush;
                    this.GroupID = setting.GroupID;
                });
            }
        }
        #endregion

        #region 分布类事件代码
        /// <summary>
        /// 创建命令绑定
        /// </summary>
        /// <param name="action">绑定命令</param>
        /// <returns></returns>
        protected virtual LayoutPanelCommand<LayoutPanel> CreateCommand(Action<object, object> action)
        {
            // The panel lookup happens when the command is created, so an element not yet in a
            // LayoutPanel passes null.
            return new LayoutPanelCommand<LayoutPanel>(this.FindVisualParent<LayoutPanel>(), action);
        }

        /// <summary>
        /// 发布消息
        /// </summary>
        /// <typeparam name="T">一个泛型方法</typeparam>
        /// <param name="message">消息对象，可以是任意对象</param>
        public virtual void Publish<T>(T message)
        {
            // Builds a command and executes it at once with this element and the message. The
            // lambda publishes the captured message, with the element as sender, and returns early
            // when either argument it receives is null.
            CreateCommand((s, e) =>
            {
                if (s == null || e == null)
                {
                    return;
                }

                LayoutElement element = s as LayoutElement;
                if (element == null)
                {
                    return;
                }

                LayoutPanel panel = element.FindVisualParent<LayoutPanel>();
                if (panel == null)
                {
                    return;
                }

                if (panel.EventManagerService == null)
                {
                    return;
                }

                panel.EventManagerService.Publish(element, message);

            }).Execute(this, message);
        }

        /// <summary>
        /// 接收消息
        /// </summary>
        /// <typeparam name="T">一个泛型方法</typeparam>
        /// <param name="message">消息对象，可以是任意对象</param>
        public virtual void Receive<T>(T message)
        {

        }

        /// <summary>
        /// 服务注册
        /// </summary>
        /// <typeparam name="T">一个泛型方法</typeparam>
        /// <param name="symbol">服务对象</param>
        protected virtual void Register<T>(T symbol)
        {
            // Registration is silently skipped when there is no enclosing panel or the panel has
            // no context.
            LayoutPanel panel = this.FindVisualParent<LayoutPanel>();
            if (panel == null)
            {
                return;
            }

            if (panel.Context == null)
            {
                return;
            }
            panel.Context.Register(symbol);
        }

        /// <summary>
        /// 获取服务
        /// </summary>
        /// <typeparam name="T">一个泛型方法</typeparam>
        /// <param name="t">标识</param>
        /// <returns>返回服务对象</returns>
        public virtual T GetObject<T>(Type t)
        {
            // Without a panel or context, the caller gets default(T): null for reference types,
            // zero for numbers.
            LayoutPanel panel = this.FindVisualParent<LayoutPanel>();
            if (panel == null)
            {
                return default(T);
            }

            if (panel.Context == null)
            {
                return default(T);
            }
            return panel.Context.GetObject<T>(t);
        }

        /// <summary>
        /// Within this class only SetValue&lt;T&gt; raises this event; changes to the dependency
        /// properties above do not.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 引发property属性变化事件
        /// </summary>
        /// <param name="propertyName">字段名</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Backing store for the property bag, keyed by the property name extracted from the
        /// lambda.
        /// </summary>
        private readonly Dictionary<string, object> dict;


        /// <summary>
        /// 获取属性expression名称
        /// </summary>
        /// <param name="expression">lambda表达式</param>
        /// <returns>返回属性标识</returns>
        private string GetPropertyName(LambdaExpression expression)
        {
            MemberExpression memberexpression;
            // A conversion node wraps the member access when the lambda's return type differs from
            // the property type. For example, a Func<object> over an int property has
            // Convert(Count) as its body, so the operand is unwrapped.
            if (expression.Body is UnaryExpression)
            {
                memberexpression = ((UnaryExpression)expression.Body).Operand as MemberExpression;
            }
            else
            {
                memberexpression = expression.Body as MemberExpression;
            }

            // Only property accesses are supported: the body, after unwrapping, must be a member
            // expression whose member is a property.
            return (memberexpression.Member as PropertyInfo).Name;
        }


        /// <summary>
        ///  设置projection属性的值，把属性的值绑定到projection字段
        /// </summary>
        /// <typeparam name="T">一个参数类型</typeparam>
        /// <param name="property">lamda表达式</param>
        /// <param name="value">值</param>
        protected void SetValue<T>(Expression<Func<T>> property, T value)
        {
            // Casting a null expression gives null, so passing null for property yields the
            // ArgumentException below.
            var lambda = (LambdaExpression)property;
            if (lambda == null)
                throw new ArgumentException("Invalid lambda expression.");

            string name = GetPropertyName(lambda);

            // Example: with nothing stored for Count, SetValue(() => Count, 5) compares 0 with 5,
            // stores 5 and raises PropertyChanged("Count"). Repeating the call raises nothing.
            // Setting 0 first also raises nothing, because it equals the default.
            if (!Equals(InternalGetValue<T>(name), value))
            {
                dict[name] = value;
                OnPropertyChanged(name);
            }
        }

        /// <summary>
        /// 取投影属性对应的值
        /// </summary>
        /// <typeparam name="T">一个参数类型</typeparam>
        /// <param name="property">lamda表达式</param>
        /// <returns>投影属性对应的值</returns>
        protected T GetValue<T>(Expression<Func<T>> property)
        {
            var lambda = (LambdaExpression)property;
            if (lambda == null)
                throw new ArgumentException("Invalid lambda expression.");

            string name = GetPropertyName(lambda);
            return InternalGetValue<T>(name);
        }

        /// <summary>
        /// 取内部投影属性值
        /// </summary>
        /// <typeparam name="T">一个参数类型</typeparam>
        /// <param name="name">字段名</param>
        /// <returns>字段的值</returns>
        private T InternalGetValue<T>(string name)
        {
            object val;
            if (dict.TryGetValue(name, out val))
                return (T)val;

            // A name that was never set reads as default(T), which cannot be told apart from an
            // explicitly stored default.
            return default(T);
        }
        #endregion 


    }
}
