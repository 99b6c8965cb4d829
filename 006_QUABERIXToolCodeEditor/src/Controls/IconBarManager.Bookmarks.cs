using System;
using System.Collections.ObjectModel;

namespace QUABERIX.Tool.CodeEditor.Controls
{
    /// <summary>
    /// 图标栏的书签集合：断点和当前行。Every change asks the icon bar to redraw.
    /// </summary>
    public class IconBarManager
    {
        public IconBarManager()
        {
            Bookmarks = new ObservableCollection<IBookmark>();
            Bookmarks.CollectionChanged += (s, e) => RedrawRequested?.Invoke(this, EventArgs.Empty);
        }

        public ObservableCollection<IBookmark> Bookmarks { get; }

        public event EventHandler RedrawRequested;
    }
}
