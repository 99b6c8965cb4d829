/*
 * Turns drops on the panel into new elements. The constructor hooks the panel's Drop event and
 * runs OnDrop inside a LayoutPanelCommand, and OnDrop hands a positioned ElementItem to the
 * panel's LayoutService.
 */
namespace QUABERIX.Core.LayoutManager
{
    using System;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Manages drop events
    /// </summary>
    public class DropService
    {
        protected LayoutPanel _panel;

        public DropService(LayoutPanel panel)
        {
            _panel = panel;
            _panel.Drop += (a,e) => {

                this.CreateCommand((s, e2) => {
                    OnDrop(e);
                }).Execute(e);
            };
        }

        protected virtual LayoutPanelCommand<LayoutPanel> CreateCommand(Action<LayoutPanel, object> action)
        {
            return new LayoutPanelCommand<LayoutPanel>(_panel, action);
        }

        /// <summary>
        /// Creates the dropped element at the mouse position
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnDrop(DragEventArgs e)
        {
            ElementItem item = e.Data.GetData(typeof(ElementItem)) as ElementItem;
            if (null == item) return;
            if (null == _panel.LayoutService) return;

            // The position is relative to the panel, so the item's Left and Top are panel
            // coordinates.
            Point currPos = Mouse.GetPosition(_panel);
            item.Left = currPos.X;
            item.Top = currPos.Y;

            _panel.LayoutService.CreateElement.Execute(item);
            // Only a drop that actually creates an element is marked handled; the early returns
            // leave Handled false.
            e.Handled = true;
        }
    }
}
