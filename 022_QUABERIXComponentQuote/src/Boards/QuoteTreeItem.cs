using System.Collections.ObjectModel;
using System.Windows;
using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 行情树节点：市场（或字段）名称与代码，子节点和可见性
    /// </summary>
    public class QuoteTreeItem : ViewModelBase
    {
        public QuoteTreeItem()
        {
            Children = new ObservableCollection<QuoteTreeItem>();
            Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 显示名称
        /// </summary>
        public string Name
        {
            get { return GetValue(() => Name); }
            set { SetValue(() => Name, value); }
        }

        /// <summary>
        /// 市场代码（字段树中为字段ID）
        /// </summary>
        public string MarketCode
        {
            get { return GetValue(() => MarketCode); }
            set { SetValue(() => MarketCode, value); }
        }

        /// <summary>
        /// 父节点
        /// </summary>
        public QuoteTreeItem ParentItem { get; set; }

        /// <summary>
        /// 子节点
        /// </summary>
        public ObservableCollection<QuoteTreeItem> Children { get; private set; }

        /// <summary>
        /// 可见性（已选中的字段隐藏）
        /// </summary>
        public Visibility Visibility
        {
            get { return GetValue(() => Visibility); }
            set { SetValue(() => Visibility, value); }
        }
    }

    /// <summary>
    /// 行情树选中项（或双击项）事件参数
    /// </summary>
    public class QuoteTreeSelectionChangedEventArgs : RoutedEventArgs
    {
        public QuoteTreeSelectionChangedEventArgs(RoutedEvent routedEvent, QuoteTreeItem selectedItem)
            : base(routedEvent)
        {
            SelectedItem = selectedItem;
        }

        public QuoteTreeItem SelectedItem { get; }
    }
}
