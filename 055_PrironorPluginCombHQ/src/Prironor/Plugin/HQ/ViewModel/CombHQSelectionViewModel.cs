/*
 * Builds a two-list picker for combination quotes: the left list (MarketsToAddList) holds the
 * entries of the chosen market that are not yet picked, and the right list (SelectedCombHQList)
 * holds the picks. The constructor loads the market data into MarketsDictionary and copies the
 * caller's picks. It then sets SelectedExChange, whose setter refills the left list. Commands and
 * the double-click handler move snapshots between the two collections. A default collection view
 * on the left list filters it by SearchWord, and the view is refreshed whenever the search text or
 * the list contents change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Business.Core.Services;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;

namespace Prironor.Plugin.HQ.ViewModel
{
    /// <summary>
    /// 组合行情选择窗口的ViewModel
    /// </summary>
    public class CombHQSelectionViewModel : ViewModelBase
    {

        #region 属性
        /// <summary>
        /// 所有市场的集合
        /// </summary>
        public Dictionary<string, ObservableCollection<RspQryHQSnapshot>> MarketsDictionary = new Dictionary<string, ObservableCollection<RspQryHQSnapshot>>();

        /// <summary>
        /// 界面上 Exchange combox 的 itemsource
        /// </summary>
        List<string> exChangeList = new List<string>() { "组合行情" };
        public List<string> ExChangeList
        {
            get { return exChangeList; }
            set
            {
                if (exChangeList != value)
                {
                    exChangeList = value;
                    OnPropertyChanged("ExChangeList");
                }
            }
        }

        /// <summary>
        /// 当前选择的 Exchange
        /// </summary>
        string selectedExChange;
        public string SelectedExChange
        {
            get { return selectedExChange; }
            set
            {
                if (selectedExChange != value)
                {
                    selectedExChange = value;
                    OnPropertyChanged("SelectedExChange");
                    // Rebuilds the left list for the new exchange and clears the search text.
                    SetMarketsToAddList();
                }
            }
        }

        /// <summary>
        /// MarketsToAdd
        /// </summary>
        ObservableCollection<RspQryHQSnapshot> marketsToAddList;
        CollectionView marketsToAddView;
        public ObservableCollection<RspQryHQSnapshot> MarketsToAddList
        {
            get { return marketsToAddList; }
            set
            {
                if (marketsToAddList != value)
                {
                    marketsToAddList = value;
                    OnPropertyChanged("MarketsToAddList");
                    // The view and its filter are attached only on the first assignment.
                    // SetMarketsToAddList keeps that same collection instance and clears and
                    // refills it, so the filter stays attached.
                    if (marketsToAddView == null)
                    {
                        marketsToAddView = CollectionViewSource.GetDefaultView(MarketsToAddList) as CollectionView;
                        if (marketsToAddView != null)
                        {
                            marketsToAddView.Filter = FilterCondition;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// MarketsAdded
        /// </summary>
        ObservableCollection<RspQryHQSnapshot> selectedCombHQList;
        public ObservableCollection<RspQryHQSnapshot> SelectedCombHQList
        {
            get { return selectedCombHQList; }
            set
            {
                if (selectedCombHQList != value)
                {
                    selectedCombHQList = value;
                    OnPropertyChanged("SelectedCombHQList");
                }
            }
        }

        /// <summary>
        /// 搜索文本框的值
        /// </summary>
        string searchWord;
        public string SearchWord
        {
            get { return searchWord; }
            set
            {
                if (searchWord != value)
                {
                    searchWord = value;
                    OnPropertyChanged("SearchWord");
                }
            }
        }
        #endregion


        #region 触发Command
        /// <summary>
        /// 搜索文本框中文字发生变化
        /// </summary>
        public ICommand SearchWordChangedCommand
        {
            get
            {
                // Each read of the property builds a new command. The parameter must be the search
                // HsTextBox; any other value is ignored.
                return new RelayCommand<object>((x) =>
                        {
                            HsTextBox txtSearch = x as HsTextBox;
                            if (txtSearch != null)
                            {
                                SearchWord = txtSearch.Text;
                                // Refresh reruns FilterCondition over every item, so the visible
                                // rows follow the new text.
                                marketsToAddView.Refresh();
                            }
                        });
            }
        }

        /// <summary>
        /// 单击选择按钮
        /// </summary>
        public ICommand SelectedCommand
        {
            get
            {
                return new RelayCommand<object>((parm) =>
                       {
                           IList<object> list = parm as IList<object>;
                           if (list == null || list.Count < 1)
                           {
                               HsMessageBox.Show("没有选中市场");
                               return;
                           }
                           // Each pass moves the first selected element. The loop ends only
                           // because the parameter list shrinks once that item leaves
                           // MarketsToAddList.
                           while (list.Count > 0)//不能用for循环，items.Remove一个之后会少一个
                           {
                               RspQryHQSnapshot spot = list.FirstOrDefault() as RspQryHQSnapshot;
                               MarketsToAddList.Remove(spot);
                               SelectedCombHQList.Add(spot);
                           }
                       });
            }
        }

        /// <summary>
        /// 单击取消按钮
        /// </summary>
        public ICommand UnSelectedCommand
        {
            get
            {
                return new RelayCommand<object>((parm) =>
                {
                    // Throws KeyNotFoundException if SelectedExChange has no entry in
                    // MarketsDictionary.
                    var dicHqEnties = MarketsDictionary[SelectedExChange];
                    IList<object> list = parm as IList<object>;
               
                    if (list == null || list.Count < 1)
                    {
                        HsMessageBox.Show("没有选中市场");
                        return;
                    }
                    while (list.Count > 0)
                    {
                        RspQryHQSnapshot spot = list.FirstOrDefault() as RspQryHQSnapshot;
                        // A snapshot with a blank Code or ExchangeType is only dropped from the
                        // parameter list. It stays in SelectedCombHQList and is not moved back.
                        if (String.IsNullOrWhiteSpace(spot.Code) || String.IsNullOrWhiteSpace(spot.ExchangeType))
                        {
                            list.Remove(spot);//不能用SelectedCombHQList.Remove(spot);不然这里会发生集合已更改
                        }
                        else
                        {
                            SelectedCombHQList.Remove(spot);
                            MarketsToAddList.Add(spot);
                        }
                    }
                });
            }
        }
        /// <summary>
        /// 添加全部
        /// </summary>
        public ICommand SelectedAllCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Drains the underlying collection, so rows hidden by the current search
                    // filter are moved too.
                    while (MarketsToAddList.Count > 0)//不能用for循环，items.Remove一个之后会少一个
                    {
                        RspQryHQSnapshot spot = MarketsToAddList.FirstOrDefault() as RspQryHQSnapshot;
                        MarketsToAddList.Remove(spot);
                        SelectedCombHQList.Add(spot);
                    }
                });
            }
        }

        /// <summary>
        /// 删除全部
        /// </summary>
        public ICommand UnSelectedAllCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Iterates over a copy, because removing from a collection that foreach is
                    // enumerating throws InvalidOperationException. Unlike UnSelectedCommand, this
                    // moves every item with no check on Code or ExchangeType.
                    foreach (RspQryHQSnapshot item in new ObservableCollection<RspQryHQSnapshot>(SelectedCombHQList))
                    {
                        SelectedCombHQList.Remove(item);
                        MarketsToAddList.Add(item);
                    }
                });
            }
        }
        #endregion


        #region 构造函数
        /// <summary>
        /// The order matters. MarketsDictionary must be filled before SelectedExChange is set,
        /// since its setter indexes the dictionary. SelectedCombHQList must exist first, since the
        /// refill loops over it. The copy keeps the caller's collection unchanged.
        /// </summary>
        public CombHQSelectionViewModel(ObservableCollection<RspQryHQSnapshot> SelectedCombList)
        {
            SetAllMarket();
            SelectedCombHQList = new ObservableCollection<RspQryHQSnapshot>(SelectedCombList);
            SelectedExChange = ExChangeList[0];
        }

        #region 销毁
        /// <summary>
        /// 销毁
        /// </summary>
        public void Dispose()
        {
            // After this, GetSelfMarket on the window returns null. Setting MarketsToAddList to
            // null leaves the existing view in marketsToAddView.
            if (SelectedCombHQList != null)
            {
                SelectedCombHQList.Clear();
                SelectedCombHQList = null;
            }
            if (MarketsToAddList != null)
            {
                MarketsToAddList.Clear();
                MarketsToAddList = null;
            }
        }
        #endregion

        #endregion


        #region 市场行情小框双击触发逻辑(添加)
        public void RspQryHQSnapshotDoubleClick(RspQryHQSnapshot shot)
        {
            // Only moves items from the left list, so double-clicking a picked item does nothing.
            if (MarketsToAddList.Contains(shot))
            {
                SelectedCombHQList.Add(shot);
                MarketsToAddList.Remove(shot);

            }

        }
        #endregion


        #region 方法

        /// <summary>
        /// 填充所有市场的本来数据源
        /// </summary>
        void SetAllMarket()
        {
            List<RspQryHQSnapshot> allHQSnapshots = new List<RspQryHQSnapshot>();
            foreach (string item in ExChangeList)
            {
                // Only the "组合行情" entry is loaded. Any other name ends the method before it is
                // added.
                if (item != "组合行情")
                {
                    return;
                }
                // Uses the same collection instance the market service holds, not a copy.
                var chosenHQEnties = PublicDataService.GetInstance().Market["0-F-Exchange-CombinationHQ"];
                MarketsDictionary.Add(item, chosenHQEnties);
                allHQSnapshots.AddRange(chosenHQEnties);
            }
        }

        /// <summary>
        /// 填充"添加其他市场"的数据源
        /// </summary>
        void SetMarketsToAddList()
        {
            if (String.IsNullOrEmpty(SelectedExChange))
            {
                return;
            }
            // Clearing the search text makes FilterCondition pass everything after the refill.
            SearchWord = "";
            var dicHqEnties = MarketsDictionary[SelectedExChange];

            if (dicHqEnties != null)
            {
                if (MarketsToAddList == null)
                {
                    MarketsToAddList = new ObservableCollection<RspQryHQSnapshot>();
                }
                MarketsToAddList.Clear();
                foreach (RspQryHQSnapshot item in dicHqEnties)
                {
                    bool IsExisted = false;//是否已经存在
                    // Duplicates are found by Code, not by reference. For example, if a picked
                    // item has Code "A1", the market's own "A1" entry is left out of the left list
                    // even when it is a different object.
                    foreach (RspQryHQSnapshot hq in SelectedCombHQList)
                    {
                        if (hq.Code == item.Code)
                        {
                            IsExisted = true;
                            break;
                        }
                    }
                    if (!IsExisted)
                    {
                        MarketsToAddList.Add(item);
                    }
                }
                // The list changed after any earlier refresh, so the view is refreshed again to
                // reapply the filter.
                marketsToAddView.Refresh();
            }
        }

        /// <summary>
        /// 根据用户输入的搜索字符，刷新所有
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>

        bool FilterCondition(object o)
        {
            RspQryHQSnapshot shot = o as RspQryHQSnapshot;
            // An empty or null search shows every row.
            if (String.IsNullOrEmpty(SearchWord))
            {
                return true;
            }
            else if ((shot.Code.Contains(SearchWord)) || (shot.CodeName.Contains(SearchWord)))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

    }
}
