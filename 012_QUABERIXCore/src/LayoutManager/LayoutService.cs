/*
 * Loads, saves and creates layout elements on a LayoutPanel, exposing each action as an ICommand
 * whose argument is the item or the file path. Saving converts each LayoutElement child to an
 * ElementItem and passes them, with the path, to the panel's DataService. Loading clears the
 * panel, asks DataService for the items stored at a path and rebuilds them locked. Every newly
 * added element is brought to the front by SetZIndex, which must run after the element is in
 * Children.
 */
using HSUCF.WPF.Controls;

namespace QUABERIX.Core.LayoutManager
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Helps manage the loading, saving, and creating of elements
    /// </summary>
    public class LayoutService
    {
        protected LayoutPanel _panel;

        public LayoutService(LayoutPanel panel)
        {
            _panel = panel;
        }

        /// <summary>
        /// Saves the content to a file
        /// </summary>
        /// <param name="filePath"></param>
        protected virtual bool Save(string filePath)
        {
            if (null == _panel || null == _panel.DataService) return false;

            TemplateInfo info = new TemplateInfo();
            List<ElementItem> items = new List<ElementItem>();

            // Children that are not LayoutElement are left out of the saved template.
            foreach (var item in _panel.Children)
            {
                var currElement = item as LayoutElement;
                if (null != currElement)
                {
                    ElementItem linfo = WPFHelper.CreateLayoutInfo(currElement);
                    items.Add(linfo);
                }
            }

            info.ElementItems = items;
            info.TemplateName = filePath;

            // A successful save locks the panel, which stops MouseServiceBase from passing on
            // mouse input.
            if (_panel.DataService.Save(info))
            {
                _panel.IsLocked = true;
            }

            return true;
        }

        /// <summary>
        /// Creates a new element
        /// </summary>
        /// <param name="item"></param>
        protected virtual bool CreateElementCore(ElementItem item)
        {
            // Unlike loading, no parent panel is passed here, and the new element takes the
            // panel's current lock state.
            LayoutElement iuElement = WPFHelper.CreateLayoutElement(item, null);

            if (null == iuElement)
                return false;

            iuElement.IsLocked = _panel.IsLocked;
            _panel.Children.Add((UIElement)iuElement);

            SetZIndex((UIElement)iuElement, true);

            return true;
        }

        protected virtual bool LoadLayoutCore(string filePath)
        {
            // The panel is cleared before the DataService check, so a missing DataService still
            // leaves it empty.
            if(null != _panel)
                _panel.Children.Clear();

            if (null == _panel || null == _panel.DataService) return false;

            IList<ElementItem> items = _panel.DataService.Select(filePath);
            if (null == items)
                return false;

            _panel.IsLocked = true;
            foreach (var item in items)
            {
                LayoutElement iuElement = WPFHelper.CreateLayoutElement(item, _panel);

                // Returns false at the first item that fails to build, leaving the elements added
                // so far on the panel.
                if (null == iuElement)
                    return false;

                iuElement.IsLocked = true;
                _panel.Children.Add((UIElement)iuElement);

                SetZIndex((UIElement)iuElement, true);
            }

            return true;
        }

        private void SetZIndex(UIElement element, bool increase)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (!_panel.Children.Contains(element))
            {
                throw new ArgumentException("Element must be in collection to get z-index.", "element");
            }

            // With increase, x becomes the count of non-collapsed children minus one, which is the
            // top z-index; otherwise it is 0, the bottom.
            int x;
            if (increase)
            {
                x = -1;

                foreach (UIElement other in _panel.Children)
                {
                    // do not consider collapsed elements
                    if (other.Visibility != Visibility.Collapsed)
                    {
                        x++;
                    }
                }
            }
            else
            {
                x = 0;
            }
            // Example: three visible children A, B, C at z 0, 1, 2; raising A gives x 2 and shift
            // -1, so B and C drop to 0 and 1 and A takes 2.
            int shift = (x == 0) ? 1 : -1;
            int oldZIndex = Panel.GetZIndex(element);
            foreach (UIElement other in _panel.Children)
            {
                if (other == element)
                {
                    Panel.SetZIndex(element, x);
                }
                else
                {
                    int index = Panel.GetZIndex(other);
                    if ((increase && (oldZIndex < index)) || (!increase && (index < oldZIndex)))
                    {
                        Panel.SetZIndex(other, index + shift);
                    }
                }
            }
        }

        protected virtual LayoutPanelCommand<LayoutPanel> CreateCommand(Action<LayoutPanel, object> action)
        {
            return new LayoutPanelCommand<LayoutPanel>(_panel, action);
        }

        /// <summary>
        /// Each access builds a new command; arguments that are not ElementItem are ignored.
        /// </summary>
        public System.Windows.Input.ICommand CreateElement
        {
            get
            {
                return CreateCommand((s, e) =>
                    {
                        if (null == e)
                            return;
                        
                        if (!(e is ElementItem)) return;

                        this.CreateElementCore(e as ElementItem);
                    });
            }
        }

        public System.Windows.Input.ICommand LoadLayout
        {
            get
            {
                return CreateCommand((s, e) =>
                    {
                        if (null == e)
                            return;

                        // Any non-null argument becomes a path through ToString, and the ?? covers
                        // a ToString that returns null.
                        this.LoadLayoutCore(e.ToString() ?? "");

                    });
            }
        }

        public System.Windows.Input.ICommand SaveLayout
        {
            get
            {
                return CreateCommand((s, e) =>
                    {
                        if (null == e) return;

                        // Uses the same path rule as LoadLayout.
                        this.Save(e.ToString() ?? "");
                    });
            }
        }
    }
}
