/*
 * Represents a tree node holding an arbitrary object, display text and a list of children, with
 * change notification for IsChecked and IsExpanded. Setting IsChecked pushes the value down
 * through every descendant. Search returns a pruned shallow copy of the subtree that keeps
 * matching nodes and their ancestors, and marks each returned node as expanded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HSUCF.WPF.Core;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class TreeNode : ObservableObject
    {
        private Object _object;
        private string _displayName;
        private List<TreeNode> _children;
        /// <summary>
        /// Set only by the constructor; neither IsChecked nor Search reads it.
        /// </summary>
        public Boolean IsLeafItem;
        public Object Object
        {
            get { return _object; }
            set { _object = value; }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        public List<TreeNode> Children
        {
            get { return _children; }
            set { _children = value; }
        }

        private Boolean _isChecked;
        public Boolean IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                // Recursion stops at nodes with empty lists, and each node raises its own
                // notification only after all of its descendants are updated.
                if (Children.Count > 0)
                {
                    foreach (TreeNode item in Children)
                    {
                        item.IsChecked = value;
                    }
                }

                RaisePropertyChanged(() => this.IsChecked);
            }
        }

        private Boolean _isExpanded;
        public Boolean IsExpanded
        {
            get { return _isExpanded; }
            set { _isExpanded = value; RaisePropertyChanged(() => this.IsExpanded); }
        }
        public TreeNode(Object obj, string displayName, bool _isleaf)
        {
            Object = obj;
            DisplayName = displayName;
            IsLeafItem = _isleaf;
            Children = new List<TreeNode>();
        }

        public TreeNode Search(Func<TreeNode, bool> predicate)
        {
            if (this.Children == null || this.Children.Count == 0)
            {
                if (predicate(this))
                {
                    // MemberwiseClone is shallow, so the clone shares Object and the Children list
                    // with the original; only the clone becomes expanded.
                    TreeNode node = (TreeNode)this.MemberwiseClone();
                    node.IsExpanded = true;
                    return node;
                }

                return null;
            }
            else
            {
                // Children are searched before the node itself, and null results are dropped.
                var list = this.Children.Select(i => i.Search(predicate)).Where(i => i != null).ToList();

                if (list.Any())
                {
                    // Example: root with A[x1, x2] and B[y1], where the predicate matches x2,
                    // returns root' with [A' with [x2']].
                    TreeNode node = (TreeNode)this.MemberwiseClone();
                    node.Children = list;
                    node.IsExpanded = true;
                    return node;
                }
                else if (predicate(this))
                {
                    // A matching node with no matching descendants keeps its full, shared Children
                    // list.
                    TreeNode node = (TreeNode)this.MemberwiseClone();
                    node.IsExpanded = true;
                    return node;
                }

                return null;
            }
        }
    }
}
