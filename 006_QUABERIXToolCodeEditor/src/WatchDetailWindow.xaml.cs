/*
 * Shows a watch value as a tree: the constructor installs a sample root whose child factory is
 * GetChild, and the selection handler fills a TreeViewItem with its children the first time it is
 * picked.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Tool.CodeEditor
{
	/// <summary>
	/// WatchDetailWindow.xaml 的交互逻辑
	/// </summary>
	public partial class WatchDetailWindow
	{
		/// <summary>
		/// Yields ten sample children, each with GetChild as its own factory, so the sample nests
		/// without limit.
		/// </summary>
		public IEnumerable<WatchObject> GetChild()
		{
			for (int i = 0; i < 10; i++)
			{
				yield return new WatchObject
				{
					Key = "key" + i,
					Value = "value",
					Expandable = true,
					ChildrenFactory = GetChild
				};
			}
		}
		public WatchDetailWindow()
		{
			InitializeComponent();
			SetWatchObject(new WatchObject
			{
				Key = "key",
				Value = "value",
				Expandable = true,
				ChildrenFactory = GetChild
			});
		}
		public void SetWatchObject(WatchObject wo)
		{
			Tree.Root = new WatchObjectNode(wo);
		}

		private void EventSetter_OnHandler(object sender, RoutedEventArgs e)
		{
			var ti = Tree.SelectedItem as TreeViewItem;
			// Existing items mean this node was filled before; returning keeps its children from
			// being added twice.
			if (ti == null || ti.Items.Count > 0)
				return;

			var wo = ti.Tag as WatchObject;
			if (wo == null)
				return;

			foreach (var child in wo.Children.Value)
			{
				var newTi = new TreeViewItem
				{
					DataContext = wo,
					Tag = child,
				};
				ti.Items.Add(newTi);
			}
        }
    }
}
