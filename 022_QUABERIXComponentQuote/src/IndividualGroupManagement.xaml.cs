/*
 * Shows a window for managing watch-list groups and the stocks in each group, and keeps it in step
 * with the shared UserContext.IndividualManager. Buttons, drag-and-drop, the keyboard wizard and
 * the import dialog send each change to the manager first. The manager's add, remove and rename
 * events then update the two on-screen collections, so most buttons never edit those collections
 * directly. Selecting a group reloads its stocks on a worker thread, taking names from the quote
 * cache and then from batched snapshot requests, and a per-load cancellation token drops any load
 * that a newer selection overtakes. Export copies an embedded workbook template to a temp file and
 * fills it with the current group's stocks, and closing the window unsubscribes every manager
 * event.
 */
using HSUCF.Log;
using HSUCF.WPF.Controls;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Controls.DragDropControl;
using QUABERIX.Common.Controls.DragDropControl.Utilities;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// IndividualGroupManagement.xaml 的交互逻辑
    /// </summary>
    public partial class IndividualGroupManagement : HsWindow, IDisposable{

        /// <summary>
        /// Group rows in display order; the constructor puts the default group at index 0 and every
        /// other group after it in the manager's order.
        /// </summary>
        private ObservableCollection<IndividualGroup> m_individualGroupItemsSource = new ObservableCollection<IndividualGroup>();
        public ObservableCollection<IndividualGroup> IndividualGroupItemsSource
        {
            get { return this.m_individualGroupItemsSource; }
            set { this.m_individualGroupItemsSource = value; }
        }

        /// <summary>
        /// Stock rows of CurrentGroup only; SelectIndividualGroup clears and refills this list each
        /// time the group changes.
        /// </summary>
        private ObservableCollection<IndividualStock> m_individualStockItemsSource = new ObservableCollection<IndividualStock>();
        public ObservableCollection<IndividualStock> IndividualStockItemsSource
        {
            get { return this.m_individualStockItemsSource; }
            set { this.m_individualStockItemsSource = value; }
        }

        /// <summary>
        /// Group whose stocks are currently listed; it stays null until SelectIndividualGroup first
        /// accepts a group, and many handlers below read CurrentGroup.Name without checking it.
        /// </summary>
        public IndividualGroup CurrentGroup;

        private QuaberixQuoteIndividualGroupDragHandler groupDragHandler;
        private QuaberixQuoteIndividualStockDragHandler stockDragHandler;
        private QuaberixQuoteIndividualGroupDropHandler groupDropHandler;
        private QuaberixQuoteIndividualStockDropHandler stockDropHandler;
        /// <summary>
        /// Replaced on every group load; cancelling the previous source makes an older load stop
        /// adding rows after a newer one has cleared the list.
        /// </summary>
        private CancellationTokenSource collectCodeCTS;
        /// <summary>
        /// Names of the exported columns, in the order ProdCode, Mic, MarketCodes; the constructor
        /// fills it and ExportStockToFile passes it to the workbook helper.
        /// </summary>
        private List<string> _exportHeaderExcel = new List<string>();

        /// <summary>
        /// The CLR wrapper below reads and writes m_OutsideMarketTypeCodes rather than GetValue and
        /// SetValue on this property.
        /// </summary>
        public static readonly DependencyProperty OutsideMarketTypeCodesProperty = DependencyProperty.Register(
    "OutsideMarketTypeCodes", typeof(List<string>), typeof(IndividualGroupManagement), new PropertyMetadata(null));
        public List<string> OutsideMarketTypeCodes
        {
            get
            {
                return this.m_OutsideMarketTypeCodes;
            }
            set
            {
                this.m_OutsideMarketTypeCodes = value;
            }
        }
        private List<string> m_OutsideMarketTypeCodes;

        public IndividualGroupManagement(bool showAddWindow = false)
        {
            InitializeComponent();

            if (showAddWindow)
            {
                this.ContentRendered += IndividualGroupManagement_ContentRendered;
            }

            // Falls back to the keyboard wizard's default filter codes, or to an empty list, so
            // the import dialog starts out with a non-null list.
            if (OutsideMarketTypeCodes == null)
            {
                OutsideMarketTypeCodes = KeyboardWizardHandler.DefaultOutSideFilterMarketCode == null ? new List<string>() : KeyboardWizardHandler.DefaultOutSideFilterMarketCode;
            }

            _exportHeaderExcel.Add("ProdCode");
            _exportHeaderExcel.Add("Mic");
            _exportHeaderExcel.Add("MarketCodes");
            // Subscribed before the group list is filled, so setting SelectedIndex to 0 at the end
            // of the constructor raises this handler and loads the first group's stocks.
            individualGroupList.SelectionChanged += individualGroupList_SelectionChanged;
            keyBoardWizard.LostKeyboardFocus += KeyBoardWizard_LostKeyboardFocus;

            #region Drag Handler

            // Drag Handler
            groupDragHandler = new QuaberixQuoteIndividualGroupDragHandler(this);
            stockDragHandler = new QuaberixQuoteIndividualStockDragHandler(this);
            // Drop Handler
            groupDropHandler = new QuaberixQuoteIndividualGroupDropHandler(this);
            stockDropHandler = new QuaberixQuoteIndividualStockDropHandler(this);

            QUABERIX.Common.Controls.DragDropControl.DragDrop.SetDragHandler(individualGroupList, groupDragHandler);
            QUABERIX.Common.Controls.DragDropControl.DragDrop.SetDragHandler(individualStockList, stockDragHandler);

            QUABERIX.Common.Controls.DragDropControl.DragDrop.SetDropHandler(individualGroupList, groupDropHandler);
            QUABERIX.Common.Controls.DragDropControl.DragDrop.SetDropHandler(individualStockList, stockDropHandler);

            #endregion

            // These subscriptions make the manager refer to this window until Dispose removes them
            // again.
            UserContext.IndividualManager.OnAddIndividualStock += IndividualManager_OnAddIndividualStock;
            UserContext.IndividualManager.OnRemoveIndividualStock += IndividualManager_OnRemoveIndividualStock;
            UserContext.IndividualManager.OnAddIndividualGroup += IndividualManager_OnAddIndividualGroup;
            UserContext.IndividualManager.OnRemoveIndividualGroup += IndividualManager_OnRemoveIndividualGroup;
            UserContext.IndividualManager.OnRenameIndividualGroup += IndividualManager_OnRenameIndividualGroup;

            // If the manager returns null, the constructor returns here, leaving the group list
            // empty and nothing selected.
            List<string> individualGroupNameList = UserContext.IndividualManager.GetIndividualGroup();
            if (individualGroupNameList == null)
            {
                return;
            }
            foreach (string individualGroupName in individualGroupNameList)
            {
                // The group named IndividualStockName is the default group: it is flagged true and
                // always moved to the front, whatever its place in the manager's list.
                if (individualGroupName != UserContext.IndividualManager.IndividualStockName)
                {
                    IndividualGroupItemsSource.Add(new IndividualGroup(individualGroupName,false,UserContext.IndividualManager.GetIndividualStock(individualGroupName).Count));
                }
                else
                {
                    IndividualGroupItemsSource.Insert(0, new IndividualGroup(UserContext.IndividualManager.IndividualStockName, true, UserContext.IndividualManager.GetIndividualStock(UserContext.IndividualManager.IndividualStockName).Count));
                }
            }
            individualGroupList.SelectedIndex = 0;
        }

        /// <summary>
        ///     Used for keyboard key words to avoid width changed when edit
        /// </summary>
        public IndividualGroupManagement(double keyBoardWizard) : this()
        {
            // Chains to the parameterless constructor, so showAddWindow is false and the add
            // dialog does not open on first render.
            this.keyBoardWizard.Width = keyBoardWizard;
        }

        private void KeyBoardWizard_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            keyBoardWizard.Text = string.Empty;
            keyBoardWizard.IsExpanded = false;
        }

        private void IndividualGroupManagement_ContentRendered(object sender, EventArgs e)
        {
            // The click handler ignores its arguments, so null sender and args are enough here.
            Button_AddIndividualGroup_Click(null, null);
        }

        #region Group Operate
        private void QuaberixQuoteKeyboardWizard_QuaberixQuoteKeyboardWizardSelected(object sender, QuaberixQuoteEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            var newStock = e.Product;

            if (newStock == null)
            {
                return;
            }

            // Skips the product if a row with the same ProdCode and MarketCode is already listed;
            // only a new product is sent to the manager, whose add event then refreshes the list.
            if (!IndividualStockItemsSource.Any(i =>
            {
                if (i.ProdCode == newStock.ProdCode && i.MarketCode == newStock.MarketCode)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }))
            {
                UserContext.IndividualManager.AddIndividualStock(newStock.ProdCode, newStock.MarketCode, CurrentGroup.Name);
                individualGroupList.SelectedItem = CurrentGroup;
            }

        }

        /// <summary>
        /// Add new Group
        /// </summary>
        private void Button_AddIndividualGroup_Click(object sender, RoutedEventArgs e)
        {
            var window = new AddIndividualGroup();
            window.Owner = this;
            window.ShowDialog();
            if (window.IsSuccess)
            {
                // FirstOrDefault yields null if no group with the dialog's InputName is in the
                // collection by now; otherwise that group becomes selected and its stocks load.
                this.individualGroupList.SelectedItem = this.IndividualGroupItemsSource.FirstOrDefault(c => c.Name == window.InputName);
            }
        }

        /// <summary>
        /// SelectionChange and Get StockList
        /// </summary>
        public async void individualGroupList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Changes that only deselect have no added item and leave the buttons and the stock
            // list as they are.
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            ShowButtonByCondition();
            // A stock reload happens only when exactly one group is newly selected and it differs
            // from CurrentGroup; adding to a multi-selection keeps the current stock list.
            if (e.AddedItems.Count == 1 && e.AddedItems[0] != CurrentGroup)
            {
                await SelectIndividualGroup(this.individualGroupList.SelectedValue as IndividualGroup);
            }
        }

        /// <summary>
        /// Select Individual Group
        /// </summary>
        /// <param name="selectedGroup">Group Want to Select</param>
        /// <param name="isSelectFirst">Whether SelectedIndex Change to 0</param>
        /// <returns></returns>
        private async Task SelectIndividualGroup(IndividualGroup selectedGroup, bool isSelectFirst = true)
        {
            // Groups that are no longer in IndividualGroupItemsSource are ignored, so an event
            // that arrives for a removed group does not reload anything.
            if (selectedGroup != null && this.IndividualGroupItemsSource.Contains(selectedGroup))
            {
                CurrentGroup = selectedGroup;
                this.collectCodeCTS?.Cancel();
                this.collectCodeCTS?.Dispose();
                this.collectCodeCTS = new CancellationTokenSource();
                CancellationToken ct = this.collectCodeCTS.Token;
                this.IndividualStockItemsSource.Clear();

                List<QuoteCode> stockList = UserContext.IndividualManager.GetIndividualStock(CurrentGroup.Name);
                List<IndividualStock> matchedStocks = new List<IndividualStock>();
                List<QuoteCode> stockInfoUnGetInCache = new List<QuoteCode>();
                List<IndividualStock> stockInfoGetBySnap = new List<IndividualStock>();

                // Name lookup runs on the thread pool and fills only the three local lists; they
                // are read on the calling thread after the await.
                await Task.Run(() =>
                {
                    foreach (var qucd in stockList)
                    {
                        var snapshot = ((IQuoteBase)QuaberixContext.QuoteAdapter).GetSnapshotByCache(qucd.ProdCode, qucd.MarketCode);
                        // The display name comes from the cached snapshot if it has one, otherwise
                        // from the stored QuoteCode; the display code comes from the snapshot,
                        // otherwise from ProdCode.
                        string stockName = string.IsNullOrEmpty(snapshot?.Name) ? qucd.Name : snapshot?.Name;
                        string disPlayCode = !string.IsNullOrEmpty(snapshot?.DisplayProdCode) ? snapshot?.DisplayProdCode : qucd.ProdCode;
                        // Codes that still have no name go on to the batched snapshot request;
                        // named codes are kept in stockList order for the merge below.
                        if (string.IsNullOrEmpty(stockName))
                        {
                            stockInfoUnGetInCache.Add(qucd);
                        }
                        else
                        {
                            matchedStocks.Add(new IndividualStock(qucd.ProdCode, stockName, qucd.MarketCode, qucd.Mic, disPlayCode));
                        }
                    }

                    if (stockInfoUnGetInCache.Count > 0)
                    {
                        IList<QuoteSnapshot> stockInfoFromSnap = new List<QuoteSnapshot>();
                        int times = -1;
                        // Requests go out in slices of 10,000 codes: for 15,000 codes, times takes
                        // the values 0, 1 and 2, giving Skip(0), Skip(10000) and Skip(20000).
                        while (times * 10000 < stockInfoUnGetInCache.Count)
                        {
                            times++;
                            try
                            {
                                stockInfoFromSnap = ((IQuoteBase)QuaberixContext.QuoteAdapter).GetSnapshot(stockInfoUnGetInCache.Skip(times * 10000).Take(10000).ToList());
                            }
                            catch (Exception ex)
                            {
                                // A failed request is logged and the loop goes on to the next
                                // slice.
                                QuoteLogger.Logger.LogException(ex, "GetNameFromSnap");
                            }
                            // Checked after each slice, so a newer group selection stops this load
                            // before its results are collected.
                            if (ct.IsCancellationRequested)
                            {
                                return;
                            }

                            foreach (var staockInfo in stockInfoFromSnap)
                            {
                                if (!string.IsNullOrEmpty(staockInfo.Name))
                                {
                                    stockInfoGetBySnap.Add(new IndividualStock(staockInfo.ProdCode, staockInfo.Name, staockInfo.MarketCode, staockInfo.Mic, staockInfo.DisplayProdCode));
                                }
                            }
                        }
                    }

                });

                // Merges the two lookups back into stockList order. matchedStocks is a subsequence
                // of stockList, so a single forward index over it is enough; every other code is
                // searched for in the snapshot results.
                int orgiIdx = 0;
                int matchedIdx = 0;

                while (orgiIdx < stockList.Count)
                {
                    // A newer selection has already cleared the list and started its own load, so
                    // this one stops without adding more rows.
                    if (ct.IsCancellationRequested)
                    {
                        return;
                    }

                    // Matching uses ProdCode and Mic. For example, with stockList [A, B, C] where
                    // only B had no cached name, A and C come from matchedStocks in turn and B
                    // comes from stockInfoGetBySnap.
                    if (matchedIdx < matchedStocks.Count && stockList[orgiIdx].ProdCode == matchedStocks[matchedIdx].ProdCode && stockList[orgiIdx].Mic == matchedStocks[matchedIdx].Mic)
                    {
                        IndividualStockItemsSource.Add(matchedStocks[matchedIdx]);
                        matchedIdx++;
                    }
                    else
                    {
                        var stockFromSnap = stockInfoGetBySnap.FirstOrDefault(a => a.ProdCode == stockList[orgiIdx].ProdCode && a.Mic == stockList[orgiIdx].Mic);
                        if (stockFromSnap != null)
                        {
                            IndividualStockItemsSource.Add(stockFromSnap);
                        }
                        else
                        {
                            // don't have stock info, show prodcode
                            IndividualStockItemsSource.Add(new IndividualStock(stockList[orgiIdx].ProdCode, ToolLanguage.GetString("LID_ClockWindow_NoInstrumentInformation"), stockList[orgiIdx].MarketCode, stockList[orgiIdx].Mic, stockList[orgiIdx].ProdCode));
                        }
                    }

                    orgiIdx++;
                }

                // The add-stock handler passes false because it places the cursor itself, at the
                // head or the tail.
                if (isSelectFirst)
                {
                    SelectIndividualGroupFirst();
                }
            }
        }
        #endregion

        #region Select Item
        /// <summary>
        /// Select First Item in GroupStockList
        /// </summary>
        private void SelectIndividualGroupFirst()
        {
            if (this.individualStockList.Items.Count > 0)
            {
                // Moves the view's current item as well as SelectedIndex, so CurrentItem points at
                // the row that is then scrolled into view.
                this.individualStockList.Items.MoveCurrentToFirst();
                this.individualStockList.SelectedIndex = 0;
                this.individualStockList.ScrollIntoView(this.individualStockList.Items.CurrentItem);
            }
        }

        /// <summary>
        /// Show or Hide Button
        /// </summary>
        private void ShowButtonByCondition()
        {
            // With several groups selected, only removal stays enabled, because rename, export and
            // import act on a single group.
            if (this.individualGroupList.SelectedItems.Count > 1)
            {
                this.Button_RemoveIndividualGroup.IsEnabled = true;
                this.Button_RenameIndividualGroup.IsEnabled = false;
                this.Button_ExportIndividualStock.IsEnabled = false;
                this.Button_ImportIndividualStock.IsEnabled = false;
            }
            else
            {
                this.Button_RemoveIndividualGroup.IsEnabled = true;
                this.Button_RenameIndividualGroup.IsEnabled = true;
                this.Button_ExportIndividualStock.IsEnabled = true;
                this.Button_ImportIndividualStock.IsEnabled = true;
            }

            // If no group is flagged default, FirstOrDefault yields null and Contains(null) is
            // false, so the buttons stay as set above.
            if (this.individualGroupList.SelectedItems.Contains(this.IndividualGroupItemsSource.FirstOrDefault(i => i.IsDefaultIndividualGroup)))
            {
                this.Button_RemoveIndividualGroup.IsEnabled = false;
                this.Button_RenameIndividualGroup.IsEnabled = false;
            }
        }
        #endregion

        #region Update Individual List
        /// <summary>
        /// Add Stock
        /// </summary>
        private async void IndividualManager_OnAddIndividualStock(string name, List<QuoteCode> list)
        {
            // An empty addition changes nothing, so neither the count nor the list is touched.
            if (list.Count == 0)
            {
                return;
            }
            var changedGroup = this.IndividualGroupItemsSource.FirstOrDefault(i => i.Name == name);
            if (changedGroup != null)
            {
                // The count shown for the group is read back from the manager rather than
                // increased by list.Count.
                changedGroup.Count = UserContext.IndividualManager.GetIndividualStock(name).Count;
            }

            if (changedGroup != null && changedGroup == CurrentGroup)
            {
                // Only the group on screen is reloaded; for other groups the updated count above
                // is all that changes.
                await SelectIndividualGroup(CurrentGroup, false);

                // 当list的ShowNewDataType值为Bottom时，选择最后一项， 为Top时选择第一项
                if (UserContext.IndividualManager.IndividualAddMode == IndividualAddMode.Head)
                {
                    this.individualStockList.Items.MoveCurrentToFirst();
                }
                else
                {
                    this.individualStockList.Items.MoveCurrentToLast();
                }
                // The selection follows the view's current position, which is the first or the
                // last row depending on the add mode.
                this.individualStockList.SelectedIndex = this.individualStockList.Items.CurrentPosition;
                this.individualStockList.ScrollIntoView(this.individualStockList.Items.CurrentItem);
            }
        }

        /// <summary>
        /// Add Group
        /// </summary>
        private void IndividualManager_OnAddIndividualGroup(string name)
        {
            this.IndividualGroupItemsSource.Add(new IndividualGroup(name, false, UserContext.IndividualManager.GetIndividualStock(name).Count));
        }

        /// <summary>
        /// Remove Group
        /// </summary>
        private void IndividualManager_OnRemoveIndividualGroup(string name)
        {
            // After removal the row just above is selected, clamped at 0: removing index 3 selects
            // index 2, and removing index 0 selects the new index 0. If the name is not found,
            // index 0 is selected.
            IndividualGroup currentGroup = this.IndividualGroupItemsSource.FirstOrDefault(i => i.Name == name);
            int idx = 0;
            if (currentGroup != null)
            {
                idx = Math.Max(this.IndividualGroupItemsSource.IndexOf(currentGroup) - 1, 0);
                this.IndividualGroupItemsSource.Remove(currentGroup);
            }
            this.individualGroupList.SelectedIndex = idx;
        }

        /// <summary>
        /// Rename Group
        /// </summary>
        private void IndividualManager_OnRenameIndividualGroup(string oldName, string newName)
        {
            IndividualGroup group = this.IndividualGroupItemsSource.FirstOrDefault(p => p.Name == oldName);
            if (group != null)
            {
                // Renames in place, so the same object stays selected and stays equal to
                // CurrentGroup.
                group.Name = newName;
            }
        }

        /// <summary>
        /// Group Move
        /// </summary>
        /// <param name="source">Moved Groups</param>
        /// <param name="target">Target index</param>
        internal void IndividualGroupMove(List<IndividualGroup> source, int target)
        {
            lock (this.IndividualGroupItemsSource)
            {
                // moveTargets follows the manager's stored order and not the order of source, so a
                // dragged selection keeps its existing relative order.
                List<string> moveTargets = UserContext.IndividualManager.GetIndividualGroup().FindAll(p => source.Exists(i => i.Name == p));
                UserContext.IndividualManager.MoveIndividualGroup(moveTargets, target);
            }
        }

        /// <summary>
        /// Stock Move
        /// </summary>
        /// <param name="source">Moved Stocks</param>
        /// <param name="target">Target index</param>
        /// <param name="insertBefore">True when insert before, False when insert after</param>
        internal void IndividualStockMove(List<IndividualStock> source, int target, bool insertBefore = false)
        {
            // Matches stored codes by MarketCode and ProdCode; the resulting order is the stored
            // order of the group.
            List<QuoteCode> moveTargets = UserContext.IndividualManager.GetIndividualStock(CurrentGroup.Name).FindAll(p => source.Exists(i => i.MarketCode == p.MarketCode && i.ProdCode == p.ProdCode));
            UserContext.IndividualManager.MoveIndividualStock(moveTargets, target, CurrentGroup.Name);
            // Only when insertBefore is true does this method reorder the displayed collection
            // itself, mirroring the move it has just sent to the manager.
            if (insertBefore)
            {
                List<IndividualStock> moveItems = new List<IndividualStock>();
                foreach (var item in moveTargets)
                {
                    moveItems.Add(this.IndividualStockItemsSource.FirstOrDefault(i => i.ProdCode == item.ProdCode && i.MarketCode == item.MarketCode));
                }
                InsertListIntoObservCollection(this.IndividualStockItemsSource, moveItems, target);
            }
        }

        /// <summary>
        /// Removes each item that is present, then inserts all of them as one block. Example:
        /// collection [A,B,C,D,E], items [B,D], insertAt 4. Removing B (index 1) lowers insertAt to
        /// 3, removing D (now index 2) lowers it to 2, and the inserts give [A,C,B,D,E].
        /// </summary>
        private void InsertListIntoObservCollection<T>(IList<T> collection, IList<T> items, int insertAt)
        {
            lock (collection)
            {
                if (items.Count() == 0)
                {
                    return;
                }

                // remove all the ones that exist
                foreach (var item in items)
                {
                    var itemIndex = collection.IndexOf(item);
                    if (itemIndex != -1) // item exists
                    {
                        collection.RemoveAt(itemIndex);
                        // Each removal before the insert point shifts that point down by one, so
                        // the block lands where insertAt pointed in the original list.
                        if (itemIndex < insertAt)
                            insertAt--;
                    }
                }

                // now re-add them into the position
                foreach (var item in items)
                {
                    collection.Insert(insertAt++, item);
                }
            }
        }
        #endregion

        #region Remove or Add Stock

        private bool ConfirmIsConinue(string msg)
        {
            var boolResult = QuaberixMessageBox.Show(this,
                msg,
                Visibility.Visible);
            // A closed box (null) counts the same as a refusal.
            if (boolResult == null || boolResult == false)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        #region RemoveItems

        /// <summary>
        ///  Remove Selected Group List
        /// </summary>
        private void Button_RemoveIndividualGroup_Click(object sender, RoutedEventArgs e)
        {
            if (!ConfirmIsConinue(QuoteAdapterLanguage.GetString("RemoveIndiviualGroupConfirm")))
            {
                return;
            }

            // Selection is copied to a list first, because each removal raises the manager's
            // remove event, which edits IndividualGroupItemsSource and the selection.
            var glist = this.individualGroupList.SelectedItems.Cast<IndividualGroup>().ToList();
            foreach (var g in glist)
            {
                UserContext.IndividualManager.RemoveIndividualGroup(g.Name);
            }
            var nameList = glist.Select(p => p.Name);
            if (nameList != null)
            {
                // Records one behaviour event for the whole removal, with the group names joined
                // by the shared delimiter.
                var nameListStr = String.Join(QuaberixQuoteBehavior.RadarWatchListDelimiter, nameList);
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior(QuaberixQuoteBehavior.QuaberixQuoteBehaviorEvent, new KeyValuePair<string, object>(QuaberixQuoteBehavior.QuaberixQuoteActionKey, QuaberixQuoteBehavior.RemoveWatchListSecurityValue),
                                                new KeyValuePair<string, object>(QuaberixQuoteBehavior.QuaberixQuoteWatchListParamKey, nameListStr ?? ""));
            }
        }

        /// <summary>
        /// Edit Group
        /// </summary>
        private void Button_RenameIndividualGroup_Click(object sender, RoutedEventArgs e)
        {
            if (this.CurrentGroup != null)
            {
                this.individualGroupList.SelectedItem = this.CurrentGroup;
                // The dialog receives the current name; the rename itself reaches this window
                // through OnRenameIndividualGroup.
                Window window = new AddIndividualGroup(this.CurrentGroup.Name);
                window.Owner = this;
                window.ShowDialog();
            }
        }

        /// <summary>
        /// Remove Selected Individual List
        /// </summary>
        private void Button_RemoveIndividualStock_Click(object sender, RoutedEventArgs e)
        {
            var source = this.individualStockList.SelectedItems;
            var selectedStockList = source == null ? null : source.Cast<IndividualStock>().ToList();
            if (selectedStockList == null || selectedStockList.Count == 0)
            {
                return;
            }

            string currentGroupName = this.CurrentGroup.Name;
            List<QuoteCode> targetQuoteCodes = new List<QuoteCode>();
            foreach (var s in selectedStockList)
            {
                // Only ProdCode and MarketCode are copied into each QuoteCode; the rows disappear
                // when the manager raises its remove event.
                targetQuoteCodes.Add(new QuoteCode(s.ProdCode, s.MarketCode));
            }
            UserContext.IndividualManager.RemoveIndividualStock(targetQuoteCodes, currentGroupName);

            QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior(QuaberixQuoteBehavior.QuaberixQuoteBehaviorEvent, new KeyValuePair<string, object>(QuaberixQuoteBehavior.QuaberixQuoteActionKey, QuaberixQuoteBehavior.RemoveWatchListProdValue),
                                                new KeyValuePair<string, object>(QuaberixQuoteBehavior.QuaberixQuoteWatchListParamKey, currentGroupName ?? ""));
        }

        /// <summary>
        /// Clear specific group Or All groups
        /// </summary>
        private void Button_ClearIndividualGroup_Click(object sender, RoutedEventArgs e)
        {
            if (!ConfirmIsConinue(QuoteAdapterLanguage.GetString("RemoveIndiviualStockConfirm_ClearGroup")))
            {
                return;
            }

            var groupList = this.individualGroupList.SelectedItems.Cast<IndividualGroup>().ToList();

            // Each selected group is emptied by passing the manager its complete stock list, and
            // one behaviour event is recorded per group.
            foreach (var group in groupList) // set selected group to 0
            {
                var items = UserContext.IndividualManager.GetIndividualStock(group.Name);

                UserContext.IndividualManager.RemoveIndividualStock(items, group.Name);

                QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior(QuaberixQuoteBehavior.QuaberixQuoteBehaviorEvent, new KeyValuePair<string, object>(QuaberixQuoteBehavior.QuaberixQuoteActionKey, QuaberixQuoteBehavior.ClearWatchListValue),
                                                new KeyValuePair<string, object>(QuaberixQuoteBehavior.QuaberixQuoteWatchListParamKey, group.Name ?? ""));
            }
        }
        #endregion

        /// <summary>
        /// Remove Individual Stock
        /// </summary>
        /// <param name="name">Group Name</param>
        /// <param name="stocks">Removed Individual Stock</param>
        private void IndividualManager_OnRemoveIndividualStock(string name, List<QuoteCode> stocks)
        {
            // Rows are removed only when the event is for the group on screen; Remove returns
            // false when FirstOrDefault finds no row.
            if (name == CurrentGroup.Name)
            {
                foreach (var item in stocks)
                {
                    IndividualStockItemsSource.Remove(IndividualStockItemsSource.FirstOrDefault(i => i.ProdCode == item.ProdCode && i.MarketCode == item.MarketCode));
                }
            }
            var changedGroup = this.IndividualGroupItemsSource.FirstOrDefault(i => i.Name == name);
            if (changedGroup != null)
            {
                // The count is read back from the manager for any group, even one that is not on
                // screen.
                changedGroup.Count = UserContext.IndividualManager.GetIndividualStock(name).Count;
            }
        }

        /// <summary>
        /// Selected Stocks To Top
        /// </summary>
        private void Button_SelectAll_Click(object sender, RoutedEventArgs e)
        {
            var clist = this.individualStockList.SelectedItems.Cast<IndividualStock>().ToList();
            if (clist.Count > 0)
            {
                // Target 0 with insertBefore true moves the selected rows to the top, both in the
                // manager and in the displayed list, then selects them again.
                IndividualStockMove(clist, 0, true);
                SetSelectedItems(individualStockList, clist);
            }

            // The behaviour event is recorded whenever a group is current, even when no stock was
            // selected.
            if (CurrentGroup != null)
            {
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior(QuaberixQuoteBehavior.QuaberixQuoteBehaviorEvent, new KeyValuePair<string, object>(QuaberixQuoteBehavior.QuaberixQuoteActionKey, QuaberixQuoteBehavior.MoveTopWatchListProdValue),
                                                new KeyValuePair<string, object>(QuaberixQuoteBehavior.QuaberixQuoteWatchListParamKey, CurrentGroup.Name ?? ""));
            }
        }

        /// <summary>
        /// Selected Stocks To Bottom
        /// </summary>
        private void Button_DewllAll_Click(object sender, RoutedEventArgs e)
        {
            var clist = this.individualStockList.SelectedItems.Cast<IndividualStock>().ToList();
            if (clist.Count > 0)
            {
                // Target Items.Count places the block after the last row;
                // InsertListIntoObservCollection lowers it for each removed row, so it ends at the
                // tail.
                IndividualStockMove(clist, this.individualStockList.Items.Count, true);
                SetSelectedItems(individualStockList, clist);
            }

            if (CurrentGroup != null)
            {
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior(QuaberixQuoteBehavior.QuaberixQuoteBehaviorEvent, new KeyValuePair<string, object>(QuaberixQuoteBehavior.QuaberixQuoteActionKey, QuaberixQuoteBehavior.MoveBottomWatchListProdValue),
                                                new KeyValuePair<string, object>(QuaberixQuoteBehavior.QuaberixQuoteWatchListParamKey, CurrentGroup.Name ?? ""));
            }
        }
        #endregion

        #region Import & Export
        public void ExportStock(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileWindow = new SaveFileDialog();
            saveFileWindow.Filter = QuoteAdapterLanguage.GetString("a530");
            saveFileWindow.AddExtension = false;
            // FilterIndex is 1-based; 2 preselects the second filter entry, which
            // GetSelectExtensionByFilterIndex maps to xlsx.
            saveFileWindow.FilterIndex = 2;
            saveFileWindow.FileName = CurrentGroup.Name;
            saveFileWindow.Title = ToolLanguage.GetString("LID_Quote_IndividualGroupMgt_Export");
            // The handler is attached only while the modal dialog is open; ShowDialog blocks until
            // it closes, and then the handler is detached.
            saveFileWindow.FileOk += ExportExcelWindow_FileOk;
            saveFileWindow.ShowDialog(this);
            saveFileWindow.FileOk -= ExportExcelWindow_FileOk;

        }
        private async void ExportExcelWindow_FileOk(object sender, CancelEventArgs e)
        {
            var saveFileWindow = sender as SaveFileDialog;
            var fullFileName = saveFileWindow.FileName;
            string exportResult = QuoteAdapterLanguage.GetString("ExportStockMessage_Success"); ;
            try
            {
                await Task.Run(() =>
                {
                    // The extension is replaced by the enum name of the chosen filter, so "G.txt"
                    // saved with filter 2 is written as "G.xlsx".
                    ExportStockToFile(System.IO.Path.ChangeExtension(fullFileName, GetSelectExtensionByFilterIndex(saveFileWindow.FilterIndex).ToString()));
                });
                if (CurrentGroup != null)
                {
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior(QuaberixQuoteBehavior.QuaberixQuoteBehaviorEvent, new KeyValuePair<string, object>(QuaberixQuoteBehavior.QuaberixQuoteActionKey, QuaberixQuoteBehavior.ExportWatchListValue),
                                                    new KeyValuePair<string, object>(QuaberixQuoteBehavior.QuaberixQuoteWatchListParamKey, CurrentGroup.Name ?? ""));
                }
            }

            catch (Exception excep)
            {
                // Any failure, including a missing template, replaces the success text with the
                // formatted error, and that text is shown below.
                exportResult = string.Format(QuoteAdapterLanguage.GetString("ExportExcel"), excep.Message);
                QuoteLogger.Logger.LogException(excep);
            }

            QuaberixMessageBox.Show(this, exportResult, ToolLanguage.GetString("LID_Information"), QUABERIXMessageBoxButton.OK, Visibility.Collapsed);
        }

        private ExportFileType GetSelectExtensionByFilterIndex(int filterIndex)
        {
            // Filter 1 gives xls; any other index gives xlsx.
            if (filterIndex == 1)
            {
                return ExportFileType.xls;
            }
            else
            {
                return ExportFileType.xlsx;
            }
        }
        private void ExportStockToFile(string filePath)
        {
            var exportData = new List<IndividualStock>();

            exportData = IndividualStockItemsSource.ToList();
            // The template resource name takes the output file's extension, for example
            // "IndividualComposition.xlsx" for "G.xlsx".
            string templateFileName = System.IO.Path.ChangeExtension("IndividualComposition", System.IO.Path.GetExtension(filePath));
            string tempFile = System.IO.Path.Combine(
                       System.IO.Path.GetTempPath(), System.IO.Path.GetFileNameWithoutExtension(filePath) + "QUABERIX_Temp" + System.DateTime.Now.ToString("yyyymmddhhnnss") + System.IO.Path.GetExtension(filePath));

            var assembly = Assembly.GetExecutingAssembly();

            using (Stream stream = assembly.GetManifestResourceStream(templateFileName))
            {
                // A missing template resource raises FileNotFoundException, which the FileOk
                // handler reports to the user.
                if (stream == null)
                    throw new FileNotFoundException("File could not be found");

                using (var fileStream = new FileStream(tempFile, FileMode.Create))
                {
                    // Copies the template resource to the temp file one byte at a time,
                    // stream.Length bytes in all.
                    for (int i = 0; i < stream.Length; i++)
                    {
                        fileStream.WriteByte((byte)stream.ReadByte());
                    }
                }
            }

            Dictionary<string, List<IndividualStock>> data = new Dictionary<string, List<IndividualStock>>();
            // Pads the rows with empty stocks up to a minimum of two: one stock gets one blank row
            // after it, and an empty group gets two.
            while (exportData.Count < 2)
            {
                exportData.Add(new IndividualStock(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty));
            }
            // The sheet data is keyed by the current group's name and holds only the rows
            // currently displayed.
            data[CurrentGroup.Name] = exportData;
            using (var stmReturn = File.OpenRead(tempFile))
            {
                NPOIHelper.ExportListToExcelByTemplate(data, stmReturn, filePath, 1, 0, _exportHeaderExcel);
            }
            // The temp copy of the template is deleted once the helper has written filePath.
            File.Delete(tempFile);

        }

        private async void Button_ImportIndividualStock_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The dialog receives the current group and the outside-market filter codes; its
                // success and failure counts are read only after it returns true.
                ImportStock importStockWindow = new ImportStock(CurrentGroup, OutsideMarketTypeCodes);
                importStockWindow.Owner = this;
                bool? dialogResult = importStockWindow.ShowDialog();
                if (dialogResult == true)
                {
                    await Task.Delay(200);
                    var showText = string.Format(QuoteAdapterLanguage.GetString("ImportStockMessage_Success"), importStockWindow.SuccessCount, importStockWindow.FailedCount);
                    if (importStockWindow.FailedCount > 0)
                    {
                        showText += "\r\nThere are some failed imports:";
                    }
                }
                importStockWindow = null;
            }
            catch (Exception excep)
            {
                // Errors from the import dialog are logged and not shown to the user.
                QuoteLogger.Logger.LogException(excep, "QUABERIX.Component.Quote.IndividualGroupManagement");
            }
        }

        private void ShowMessageWindowToast(Window owner, string text)
        {
            try
            {
                // Failures while showing the box are logged instead of being thrown to the caller.
                QuaberixMessageBox.Show(owner, text, QuoteAdapterLanguage.GetString("a125"), QUABERIXMessageBoxButton.OK, Visibility.Collapsed);
            }
            catch (System.Exception e)
            {
                QuoteLogger.Logger.LogException(e, "QUABERIX.Component.Quote.IndividualGroupManagement");
            }
        }
        #endregion
        #region Drop event

        /// <summary>
        /// Drop STock
        /// </summary>
        /// <param name="selectedStocks">Selected Stocks</param>
        /// <param name="targetIdx">Target Idx</param>
        private void Drop_Stock(List<IndividualStock> selectedStocks, int targetIdx)
        {
            // Same path as the top and bottom buttons: a local reorder with insertBefore, then the
            // moved stocks are selected again.
            IndividualStockMove(selectedStocks, targetIdx, true);
            SetSelectedItems(individualStockList, selectedStocks);
        }
        #endregion

        #region Set selected item
        private void SetSelectedItems<T>(ItemsControl itemControl, List<T> items)
        {
            foreach (var item in items)
            {
                // Marks each given item as selected in turn, using the items control's
                // SetItemSelected extension.
                itemControl.SetItemSelected(item);
            }
        }
        #endregion

        #region Resource Release
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Closing the window always runs Dispose, so the manager's event subscriptions end
            // with the window.
            Dispose();
        }

        public void Dispose()
        {
            // Removes both collections' contents and then detaches every manager event, so later
            // changes made by the manager no longer reach this closed window.
            this.IndividualGroupItemsSource.Clear();
            this.IndividualStockItemsSource.Clear();
            UserContext.IndividualManager.OnAddIndividualStock -= IndividualManager_OnAddIndividualStock;
            UserContext.IndividualManager.OnRemoveIndividualStock -= IndividualManager_OnRemoveIndividualStock;

            UserContext.IndividualManager.OnAddIndividualGroup -= IndividualManager_OnAddIndividualGroup;
            UserContext.IndividualManager.OnRemoveIndividualGroup -= IndividualManager_OnRemoveIndividualGroup;
            UserContext.IndividualManager.OnRenameIndividualGroup -= IndividualManager_OnRenameIndividualGroup;
            this.ContentRendered -= IndividualGroupManagement_ContentRendered;
            keyBoardWizard.LostKeyboardFocus -= KeyBoardWizard_LostKeyboardFocus;
            // The keyboard wizard is disposed after its focus handler is removed.
            keyBoardWizard.Dispose();
            individualGroupList.SelectionChanged -= individualGroupList_SelectionChanged;
        }
        #endregion

    }
}
