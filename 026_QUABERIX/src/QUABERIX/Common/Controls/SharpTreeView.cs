using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Common.Controls
{
    /// <summary>
    /// 以单个根节点展示的树
    /// </summary>
    public class SharpTreeView : TreeView
    {
        /// <summary>
        /// 根节点，作为树的唯一顶层项
        /// </summary>
        public static readonly DependencyProperty RootProperty =
            DependencyProperty.Register("Root", typeof(object), typeof(SharpTreeView), new PropertyMetadata(null, OnRootChanged));

        public object Root
        {
            get { return GetValue(RootProperty); }
            set { SetValue(RootProperty, value); }
        }

        private static void OnRootChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tree = (SharpTreeView)d;
            tree.Items.Clear();
            if (e.NewValue != null)
            {
                tree.Items.Add(e.NewValue);
            }
        }
    }
}
