/*
 * Carries the data for an event raised once a context menu exists for a strategy tree entry: the
 * strategy item, the menu and the WPF tree view item. Each is a settable property that starts as
 * null.
 */
using HSUCF.WPF.Controls;
using System;
using System.Windows.Controls;

namespace QUABERIX.Component.BackTesting
{
    public class ContextMenuCreatedEventArgs : EventArgs
    {
        private StrategyTreeItem _strategyItem = null;
        private HsContextMenu _contextMenu = null;

        private TreeViewItem _treeViewItem = null;


        public StrategyTreeItem StrategyItem { get => _strategyItem; set => _strategyItem = value; }
        public HsContextMenu ContextMenu { get => _contextMenu; set => _contextMenu = value; }
        public TreeViewItem TreeViewItem { get => _treeViewItem; set => _treeViewItem = value; }
    }
}
