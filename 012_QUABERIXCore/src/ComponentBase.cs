/*
 * Base control for components: it turns WPF lifecycle notifications into its own Direct routed
 * events and finds its nearest ancestor component. Visibility changes drive the IsActived
 * property, whose setter raises ComponentActived or ComponentDeactived. The first Loaded raises
 * ComponentOpened once. After OnApplyTemplate has looked up the template's ContentPresenter and
 * the parent component, LayoutUpdated is watched until the presenter has a visual child; then
 * IsComponentContentInitialized is set and ComponentContentInitialized is raised.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using QUABERIX.Core.LayoutManager;

namespace QUABERIX.Core
{
    /// <summary>
    /// 组件基类，所有支持组件化的模块都需继承该类
    /// </summary>
    public class ComponentBase : LayoutElement
    {
        /// <summary>
        /// Template part named ContentPresenter. It stays null when the template has no such part,
        /// and the layout handler then detaches without raising the content event.
        /// </summary>
        private ContentPresenter m_presenter;
        /// <summary>
        /// Set at the end of OnApplyTemplate; until then LayoutUpdated calls are ignored because
        /// m_presenter has not been looked up yet.
        /// </summary>
        private bool m_templateApplied;
        /// <summary>
        /// Keeps ComponentOpened to the first Loaded only, although Loaded can fire again when the
        /// control is removed from the tree and added back.
        /// </summary>
        private bool m_openedFired;
        /// <summary>
        /// 获取或设置父组件对象
        /// </summary>
        public ComponentBase ParentComponent
        {
            get;
            // Assigned by FindParentComponent during OnApplyTemplate. If no ancestor is a
            // ComponentBase, it keeps its earlier value, which is null for a new instance.
            internal set;
        }

        /// <summary>
        /// 激活状态依赖属性
        /// </summary>
        public static readonly DependencyProperty IsActivedProperty =
            DependencyProperty.Register("IsActived", typeof(bool), typeof(ComponentBase), new PropertyMetadata(false));

        #region IsActived 激活状态属性
        /// <summary>
        /// 激活状态属性
        /// </summary>
        public bool IsActived
        {
            get
            {
                return (bool)this.GetValue(ComponentBase.IsActivedProperty);
            }
            set
            {
                this.SetValue(ComponentBase.IsActivedProperty, value);

                // One of the two events fires on every assignment through this property, even when
                // the value does not change. It fires after the new value is stored, so handlers
                // read it. Setting IsActivedProperty directly with SetValue raises neither event.
                if (value)
                {
                    this.OnComponentActived(new RoutedEventArgs());
                }
                else
                {
                    this.OnComponentDeactived(new RoutedEventArgs());
                }
            }
        }
        #endregion

        /// <summary>
        /// Set to true by OnComponentContentInitialized; the public setter lets other code change
        /// it without raising any event.
        /// </summary>
        private bool m_initializeComplete;
        /// <summary>
        /// 组件内容控件初始化完成标示
        /// </summary>
        public bool IsComponentContentInitialized { get { return m_initializeComplete; } set { m_initializeComplete = value; } }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ComponentBase()
            : base()
        {
            this.Loaded += new RoutedEventHandler(ComponentBase_Loaded);
            this.IsVisibleChanged += (a, b) =>
                {
                    // NewValue is a boxed bool, so Equals(true) compares the value: becoming
                    // visible activates the component and becoming hidden deactivates it.
                    if (b.NewValue.Equals(true))
                    {
                        this.IsActived = true;
                    }
                    else
                    {
                        this.IsActived = false;
                    }
                };

            // LayoutUpdated fires after every layout pass, so its handler removes itself once the
            // content is ready or no presenter exists.
            this.LayoutUpdated += new EventHandler(ComponentBase_LayoutUpdated);
        }

        private void ComponentBase_Unloaded(object a, RoutedEventArgs b)
        {
            this.IsActived = false;
        }

        /// <summary>
        /// 应用模板时调用
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The cast yields null when the template has no part of that name or the part is not a
            // ContentPresenter.
            m_presenter = this.GetTemplateChild("ContentPresenter") as ContentPresenter;
            FindParentComponent(this);

            // Set last, so LayoutUpdated starts checking the presenter only after it has been
            // looked up.
            m_templateApplied = true;
        }

        private void ComponentBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (m_openedFired)
            {
                return;
            }
            
            m_openedFired = true;
            this.OnComponentOpened(new RoutedEventArgs());
        }

        private void ComponentBase_LayoutUpdated(object sender, EventArgs e)
        {
            if (!m_templateApplied)
            {
                return;
            }
            
            if (m_presenter == null)
            {
                // Without a presenter there is nothing to wait for, so the handler stops listening
                // and ComponentContentInitialized is not raised from here.
                this.LayoutUpdated -= ComponentBase_LayoutUpdated;
                return;
            }

            // The content counts as initialized once the presenter has at least one visual child.
            // Until then the handler stays attached and checks again after the next layout pass.
            if (VisualTreeHelper.GetChildrenCount(m_presenter) > 0)
            {
                this.OnComponentContentInitialized(new RoutedEventArgs());
                this.LayoutUpdated -= ComponentBase_LayoutUpdated;
            }
        }

        private void FindParentComponent(DependencyObject dependencyObject)
        {
            var parent = VisualTreeHelper.GetParent(dependencyObject);
            // At the visual root GetParent returns null, and the recursion ends without touching
            // ParentComponent.
            if (parent != null)
            {
                // Only the first ComponentBase found going upward is used; elements in between
                // that are not components are skipped by recursing on their parent.
                if (parent is ComponentBase)
                {
                    var component = parent as ComponentBase;
                    this.ParentComponent = component;
                    return;
                }

                FindParentComponent(parent);
            }
        }

        #region ComponentOpened 组件打开结束事件
        /// <summary>
        /// Occurs when the component has been opened.
        /// </summary>
        [Description("组件打开结束事件")]
        public event RoutedEventHandler ComponentOpened
        {
            add
            {
                this.AddHandler(ComponentBase.ComponentOpenedEvent, value);
            }

            remove
            {
                this.RemoveHandler(ComponentBase.ComponentOpenedEvent, value);
            }
        }

        /// <summary>
        /// Raises the ComponentOpened event.
        /// </summary>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnComponentOpened(RoutedEventArgs e)
        {
            // The args are stamped with the event and with this component as source before
            // raising. Because the event uses Direct routing, only handlers attached to this
            // component receive it.
            e.RoutedEvent = ComponentBase.ComponentOpenedEvent;
            e.Source = this;
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Registers the ComponentOpened RoutedEvent
        /// </summary>
        public static readonly RoutedEvent ComponentOpenedEvent =
            EventManager.RegisterRoutedEvent("ComponentOpened", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(ComponentBase));
        #endregion

        #region ComponentActived 组件激活事件
        /// <summary>
        /// Occurs when the component is activated.
        /// </summary>
        [Description("组件激活事件")]
        public event RoutedEventHandler ComponentActived
        {
            add
            {
                this.AddHandler(ComponentBase.ComponentActivedEvent, value);
            }

            remove
            {
                this.RemoveHandler(ComponentBase.ComponentActivedEvent, value);
            }
        }

        /// <summary>
        /// Raises the ComponentActived event.
        /// </summary>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnComponentActived(RoutedEventArgs e)
        {
            // Raised from the IsActived setter when it is assigned true. Like the other component
            // events it uses Direct routing, so ancestor components are not notified.
            e.RoutedEvent = ComponentBase.ComponentActivedEvent;
            e.Source = this;
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Registers the ComponentActived RoutedEvent
        /// </summary>
        public static readonly RoutedEvent ComponentActivedEvent =
            EventManager.RegisterRoutedEvent("ComponentActived", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(ComponentBase));
        #endregion

        #region ComponentDeactived 组件切出事件（从激活切出到未激活）
        /// <summary>
        /// Occurs when the component is deactivated.
        /// </summary>
        [Description("组件切出事件（从激活切出到未激活）")]
        public event RoutedEventHandler ComponentDeactived
        {
            add
            {
                this.AddHandler(ComponentBase.ComponentDeactivedEvent, value);
            }

            remove
            {
                this.RemoveHandler(ComponentBase.ComponentDeactivedEvent, value);
            }
        }

        /// <summary>
        /// Raises the ComponentDeactived event.
        /// </summary>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnComponentDeactived(RoutedEventArgs e)
        {
            // Raised from the IsActived setter when it is assigned false, which includes the
            // component becoming hidden.
            e.RoutedEvent = ComponentBase.ComponentDeactivedEvent;
            e.Source = this;
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Registers the ComponentDeactived RoutedEvent
        /// </summary>
        public static readonly RoutedEvent ComponentDeactivedEvent =
            EventManager.RegisterRoutedEvent("ComponentDeactived", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(ComponentBase));
        #endregion

        #region ComponentInitialized 组件初始化完成事件
        /// <summary>
        /// Occurs when the component has been initialized.
        /// </summary>
        [Description("组件初始化完成事件")]
        public event RoutedEventHandler ComponentInitialized
        {
            add
            {
                this.AddHandler(ComponentBase.ComponentInitializedEvent, value);
            }

            remove
            {
                this.RemoveHandler(ComponentBase.ComponentInitializedEvent, value);
            }
        }

        /// <summary>
        /// Raises the ComponentInitialized event.
        /// </summary>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnComponentInitialized(RoutedEventArgs e)
        {
            e.RoutedEvent = ComponentBase.ComponentInitializedEvent;
            e.Source = this;
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Registers the ComponentInitialized RoutedEvent
        /// </summary>
        public static readonly RoutedEvent ComponentInitializedEvent =
            EventManager.RegisterRoutedEvent("ComponentInitialized", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(ComponentBase));
        #endregion

        #region ComponentContentInitialized 组件Content初始化完成事件
        /// <summary>
        /// Occurs when the component content has been initialized.
        /// </summary>
        [Description("组件Content初始化完成事件")]
        public event RoutedEventHandler ComponentContentInitialized
        {
            add
            {
                this.AddHandler(ComponentBase.ComponentContentInitializedEvent, value);
            }

            remove
            {
                this.RemoveHandler(ComponentBase.ComponentContentInitializedEvent, value);
            }
        }

        /// <summary>
        /// Raises the ComponentContentInitialized event.
        /// </summary>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnComponentContentInitialized(RoutedEventArgs e)
        {
            // The flag is set before raising, so handlers, and any code checking it later, see the
            // content as initialized.
            this.IsComponentContentInitialized = true;
            e.RoutedEvent = ComponentBase.ComponentContentInitializedEvent;
            e.Source = this;
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Registers the ComponentContentInitialized RoutedEvent
        /// </summary>
        public static readonly RoutedEvent ComponentContentInitializedEvent =
            EventManager.RegisterRoutedEvent("ComponentContentInitialized", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(ComponentBase));
        #endregion
    }
}
