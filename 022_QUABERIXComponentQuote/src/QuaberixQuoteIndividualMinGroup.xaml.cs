/*
 * Keeps a list of groups in an observable collection, lets callers reorder, rename, add and remove
 * entries by string ID, and reports the selected group through the SelectChanged callback. The
 * constructor creates the collection and hooks selection and Loaded. The first Loaded that gets a
 * non-empty result from IndividualDataManager fills the collection and selects the first entry.
 * Every ID match compares the group's ID as text with the menu ID, so a menu ID of "007" does not
 * match group 7.
 */
using HSUCF.WPF.Controls;
using QUABERIX.Adapter.Quote;
using QUABERIX.Component.Quote.Controls;
using QUABERIX.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 分组
    /// </summary>
    public partial class QuaberixQuoteIndividualMinGroup : UserControl
    {
        /// <summary>
        /// Holds the groups shown in the list. The constructor replaces the null default with an
        /// empty collection, and every method here edits that collection in place rather than
        /// replacing it.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = 
            DependencyProperty.Register(
            "ItemsSource", 
            typeof(ObservableCollection<IndividualGroup>), 
              typeof(QuaberixQuoteIndividualMinGroup),
                new PropertyMetadata(null));

        public ObservableCollection<IndividualGroup> ItemsSource
        {
            get
            {
                return (ObservableCollection<IndividualGroup>)GetValue(ItemsSourceProperty);
            }
            set
            {
                SetValue(ItemsSourceProperty, value);
            }         
        }

        /// <summary>
        /// 经常用列表点击事件委托
        /// </summary>
        public Action<IndividualGroup> SelectChanged;

        /// <summary>
        /// 针对经常用列表的排序
        /// </summary>
        /// <param name="items"></param>
        public void SortInvidual(List<InvidualMenu> items)
        {
            // Moves the groups named in items into the order of items while keeping the slots they
            // already occupy. Groups not named stay where they are, and IDs with no match are
            // skipped. The selected index is saved first and put back at the end because the
            // remove-and-insert steps below disturb the selection.
            int selectIndex = Part_ListBox.SelectedIndex;
            var ListItemSouce = ItemsSource.ToList();
            List<IndividualGroup> oldItems = new List<IndividualGroup>();

            List<int> indexList = new List<int>();
            foreach (var item in items)
            {
                int index = ListItemSouce.FindIndex(p => p.ID.ToString() == item.ID);

                if (index < 0)
                {
                    continue;
                }

                indexList.Add(index);
                oldItems.Add(ListItemSouce[index]);
            }
            // Only the indexes are sorted, not oldItems, so the lowest slot receives the first
            // group in items. Example: list [A,B,C] and items [C,A] give indexes [2,0] and
            // oldItems [C,A]; sorted indexes [0,2] put C at 0 and A at 2, giving [C,B,A].
            indexList.Sort((x, y) =>

                 x.CompareTo(y)
            );

            for (int i = 0; i < indexList.Count; i++)
            {
                // Removing and inserting at the same index replaces one slot at a time, so the
                // collection length never changes and the remaining indexes stay valid.
                ItemsSource.RemoveAt(indexList[i]);
                ItemsSource.Insert(indexList[i], oldItems[i]);
            }

            Part_ListBox.SelectedIndex = selectIndex;
           
        }

        

        public void InvidualMenuAddEvent(object ss, InvidualMenuEventArgs ee)
        {
            if (ee == null)
                return;

            // A group that already has the ID only gets the new name. Otherwise a group is
            // appended only when the ID parses as an integer, so a non-numeric ID adds nothing.
            var va = ItemsSource.FirstOrDefault(p => p.ID.ToString() == ee.InvidualMenuParam.ID);
            if (va != null)
            {
                va.Name = ee.InvidualMenuParam.Name;
            }
            else
            {
                int parseID;
                if (int.TryParse(ee.InvidualMenuParam.ID, out parseID))
                {
                    ItemsSource.Add(new IndividualGroup() { ID = parseID, Name = ee.InvidualMenuParam.Name });
                }
            }
        }

        public void InvidualMenuRemoveEvent(object ss, InvidualMenuEventArgs ee)
        {
            if (ee == null)
                return;

            var va = ItemsSource.FirstOrDefault(p => p.ID.ToString() == ee.InvidualMenuParam.ID);

            // IndexOf runs before the null check, but its result is only used once a match is
            // known to exist.
            int indexOfItem = ItemsSource.IndexOf(va);
            if (va != null)
            {
                // When the removed group is the selected one, the selection is moved to the first
                // entry before the group is removed.
                if (Part_ListBox.SelectedIndex == indexOfItem)
                {
                    Part_ListBox.SelectedIndex = 0;
                }

                ItemsSource.Remove(va);

            }
        }


        public QuaberixQuoteIndividualMinGroup()
        {
            InitializeComponent();
            // Creating the collection here lets the add, remove, sort and Loaded code use it
            // without a null check.
            ItemsSource = new ObservableCollection<IndividualGroup>();
            Part_ListBox.SelectionChanged += Part_ListBox_SelectionChanged;

            this.Loaded += QuaberixQuoteIndividualMinGroup_Loaded;
        }

       

        private void Part_ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection is ignored rather than passed on to SelectChanged.
            if (Part_ListBox.SelectedItem == null)
                return;
            ((ListBox)Part_ListBox)?.ScrollIntoView(Part_ListBox.SelectedItem);
            if (SelectChanged != null)
            {
                this.SelectChanged(Part_ListBox.SelectedItem as IndividualGroup);
            }
        }


        private void QuaberixQuoteIndividualMinGroup_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler stays attached while the query returns null or an empty list, so each
            // later Loaded retries it. Once groups arrive it detaches, so they are added only
            // once. Selecting index 0 raises SelectionChanged and so reports the first group.
            List<IndividualGroup> groups = IndividualDataManager.Instance.QueryInividualMarket();

            if (groups == null || groups.Count <= 0)
                return;

            this.Loaded -= QuaberixQuoteIndividualMinGroup_Loaded;
            groups.ForEach(c => ItemsSource.Add(c));
            Part_ListBox.SelectedIndex = 0;
        }
    }
}
