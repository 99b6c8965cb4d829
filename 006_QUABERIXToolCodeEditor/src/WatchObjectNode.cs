using System.Windows.Controls;

namespace QUABERIX.Tool.CodeEditor
{
    /// <summary>
    /// 监视树的节点：Tag holds the watched object, whose children WatchDetailWindow adds when the node is
    /// selected.
    /// </summary>
    public class WatchObjectNode : TreeViewItem
    {
        public WatchObjectNode(WatchObject watchObject)
        {
            Tag = watchObject;
            DataContext = watchObject;
        }
    }
}
