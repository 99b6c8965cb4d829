/*
 * Backs a settings screen where the user picks snapshots from per-exchange candidate lists into an
 * ordered added list. The constructor copies the given snapshots into MarketsAddedList and builds
 * ExChangeList. RestoreData then fills MarketsDictionary and resets every SelfSelected flag.
 * SetSelectedExchange picks the Constants.HsllName entry, which through the SelectedExChange
 * setter and GetItemSource assigns MarketsToAddList and rebuilds _view with SelfFilter attached.
 * The commands and double-click handler move snapshots between the two lists and keep SelfSelected
 * true for those in MarketsAddedList, while _multipleFlag stops one handler from running inside
 * another.
 */
namespace Prironor.Plugin.HQ.ViewModel
{
    #region Imports

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using HSUCF.WPF.Controls;
    using HSUCF.WPF.Core;
    using Prironor.Business.Core.Services;
    using Prironor.Common.Utilities;
    using Prironor.DataModel.Common;
    using Prironor.DataModel.Hq.Rsponse;
    using Constants = Prironor.Plugin.HQ.Utilities.Constants;

    #endregion

    public class SelfHQSettingsVM : ViewModelBase
    {
        /// <summary>
        /// Default view of the collection currently assigned to MarketsToAddList. SelfFilter is
        /// attached to it on each assignment, and it is refreshed after a search or an exchange switch.
        /// </summary>
        private ListCollectionView _view;
        /// <summary>
        /// Set while an add, remove or move handler runs; any handler that finds it already set
        /// returns without doing anything.
        /// </summary>
        private bool _multipleFlag;
        #region Constructors

        public SelfHQSettingsVM(ObservableCollection<RspQryHQSnapshot> selfMarkets, List<HqExchangeOpr> exchanges)
        {
            // Must exist before RestoreData, which fills it, and before GetItemSource, which reads
            // it.
            MarketsDictionary = new Dictionary<HqExchangeOpr, ObservableCollection<RspQryHQSnapshot>>();

            // A new collection is made, so adding, removing or reordering here does not change the
            // caller's selfMarkets collection; the snapshot objects themselves are shared.
            MarketsAddedList = new ObservableCollection<RspQryHQSnapshot>(selfMarkets);

            if (null != exchanges && exchanges.Count > 0)
            {
                if (null != exchanges && exchanges.Count > 0)
                {
                    ExChangeList = new List<HqExchangeOpr>(exchanges);
                    // Puts one Constants.HsllName entry at the front when the input has none; for
                    // example, exchanges [A, B] become [HsllName, A, B].
                    if (ExChangeList.Count(e => e.Exchange == Constants.HsllName) < 1)
                    {
                        string str = ResourceUtility.LoadString(Constants.CommonLanAll);
                        ExChangeList.Insert(0, new HqExchangeOpr() { Exchange = Constants.HsllName, ExchangeName = str });
                    }
                }
            }
            else
            {
                // With no exchanges RestoreData loops over nothing and SetSelectedExchange finds
                // no match, so SelectedExChange, MarketsToAddList and _view stay null.
                ExChangeList = new List<HqExchangeOpr>();
            }
            // Order matters: RestoreData needs ExChangeList and MarketsAddedList, and
            // SetSelectedExchange needs the dictionary RestoreData fills.
            RestoreData();
            SetSelectedExchange(Constants.HsllName);
        }

        #endregion

        #region Methods, Overrides

        /// <summary>
        /// Drops both list references; each setter raises its change notification, so bound
        /// controls lose their source.
        /// </summary>
        public void Dispose()
        {
            if (null != MarketsAddedList)
            {
                MarketsAddedList = null;
            }
            if (null != MarketsToAddList)
            {
                MarketsToAddList = null;
            }
        }

        #endregion


        #region Property Bindings

        private List<HqExchangeOpr> _exChangeList;
        public List<HqExchangeOpr> ExChangeList
        {
            get
            {
                return this._exChangeList;
            }
            set
            {
                if (this._exChangeList != value)
                {
                    this._exChangeList = value;
                    this.OnPropertyChanged("ExChangeList");
                }
            }
        }

        private HqExchangeOpr _selectedExChange;
        public HqExchangeOpr SelectedExChange
        {
            get
            {
                return this._selectedExChange;
            }
            set
            {
                if (this._selectedExChange != value)
                {
                    this._selectedExChange = value;
                    this.OnPropertyChanged("SelectedExChange");
                    // Runs after the notification, so every change of exchange swaps in that
                    // exchange's candidate list.
                    GetItemSource();
                }
            }
        }
        private ObservableCollection<RspQryHQSnapshot> _marketsToAddList;
        public ObservableCollection<RspQryHQSnapshot> MarketsToAddList
        {
            get
            {
                return _marketsToAddList;
            }
            set
            {
                if (_marketsToAddList != value)
                {
                    _marketsToAddList = value;
                    OnPropertyChanged("MarketsToAddList");
                    // _view is rebuilt whenever a different collection is assigned, so the filter
                    // always acts on the shown list.
                    if (null == _view || _view.SourceCollection != MarketsToAddList)
                    {
                        // GetDefaultView returns the one shared view for the collection, so the
                        // filter set here is the one the bound list shows.
                        _view = (ListCollectionView)CollectionViewSource.GetDefaultView(MarketsToAddList);
                        if (null != _view)
                        {
                            _view.Filter = SelfFilter;
                        }
                    }
                }
            }
        }

        private ObservableCollection<RspQryHQSnapshot> _marketsAddedList;
        public ObservableCollection<RspQryHQSnapshot> MarketsAddedList
        {
            get
            {
                return this._marketsAddedList;
            }
            set
            {
                if (this._marketsAddedList != value)
                {
                    this._marketsAddedList = value;
                    this.OnPropertyChanged("MarketsAddedList");
                }
            }
        }

        private string _searchWord;
        public string SearchWord
        {
            get
            {
                return this._searchWord;
            }
            set
            {
                // Returns without a notification when the word is unchanged. The setter does not
                // refresh _view; SearchWordChanged and GetItemSource do that.
                if (this._searchWord == value)
                {
                    return;
                }
                this._searchWord = value;
                this.OnPropertyChanged("SearchWord");
            }
        }


        /// <summary>
        /// Selection Changed CommandProperty Definition
        /// </summary>
        public ICommand MarketsSelectionChangedCommand
        {
            get
            {
                // A new RelayCommand is built on each read of the property.
                return new RelayCommand<ExCommandParameter>(MarketsSelectionChanged);
            }
        }
        private RspQryHQSnapshot _marketAddedLastItem;
        private bool _isInMultipleSelection;

        /// <summary>
        /// Selection Changed CommandProperty Implementation
        /// </summary>
        /// <param name="obj">The obj.</param>
        private void MarketsSelectionChanged(ExCommandParameter obj)
        {
            // Set while this handler adds items to SelectedItems below; each such add raises
            // SelectionChanged again, and this return keeps those nested events from redoing the
            // range.
            if (_isInMultipleSelection)
            {
                return;
            }
            var keyEventArg = obj.EventArgs as SelectionChangedEventArgs;
            if (null == keyEventArg)
            {
                return;
            }

            // A pure deselection only clears the anchor if the anchor was removed; it never sets a
            // new anchor.
            if (keyEventArg.RemovedItems.Count > 0)
            {
                if (keyEventArg.RemovedItems.Contains(_marketAddedLastItem))
                {
                    _marketAddedLastItem = null;
                }
                return;
            }

            var item = keyEventArg.Source as ListBox;
            if (null == item)
            {
                return;
            }
            var collection = item.Items;
            // Shift-click selects a range from the anchor to the clicked item. For example, anchor
            // at index 2 and click at index 5: both ends are removed from SelectedItems, then
            // indices 2 through 5 are added, so the ends come back in the loop.
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                _isInMultipleSelection = true;
                RspQryHQSnapshot lastSelectedItem = keyEventArg.AddedItems != null && keyEventArg.AddedItems.Count >= 1 ? keyEventArg.AddedItems[0] as RspQryHQSnapshot : null;
                int indexMin = collection.IndexOf(_marketAddedLastItem);
                int indexMax = collection.IndexOf(lastSelectedItem);
                // A missing anchor or item (index -1), or a click on the anchor itself, leaves the
                // selection as the ListBox made it.
                if (indexMin != -1 && indexMax != -1 && indexMin != indexMax)
                {
                    item.SelectedItems.Remove(_marketAddedLastItem);
                    item.SelectedItems.Remove(lastSelectedItem);
                    for (int index = Math.Min(indexMin, indexMax); index <= Math.Max(indexMin, indexMax); index++)
                    { item.SelectedItems.Add(collection[index]); }
                }
            }
            _isInMultipleSelection = false;
            // The first newly added item becomes the anchor for the next shift-click, whether or
            // not Shift was held.
            _marketAddedLastItem = keyEventArg.AddedItems != null && keyEventArg.AddedItems.Count >= 1 ? keyEventArg.AddedItems[0] as RspQryHQSnapshot : null;

        }

        /// <summary>
        /// Search Word Changed CommandProperty Definition
        /// </summary>
        public ICommand SearchWordChangedCommand
        {
            get { return new RelayCommand<object>(SearchWordChanged); }
        }

        /// <summary>
        /// Search Word Changed CommandProperty Implementation
        /// </summary>
        /// <param name="obj">The obj.</param>
        private void SearchWordChanged(object obj)
        {
            // Only an HsTextBox parameter does anything; any other parameter is ignored.
            var box = obj as HsTextBox;
            if (null != box)
            {
                SearchWord = box.Text;
                // Refresh reapplies SelfFilter with the new word.
                _view.Refresh();
                // When the filter leaves exactly one snapshot and its Code or CodeName equals the
                // word ignoring case, that snapshot is added at once. For example, "abc" leaving
                // only Code "ABC" adds it, while "ab" leaving only "ABC" does not.
                if (_view.Count == 1 && !string.IsNullOrEmpty(SearchWord))
                {
                    var items = _view.GetItemAt(0) as RspQryHQSnapshot;
                    if (items != null && items.SelfSelected == false)
                    {
                        if ((items.Code != null &&
                             items.Code.ToLower().Equals(SearchWord.ToLower())) ||
                             (items.CodeName != null &&
                             items.CodeName.ToLower().Equals(SearchWord.ToLower())))
                        {
                            items.SelfSelected = true;
                            MarketsAddedList.Add(items);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Selected Command Property Definition
        /// multiselect 
        /// </summary>
        public ICommand SelectedCommand
        {
            get { return new RelayCommand<object>(Selected); }
        }

        /// <summary>
        /// Selected Command Property Implementation
        /// </summary>
        /// <param name="parameterCollect">the selected items including market ,get the market property</param>
        private void Selected(object parameterCollect)
        {
            if (_multipleFlag)
            {
                return;
            }
            _multipleFlag = true;
            // The parameter must be an IList<object>; any other type is treated like an empty
            // selection and shows the notice.
            var item = parameterCollect as IList<object>;
            if (null == item || item.Count < 1)
            {
                HsMessageBox.Show(Constants.PluginName + Constants.PleaseChooseItemNotice);
                _multipleFlag = false;
                return;
            }

            foreach (var temp in item)
            {
                var items = temp as RspQryHQSnapshot;
                // Skipping snapshots already marked SelfSelected keeps duplicates out of
                // MarketsAddedList.
                if (items != null && items.SelfSelected == false)
                {
                    items.SelfSelected = true;
                    MarketsAddedList.Add(items);
                }
            }
            _multipleFlag = false;
        }

        /// <summary>
        /// UnSelected_Click Command Property Definition
        /// </summary>
        public ICommand UnSelectedCommand
        {
            get { return new RelayCommand<object>(UnSelected); }
        }

        /// <summary>
        /// UnSelected_Click Command Property Implementation
        /// </summary>
        /// <param name="parameterCollect">the selected items including market ,get the market property</param>
        private void UnSelected(object parameterCollect)
        {
            if (_multipleFlag)
            {
                return;
            }
            _multipleFlag = true;
            var item = parameterCollect as IList<object>;
            if (null == item || item.Count < 1)
            {
                HsMessageBox.Show(Constants.PluginName + Constants.UnselectPromptNoChooseItemNotice);
                _multipleFlag = false;
                return;
            }

            // Only the first branch removes from item itself; in the other branch the loop
            // advances only if removing the snapshot from MarketsAddedList also removes it from
            // item.
            while (item.Count > 0)
            {
                var items = item.FirstOrDefault() as RspQryHQSnapshot;

                // A snapshot without Code or ExchangeType is dropped from the passed selection but
                // stays in MarketsAddedList with its flag unchanged.
                if (string.IsNullOrWhiteSpace(items.Code) || string.IsNullOrWhiteSpace(items.ExchangeType))
                {
                    item.Remove(items);
                }
                else
                {
                    items.SelfSelected = false;
                    MarketsAddedList.Remove(items);
                }
            }
            _multipleFlag = false;
        }

        /// <summary>
        /// SelectedAll_Click Command Property Definition
        /// </summary>
        public ICommand SelectedAllCommand
        {
            get { return new RelayCommand(SelectedAll); }
        }

        /// <summary>
        /// SelectedAll_Click Command Property Implementation
        /// </summary>
        private void SelectedAll()
        {
            if (_multipleFlag)
            {
                return;
            }
            _multipleFlag = true;
            foreach (var items in MarketsToAddList)
            {
                if (items != null && items.SelfSelected == false)
                {
                    items.SelfSelected = true;
                    MarketsAddedList.Add(items);
                }
            }
            _multipleFlag = false;
        }

        /// <summary>
        /// UnSelectedAll_Click Command Property Definition
        /// </summary>

        public ICommand UnSelectedAllCommand
        {
            get { return new RelayCommand(UnSelectedAll); }
        }

        /// <summary>
        /// UnSelectedAll_Click Command Property Implementation
        /// </summary>
        private void UnSelectedAll()
        {
            if (_multipleFlag)
            {
                return;
            }
            _multipleFlag = true;
            // The loop runs over a copy, because MarketsAddedList shrinks as entries are removed
            // from it.
            ObservableCollection<RspQryHQSnapshot> itemList = new ObservableCollection<RspQryHQSnapshot>(MarketsAddedList);
            while (itemList.Count > 0)
            {
                var itemTemp = itemList.FirstOrDefault();
                itemList.Remove(itemTemp);
                RspQryHQSnapshot items = itemTemp as RspQryHQSnapshot;

                // Entries without Code or ExchangeType stay in the added list and keep
                // SelfSelected set.
                if (!string.IsNullOrWhiteSpace(items.Code) && !string.IsNullOrWhiteSpace(items.ExchangeType))
                {
                    items.SelfSelected = false;
                    MarketsAddedList.Remove(items);
                }
            }
            _multipleFlag = false;
        }

        /// <summary>
        /// MoveUp_BtnClick Command Property Definition
        /// </summary>
        public ICommand MoveUpCommand
        {
            get { return new RelayCommand<object>(MoveUp); }
        }

        /// <summary>
        /// MoveUp_BtnClick Command Property Implementation
        /// </summary>
        /// <param name="parameterCollect">the selected items including market ,get the market property</param>
        private void MoveUp(object parameterCollect)
        {
            if (_multipleFlag)
            {
                return;
            }
            _multipleFlag = true;
            var item = parameterCollect as IList<object>;
            if (null == item || item.Count < 1)
            {
                HsMessageBox.Show(Constants.PluginName + Constants.MoveUpPromptNoChooseItemNotice);
                _multipleFlag = false;
                return;
            }
            // Moving applies to exactly one selected snapshot; more than one gets a notice and no
            // change.
            if (item.Count > 1)
            {
                HsMessageBox.Show(Constants.PluginName + Constants.MoveUpPromtMoreChooseItemNotice);
                _multipleFlag = false;
                return;
            }

            RspQryHQSnapshot items = item.FirstOrDefault() as RspQryHQSnapshot;
            var index = MarketsAddedList.IndexOf(items);

            // For example, index 3 moves to 2. Index 0, or -1 for a snapshot not in the list,
            // shows the first-item notice instead.
            if (index > 0)
            {
                MarketsAddedList.Move(index, index - 1);
            }
            else
            {
                HsMessageBox.Show(Constants.PluginName + Constants.FirstItemMoveUpNotice);
            }
            _multipleFlag = false;
        }

        /// <summary>
        /// MoveDown_BtnClick Command Property Definition
        /// </summary>
        public ICommand MoveDownCommand
        {
            get { return new RelayCommand<object>(MoveDown); }
        }

        /// <summary>
        /// MoveDown_BtnClick Command Property Implementation
        /// </summary>
        /// <param name="parameterCollect">the selected items including market ,get the market property</param>
        private void MoveDown(object parameterCollect)
        {
            if (_multipleFlag)
            {
                return;
            }
            _multipleFlag = true;
            var item = parameterCollect as IList<object>;
            if (null == item || item.Count < 1)
            {
                HsMessageBox.Show(Constants.PluginName + Constants.MoveDownNoChooseItemNotice);
                _multipleFlag = false;
                return;
            }
            if (item.Count > 1)
            {
                HsMessageBox.Show(Constants.PluginName + Constants.MoveDownPromptMoreChooseItemNotice);
                _multipleFlag = false;
                return;
            }

            RspQryHQSnapshot items = item.FirstOrDefault() as RspQryHQSnapshot;
            var index = MarketsAddedList.IndexOf(items);
            // For example, with 5 entries index 2 moves to 3, while index 4 shows the last-item
            // notice.
            if (index < MarketsAddedList.Count - 1)
            {
                MarketsAddedList.Move(index, index + 1);
            }
            else
            {
                HsMessageBox.Show(Constants.PluginName + Constants.LastItemMoveDownNotice);
            }
            _multipleFlag = false;
        }

        #endregion


        /// <summary>
        /// Keyed by the exchange entry object. Each ordinary exchange maps to the list
        /// PublicDataService returns for it; the Constants.HsllName entry maps to a new collection
        /// holding all of those snapshots together.
        /// </summary>
        public Dictionary<HqExchangeOpr, ObservableCollection<RspQryHQSnapshot>> MarketsDictionary;


        /// <summary>
        /// The combined list follows ExChangeList order; for example, A with 2 snapshots and B with
        /// 3 gives the Constants.HsllName entry 5 snapshots, A's first.
        /// </summary>
        private void RestoreData()
        {
            var items = new List<RspQryHQSnapshot>();
            HqExchangeOpr custom = null;
            foreach (var exchange in ExChangeList)
            {
                if (exchange.Exchange != Constants.HsllName)
                {
                    // Writes the shared markets field, which GetItemSource also uses.
                    markets = PublicDataService.GetInstance().Market[exchange.Exchange];
                    items.AddRange(markets);
                    MarketsDictionary.Add(exchange, markets);
                }
                else
                {
                    custom = exchange;
                }
            }
            if (null != custom)
            {
                MarketsDictionary.Add(custom, new ObservableCollection<RspQryHQSnapshot>(items));
            }
            // Clearing every candidate flag before setting the added ones matters: a snapshot that
            // is both a candidate and already added ends up marked SelfSelected.
            foreach (var item in items)
            {
                item.SelfSelected = false;
            }
            foreach (var item in MarketsAddedList)
            {
                item.SelfSelected = true;
            }
        }

        /// <summary>
        /// Matches on ExchangeName or Exchange and takes the first match; when nothing matches,
        /// SelectedExChange keeps its value and no list is loaded.
        /// </summary>
        public void SetSelectedExchange(string selectedExchange)
        {
            foreach (var item in ExChangeList)
            {
                if (item.ExchangeName.Equals(selectedExchange) || item.Exchange.Equals(selectedExchange))
                {
                    this.SelectedExChange = item;
                    return;
                }

            }
        }


        private ObservableCollection<RspQryHQSnapshot> markets;
        private void GetItemSource()
        {
            if (null == SelectedExChange)
            {
                return;
            }
            // Clears the search word so the new exchange's list is first shown unfiltered.
            this.SearchWord = "";
            // Exchanges not loaded by RestoreData are fetched from PublicDataService on first
            // selection and then cached in MarketsDictionary.
            if (!this.MarketsDictionary.ContainsKey(SelectedExChange))
            {
                if (SelectedExChange.Exchange != Constants.HsllName)
                {
                    markets = PublicDataService.GetInstance().Market[SelectedExChange.Exchange];
                }                
                MarketsDictionary.Add(SelectedExChange, markets);
            }

            MarketsToAddList = MarketsDictionary[SelectedExChange];
            // Needed because the SearchWord reset does not refresh, and when the same collection
            // is assigned again the setter keeps the old view.
            _view.Refresh();
            return;
        }


        /// <summary>
        /// A double-click on the added list removes the snapshot and clears its flag. A
        /// double-click on the candidate list adds the snapshot only when it is in MarketsToAddList
        /// and not yet SelfSelected, and creates MarketsAddedList first if it is null.
        /// </summary>
        public void RspQryHQSnapshotDoubleClick(ListBoxItem item, bool fromAdded)
        {
            if (_multipleFlag)
            { return; }
            _multipleFlag = true;
            var RspQryHQSnapshot = item.Content as RspQryHQSnapshot;
            if (null == RspQryHQSnapshot)
            {
                return;
            }
            //from AddedLs;
            if (fromAdded)
            {
                if (MarketsAddedList != null && MarketsAddedList.Contains(RspQryHQSnapshot))
                {
                    RspQryHQSnapshot.SelfSelected = false;
                    MarketsAddedList.Remove(RspQryHQSnapshot);
                }
            }
            else
            {
                if (MarketsToAddList != null && MarketsToAddList.Contains(RspQryHQSnapshot) && !RspQryHQSnapshot.SelfSelected)
                {
                    RspQryHQSnapshot.SelfSelected = true;
                    if (null == MarketsAddedList)
                    {
                        MarketsAddedList = new ObservableCollection<RspQryHQSnapshot>();
                    }
                    MarketsAddedList.Add(RspQryHQSnapshot);
                }
            }
            _multipleFlag = false;
        }
        /// <summary>
        /// Filter for _view: anything not a snapshot is hidden, an empty word shows every snapshot,
        /// and otherwise a snapshot is shown when its Code or CodeName contains the word. For
        /// example, "ab" shows Code "XABY".
        /// </summary>
        private bool SelfFilter(object o)
        {
            var items = o as RspQryHQSnapshot;
            if (null == items)
            {
                return false;
            }
            if (string.IsNullOrEmpty(SearchWord))
            {
                return true;
            }
            if (((items.Code != null && items.Code.ToLower().Contains(SearchWord.ToLower())) ||
                 (items.CodeName != null && items.CodeName.ToLower().Contains(SearchWord.ToLower()))))
            {
                return true;
            }
            // A second, uppercase comparison catches characters whose lowercase forms differ but
            // whose uppercase forms match.
            if (((items.Code != null && items.Code.ToUpper().Contains(SearchWord.ToUpper())) ||
                 (items.CodeName != null && items.CodeName.ToUpper().Contains(SearchWord.ToUpper()))))
            {
                return true;
            }
            return false;
        }
    }
}
