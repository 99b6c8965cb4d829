/*
 * Base class for mouse handling on a LayoutPanel. The constructor subscribes to the panel's size
 * change and to its preview left-button down, move and up events, and Dispose removes the same
 * four handlers. Each handler runs its hook inside a LayoutPanelCommand, casting the event args to
 * the type the hook expects. Subclasses supply the three mouse hooks and MouseHitType.
 */
namespace QUABERIX.Core.LayoutManager
{
    using System;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Manages mouse events
    /// </summary>
    public abstract class MouseServiceBase
    {
        private LayoutPanel _panel;

        public MouseServiceBase(LayoutPanel panel)
        {
            _panel = panel;
            _panel.SizeChanged += _panel_SizeChanged;
            _panel.PreviewMouseLeftButtonDown += _panel_PreviewMouseLeftButtonDown;
            _panel.PreviewMouseMove += _panel_PreviewMouseMove;
            _panel.PreviewMouseLeftButtonUp += _panel_PreviewMouseLeftButtonUp;
        }

        protected virtual void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {

        }

        /// <summary>
        /// Call this to detach from the panel; until then the panel's event subscriptions keep this
        /// object reachable.
        /// </summary>
        public void Dispose()
        {
            _panel.SizeChanged -= _panel_SizeChanged;
            _panel.PreviewMouseLeftButtonDown -= _panel_PreviewMouseLeftButtonDown;
            _panel.PreviewMouseMove -= _panel_PreviewMouseMove;
            _panel.PreviewMouseLeftButtonUp -= _panel_PreviewMouseLeftButtonUp;
        }

        private void _panel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Size changes are forwarded even while the panel is locked, unlike the mouse events.
            CreateCommand((s, e2) =>
            {
                OnSizeChanged(s, e2 as SizeChangedEventArgs);
            }).Execute(sender, e);
        }

        private void _panel_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A locked panel, as after LayoutService saves or loads, ignores mouse input; because
            // these are preview events, they fire before child elements see the input.
            if (_panel.IsLocked) return;

            CreateCommand((s, e2) =>
            {
                OnMouseLeftButtonDown(s, e2 as MouseButtonEventArgs);
            }).Execute(sender, e);
        }

        private void _panel_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (_panel.IsLocked) return;

            CreateCommand((s, e2) =>
            {
                OnMouseMove(s, e2 as MouseEventArgs);
            }).Execute(sender, e);
        }

        private void _panel_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_panel.IsLocked) return;

            CreateCommand((s, e2) =>
            {
                OnMouseLeftButtonUp(s, e2 as MouseButtonEventArgs);
            }).Execute(sender, e);
        }

        /// <summary>
        /// Unlike the other services' factories, this one accepts an action that takes the sender
        /// as object.
        /// </summary>
        protected virtual LayoutPanelCommand<LayoutPanel> CreateCommand(Action<object, object> action)
        {
            return new LayoutPanelCommand<LayoutPanel>(_panel, action);
        }

        protected abstract void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e);

        protected abstract void OnMouseMove(object sender, MouseEventArgs e);

        protected abstract void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e);

        public LayoutPanel LayoutPanel
        {
            get
            {
                return _panel;
            }
        }

        public abstract HitType MouseHitType
        {
            get;
        }
    }
}
