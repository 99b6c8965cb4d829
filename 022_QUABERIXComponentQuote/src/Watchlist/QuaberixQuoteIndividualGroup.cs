using QUABERIX.Common.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 自选股分组列表: the watchlist groups with their stock counts, following the shared
    /// IndividualManager. Selecting an entry sets SelectedGroupName; each entry but the default
    /// group offers delete and rename (QuaberixQuoteIndividual).
    /// </summary>
    [TemplatePart(Name = "PART_ListBox", Type = typeof(ListBox))]
    public class QuaberixQuoteIndividualGroup : Control
    {
        public static readonly DependencyProperty SelectedGroupNameProperty = DependencyProperty.Register("SelectedGroupName", typeof(string), typeof(QuaberixQuoteIndividualGroup),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((QuaberixQuoteIndividualGroup)d).SyncSelection()));

        static QuaberixQuoteIndividualGroup()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteIndividualGroup), new FrameworkPropertyMetadata(typeof(QuaberixQuoteIndividualGroup)));
        }

        public QuaberixQuoteIndividualGroup()
        {
            IndividualSource = new ObservableCollection<QuaberixQuoteIndividual>();
            Loaded += (s, e) => Attach();
            Unloaded += (s, e) => Detach();
        }

        /// <summary>
        /// 分组列表
        /// </summary>
        public ObservableCollection<QuaberixQuoteIndividual> IndividualSource { get; private set; }

        /// <summary>
        /// 显示分组的列表
        /// </summary>
        public ListBox ListBox { get; private set; }

        /// <summary>
        /// 选中的分组名
        /// </summary>
        public string SelectedGroupName
        {
            get { return (string)GetValue(SelectedGroupNameProperty); }
            set { SetValue(SelectedGroupNameProperty, value); }
        }

        /// <summary>
        /// 选中分组
        /// </summary>
        public void SelectGroup(string groupName)
        {
            SelectedGroupName = groupName;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (ListBox != null)
            {
                ListBox.SelectionChanged -= ListBox_SelectionChanged;
            }
            ListBox = GetTemplateChild("PART_ListBox") as ListBox;
            if (ListBox != null)
            {
                ListBox.ItemsSource = IndividualSource;
                ListBox.SelectionChanged += ListBox_SelectionChanged;
                SyncSelection();
            }
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = ListBox.SelectedItem as QuaberixQuoteIndividual;
            if (item != null)
            {
                SelectedGroupName = item.Name;
            }
        }

        private void SyncSelection()
        {
            if (ListBox != null)
            {
                ListBox.SelectedItem = IndividualSource.FirstOrDefault(p => p.Name == SelectedGroupName);
            }
        }

        private void Attach()
        {
            IndividualManager manager = UserContext.IndividualManager;
            IndividualSource.Clear();
            foreach (string name in manager.GetIndividualGroup())
            {
                IndividualSource.Add(NewItem(name));
            }
            manager.OnAddIndividualGroup += OnAddGroup;
            manager.OnRemoveIndividualGroup += OnRemoveGroup;
            manager.OnRenameIndividualGroup += OnRenameGroup;
            manager.OnMoveIndividualGroup += OnMoveGroup;
            manager.OnAddIndividualStock += OnStocksChanged;
            manager.OnRemoveIndividualStock += OnStocksChanged;
            SyncSelection();
        }

        private void Detach()
        {
            IndividualManager manager = UserContext.IndividualManager;
            manager.OnAddIndividualGroup -= OnAddGroup;
            manager.OnRemoveIndividualGroup -= OnRemoveGroup;
            manager.OnRenameIndividualGroup -= OnRenameGroup;
            manager.OnMoveIndividualGroup -= OnMoveGroup;
            manager.OnAddIndividualStock -= OnStocksChanged;
            manager.OnRemoveIndividualStock -= OnStocksChanged;
        }

        private QuaberixQuoteIndividual NewItem(string name)
        {
            return new QuaberixQuoteIndividual(this)
            {
                Name = name,
                // The default group cannot be deleted or renamed.
                IsStock = name == UserContext.IndividualManager.IndividualStockName,
                Count = UserContext.IndividualManager.GetIndividualStock(name).Count
            };
        }

        private void OnUI(System.Action action)
        {
            if (Dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                Dispatcher.BeginInvoke(action);
            }
        }

        private void OnAddGroup(string name)
        {
            OnUI(() =>
            {
                if (!IndividualSource.Any(p => p.Name == name))
                {
                    IndividualSource.Add(NewItem(name));
                }
            });
        }

        private void OnRemoveGroup(string name)
        {
            OnUI(() =>
            {
                var item = IndividualSource.FirstOrDefault(p => p.Name == name);
                if (item != null)
                {
                    IndividualSource.Remove(item);
                }
            });
        }

        private void OnRenameGroup(string oldName, string newName)
        {
            OnUI(() =>
            {
                var item = IndividualSource.FirstOrDefault(p => p.Name == oldName);
                if (item != null)
                {
                    item.Name = newName;
                }
                if (SelectedGroupName == oldName)
                {
                    SelectedGroupName = newName;
                }
            });
        }

        private void OnMoveGroup(int targetIndex, List<string> names)
        {
            OnUI(() =>
            {
                // The list is laid out again in the stored order.
                List<string> order = UserContext.IndividualManager.GetIndividualGroup();
                List<QuaberixQuoteIndividual> items = IndividualSource.OrderBy(p => order.IndexOf(p.Name)).ToList();
                for (int i = 0; i < items.Count; i++)
                {
                    int index = IndividualSource.IndexOf(items[i]);
                    if (index != i)
                    {
                        IndividualSource.Move(index, i);
                    }
                }
            });
        }

        private void OnStocksChanged(string groupName, List<QuoteCode> codes)
        {
            OnUI(() =>
            {
                var item = IndividualSource.FirstOrDefault(p => p.Name == groupName);
                if (item != null)
                {
                    item.Count = UserContext.IndividualManager.GetIndividualStock(groupName).Count;
                }
            });
        }
    }
}
