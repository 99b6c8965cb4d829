namespace QUABERIX.Core.LayoutManager
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using HSUCF.WPF.Controls;

    /// <summary>
    /// 工具箱窗口：列出工具箱数据中的元素，拖到布局面板上创建
    /// </summary>
    public class ToolBox : Window
    {
        public ToolBox(LayoutPanel panel)
        {
            Width = 300;
            Height = 400;
            WindowStyle = WindowStyle.ToolWindow;
            ShowInTaskbar = false;

            var tree = new TreeView();
            foreach (var group in panel.DataService.SelectToolBox())
            {
                var node = new TreeViewItem { Header = group.Name, IsExpanded = true };
                if (group.Items != null)
                {
                    foreach (var item in group.Items)
                    {
                        node.Items.Add(new TreeViewItem { Header = item.Title, Tag = item });
                    }
                }
                tree.Items.Add(node);
            }
            tree.PreviewMouseMove += (s, e) =>
            {
                if (e.LeftButton != MouseButtonState.Pressed)
                {
                    return;
                }
                var source = e.OriginalSource as DependencyObject;
                var node = source == null ? null : source.TryFindParent<TreeViewItem>();
                var item = node == null ? null : node.Tag as ElementItem;
                if (item != null)
                {
                    DragDrop.DoDragDrop(tree, new DataObject(typeof(ElementItem), item), DragDropEffects.Copy);
                }
            };
            Content = tree;
        }

        /// <summary>
        /// 展开（固定）的工具箱在面板隐藏时不关闭
        /// </summary>
        public bool IsExpandedWindow { get; set; }
    }
}
