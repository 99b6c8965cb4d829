/*
 * Shows the formula indicators from the engine's index root in a selectable list and lets the user
 * edit the parameters of the selected one. Selecting an entry loads its parameters into two
 * matching buffers: one is bound to the editor and one keeps the loaded values. On OK, any
 * difference between them writes the edited values back through the engine. Add and edit open a
 * FormulaTool window and rebuild the list when it closes. Delete removes the entry, raises
 * SaveFormulaEvent, asks the engine to delete and publishes a DeleteQFormulaMessage. A search box
 * filters the displayed list into a popup that can be driven by mouse or keyboard.
 */
using QUABERIX.Common.Models;
using QUABERIX.Engine.QFormula;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;

namespace QUABERIX.Tool.QFormulaTool
{
    /// <summary>
    /// AddFormulaWindow.xaml 的交互逻辑
    /// </summary>
    /// <summary>
    /// 添加公式页面
    /// </summary>
    public partial class AddFormulaWindow : HsWindow
    {
        /// <summary>
        /// Engine that supplies the index root, persists changes and is handed to every FormulaTool
        /// opened from here.
        /// </summary>
        private QUABERIX.Engine.QFormula.QFormulaEngine _engine;
        /// <summary>
        /// In-memory index root; delete and SaveParam change it before passing it back to the
        /// engine, and resetIndicatorList replaces it with a fresh copy.
        /// </summary>
        private FormulaIndexRoot _localIndex;
        /// <summary>
        /// List position saved when the selection changes, so it can be restored after a
        /// FormulaTool window closes and the list is rebuilt.
        /// </summary>
        private int SelectedIndex;
        /// <summary>
        /// Last selected indicator; cleared on delete, and Button_OnClick uses it to choose the
        /// dialog result.
        /// </summary>
        public QUABERIX.Engine.QFormula.IndexItem CurrentFormula=null;
        private ObservableCollection<ParamModel> _params;
        public ObservableCollection<ParamModel> Params
        {
            get { return _params; }
            set { _params = value; }
        }
        /// <summary>
        /// 0 limits the list to visible items whose PanelLocation is 0; any other value shows every
        /// visible item.
        /// </summary>
        private int _panelLocation;
        /// <summary>
        /// Editable copies of the selected indicator's parameters, bound to FormulaParamList.
        /// </summary>
        private ObservableCollection<ParamModel> _paramsBuffer;
        /// <summary>
        /// Untouched copies filled in the same order as _paramsBuffer, so entry i in both lists
        /// describes the same parameter.
        /// </summary>
        private ObservableCollection<ParamModel> _paramsBackBuffer;
        private ObservableCollection<QUABERIX.Engine.QFormula.IndexItem> _searchResultList;
        /// <summary>
        /// The filtered list behind FormulaIndexList; positions in it match list indices, which is
        /// why selections are set with IndexOf.
        /// </summary>
        private List<QUABERIX.Engine.QFormula.IndexItem> _formulaIndexSource = new List<QUABERIX.Engine.QFormula.IndexItem>();
        public AddFormulaWindow(QFormulaEngine engine,int panelLocation)
        {
            InitializeComponent();
            _engine=engine;

            _localIndex = _engine.GetFormulaIndexRoot();
            _paramsBuffer = new ObservableCollection<ParamModel>();
            _paramsBackBuffer = new ObservableCollection<ParamModel>();
            // 在这里可以修改显示位置

            _panelLocation = panelLocation;
            if (_panelLocation == 0)
            {
                _formulaIndexSource = _localIndex.Index.Items.Where(e => e.PanelLocation == _panelLocation && e.IsShow)
                    .ToList();
            }
            else //公用一个指标
            {
                _formulaIndexSource = _localIndex.Index.Items.Where(e => e.IsShow)
                                                      .ToList();
            }
            FormulaIndexList.ItemsSource = _formulaIndexSource;
            // Preselects the first entry so an indicator is chosen when the window opens.
            FormulaIndexList.SelectedIndex = 0;
            _searchResultList = new ObservableCollection<IndexItem>();
            UcfContext.EventAggregator.Subscribe(this);
        }

        /// <summary>
        /// Handles the up step. An empty value snaps to MinValue. A value at or above MaxValue is
        /// clamped, e.g. Max 100 with value 105 becomes 100. When the value already equals the
        /// model value, it is only marked handled. UpdateSources pushes the new value into the
        /// bound ParamModel.
        /// </summary>
        private void ParamList_OnValueIncremented(object sender, NumericUpDownChangedRoutedEventArgs e)
        {
            HsNumericUpDown upDown = sender as HsNumericUpDown;
            if (upDown == null)
                return;
            ParamModel model = upDown.DataContext as ParamModel;
            if (model == null)
                return;
            var itemValue = (double?)upDown.Value;
            if (!itemValue.HasValue)
            {
                upDown.Value = Convert.ToDecimal(model.MinValue);
                upDown.BindingGroup.UpdateSources();
                e.Handled = true;
            }

            else if (itemValue >= model.MaxValue)
            {
                if (itemValue != model.Value)
                {
                    upDown.Value = Convert.ToDecimal(model.MaxValue);
                    upDown.BindingGroup.UpdateSources();
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles the down step, mirroring the up step. An empty value or one at or below MinValue
        /// is set to MinValue, e.g. Min 1 with value 0 becomes 1. An empty value never equals
        /// model.Value, so it is always rewritten.
        /// </summary>
        private void ParamList_DecreceValueDown(object sender, NumericUpDownChangedRoutedEventArgs e)
        {
            HsNumericUpDown upDown = sender as HsNumericUpDown;
            if (upDown == null)
                return;
            ParamModel model = upDown.DataContext as ParamModel;
            if (model == null)
                return;
            var itemValue = (double?)upDown.Value;
            if (!itemValue.HasValue ||
                itemValue <= model.MinValue)
            {
                if (itemValue != model.Value)
                {
                    upDown.Value = Convert.ToDecimal(model.MinValue);
                    upDown.BindingGroup.UpdateSources();
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Reads the root from the engine again, since FormulaTool may have changed it, and
        /// reapplies the panel filter; callers restore the selection themselves.
        /// </summary>
        private void resetIndicatorList()
        {
            _localIndex = _engine.GetFormulaIndexRoot();

            // 在这里可以修改显示位置

            if (_panelLocation == 0)
            {
                _formulaIndexSource = _localIndex.Index.Items.Where(e => e.PanelLocation == _panelLocation && e.IsShow)
                    .ToList();
            }
            else //公用一个指标
            {
                _formulaIndexSource = _localIndex.Index.Items.Where(e => e.IsShow)
                    .ToList();
            }
            FormulaIndexList.ItemsSource = _formulaIndexSource;
        }
        /// <summary>
        /// Replacing ItemsSource can raise this with nothing added; that case keeps the current
        /// parameters. Otherwise the position and item are remembered and their parameters loaded
        /// by name.
        /// </summary>
        private void FormulaList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0)
            {
                e.Handled = true;
                return;
            }
            var model = e.AddedItems[0] as QUABERIX.Engine.QFormula.IndexItem;
            if (null == model)
                return;
            SelectedIndex = FormulaIndexList.SelectedIndex;
            CurrentFormula = model;
            FormulaOnCheck(model.Name);
        }

        /// <summary>
        /// Opens FormulaTool without blocking, owned by the window that contains this one. When it
        /// closes, the list is reloaded and the saved position reselected.
        /// </summary>
        private void AddConditionBtn_OnClick(Object sender, RoutedEventArgs e)
        {
            var mainWindow = System.Windows.Window.GetWindow(this);
            var formulaTool = new FormulaTool(_engine);
            formulaTool.Owner = mainWindow;
            formulaTool.Closed += (s1, e1) =>
            {
                resetIndicatorList();
                FormulaIndexList.SelectedIndex = SelectedIndex;
                formulaTool = null;
            };
            formulaTool.Show();
        }

        private void EditConditionBtn_OnClick(Object sender, RoutedEventArgs e)
        {
            if (FormulaIndexList.SelectedItem == null)
            {
                HsMessageBox.Show("请先选择要编辑的指标", "提示", true);
                return;
            }
            var mainWindow = System.Windows.Window.GetWindow(this);
            // Passes the text before the first '-' of the selected item's string form; e.g.
            // "ABC-xyz" gives "ABC".
            var formulaTool = new FormulaTool(_engine, (FormulaIndexList.SelectedItem.ToString().Split('-'))[0]);
            formulaTool.Owner = mainWindow;
            formulaTool.Closed += (s1, e1) =>
            {
                resetIndicatorList();
                FormulaIndexList.SelectedIndex=SelectedIndex;
                formulaTool = null;
            };
            formulaTool.Show();
        }
        private void DelConditionBtn_OnClick(Object sender, RoutedEventArgs e)
        {
            if (FormulaIndexList.SelectedItem == null)
            {
                HsMessageBox.Show("请先选择要删除的指标", "提示", true);
                return;
            }

            // Returns without a message when the whole index, including hidden and other-panel
            // items, holds only one entry.
            if (_localIndex.Index.Items.Count == 1)
            {
                return;
            }
            QUABERIX.Engine.QFormula.IndexItem model = FormulaIndexList.SelectedItem as QUABERIX.Engine.QFormula.IndexItem;
            if (null == model)
                return;
            // Type 0 marks a system indicator, which cannot be deleted.
            if (model.Type == 0)
            {
                HsMessageBox.Show(this, "系统指标无法删除!", "提示", MessageBoxButton.OK);
                return;
            }
            var result = HsMessageBox.Show(this, string.Format("确认是否要删除{0}指标?", model.Name), "提示",
                MessageBoxButton.YesNo);
            if (result != MessageBoxResult.Yes)
                return;
            // Cleared so the event carries null and OK returns false unless another indicator is
            // selected.
            CurrentFormula = null;
            // Removes the item from the in-memory root and refilters it without rereading the
            // engine.
            _localIndex.Index.Items.Remove(model);
            if (_panelLocation == 0)
            {
                _formulaIndexSource = _localIndex.Index.Items
                    .Where(e => e.PanelLocation == _panelLocation && e.IsShow)
                    .ToList();
            }
            else
            {
                _formulaIndexSource = _localIndex.Index.Items
                    .Where(e => e.IsShow)
                    .ToList();
            }
            FormulaIndexList.ItemsSource = _formulaIndexSource;
            FormulaIndexList.Items.Refresh();
            // Listeners receive the already-updated root before the engine deletes. The name is
            // then published to aggregator subscribers.
            OnSaveFormulaEvent(new SaveFormulaEventArgs(_localIndex,CurrentFormula));
            _engine.DeleteFormulaIndex(_localIndex);

            var deleteQFormulaMessage = new DeleteQFormulaMessage(model.Name);
            UcfContext.EventAggregator.Publish(deleteQFormulaMessage);
            
        }
        /// <summary>
        /// Within this window it is raised only after a deletion, carrying the updated root and the
        /// current formula.
        /// </summary>
        public event EventHandler<SaveFormulaEventArgs> SaveFormulaEvent;
        public void OnSaveFormulaEvent(SaveFormulaEventArgs e)
        {
            SaveFormulaEvent?.Invoke(this,e);
        }

        /// <summary>
        /// Marked handled first so the validation error goes no further. An empty value becomes
        /// ResetValue. An out-of-range value is clamped to the nearer bound, e.g. Min 1, Max 250:
        /// 300 gives 250 and -5 gives 1.
        /// </summary>
        private void ParamList_OnError(object sender, ValidationErrorEventArgs e)
        {
            e.Handled = true;
            HsNumericUpDown upDown = sender as HsNumericUpDown;
            if (upDown == null)
                return;
            ParamModel model = upDown.DataContext as ParamModel;
            if (model == null)
                return;
            if (upDown.Value == null)
            {
                upDown.Value = Convert.ToDecimal(model.ResetValue);
            }
            else
            {
                var value = Convert.ToDouble(upDown.Value);
                if (value > model.MaxValue || value < model.MinValue)
                {
                    var tempValue = value > model.MaxValue ? model.MaxValue : model.MinValue;
                    upDown.Value = Convert.ToDecimal(tempValue);
                }
            }
        }

        /// <summary>
        /// Turns the edited buffer into Param objects; each edited Value becomes the stored
        /// Default. Nothing is saved when no indicator is current or its name is no longer in the
        /// root.
        /// </summary>
        private void SaveParam()
        {
            List<Param> paramList = new List<Param>();
            foreach (var item in _paramsBuffer)
            {
                paramList.Add(new Param()
                {
                    Name = item.Name,
                    ResetValue = item.ResetValue,
                    Default = item.Value,
                    Min = item.MinValue,
                    Max = item.MaxValue,
                });
            }
            if (null == CurrentFormula)
                return;
            var currentFormula = _localIndex.Index.Items.Find(e => e.Name == CurrentFormula.Name);
            if (null == currentFormula)
                return;
            // Replaces the parameters of the first entry with that name, then writes the whole
            // root through the engine.
            _localIndex.Index.Items[_localIndex.Index.Items.FindIndex(e => e.Name == CurrentFormula.Name)].Params= paramList;
            _engine.SetFormulaIndex(_localIndex);
        }
        /// <summary>
        /// Compares buffers index by index; the first difference triggers a single save. Selecting
        /// 5 and editing to 8 saves; leaving 5 does not.
        /// </summary>
        private void Button_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            for (int i = 0; i < _paramsBuffer.Count; i++)
            {
                if (_paramsBuffer[i].Value != _paramsBackBuffer[i].Value)
                {
                    SaveParam();
                    break;
                }
            }
            // Reports success only when an indicator is selected; otherwise the dialog still
            // closes, with false.
            if (null != CurrentFormula)
            {
                this.DialogResult = true;
                return;
            }
            this.DialogResult = false;
          
        }
        /// <summary>
        /// Cancel closes with false and saves nothing; the next selection rebuilds the buffers
        /// anyway.
        /// </summary>
        private void Button_OnClick2(object sender, System.Windows.RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// Looks the indicator up by name. It fills Params, the description and both buffers, each
        /// with its own ParamModel instances so edits to one buffer leave the other as loaded.
        /// </summary>
        private void FormulaOnCheck(string indicatorName)
        {
            if (_localIndex == null)
                return;
            QUABERIX.Engine.QFormula.IndexItem indexItem=  _localIndex.Index.Items.FirstOrDefault(p => p.Name == indicatorName);
            if (null == indexItem)
                return;
            Params = new ObservableCollection<ParamModel>();
            foreach (var item in indexItem.Params)
            {
                var param = new ParamModel(item.Name, item.Default, item.ResetValue, item.Max, item.Min);
                Params.Add(param);
            }
            
            // Replaces the description with a single paragraph holding the indicator's Explain
            // text.
            rtbDescription.Document = new FlowDocument(new Paragraph(new Run(indexItem.Explain)));
            _paramsBuffer.Clear();
            _paramsBackBuffer.Clear();
            foreach (var item in indexItem.Params)
            {
                _paramsBuffer.Add(new ParamModel(item.Name, item.Default, item.ResetValue, item.Max, item.Min));
                _paramsBackBuffer.Add(new ParamModel(item.Name, item.Default, item.ResetValue, item.Max, item.Min));
            }
            FormulaParamList.ItemsSource = _paramsBuffer;
        }

        /// <summary>
        /// A click on a search result selects the same object in the main list by its position in
        /// _formulaIndexSource, scrolls to it and closes the popup.
        /// </summary>
        private void Grid_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            var grid = sender as Grid;
            var data = grid?.DataContext as QUABERIX.Engine.QFormula.IndexItem;
            if (null == data)
                return;
            FormulaIndexList.SelectedIndex = _formulaIndexSource.IndexOf(data);
            FormulaIndexList.ScrollIntoView(FormulaIndexList.SelectedItem);
            SearchPopup.IsOpen = false;
        }

        /// <summary>
        /// Matches a case-insensitive substring of each displayed name, so "ma" finds both "MACD"
        /// and "EMA". Empty text clears the results and closes the popup.
        /// </summary>
        private void SearchBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var text = SearchBox.Text.ToLower();
            if (string.IsNullOrEmpty(text))
            {
                _searchResultList.Clear();
                SearchPopup.IsOpen = false;
                
                return;
            }
            _searchResultList.Clear();
            foreach (var item in _formulaIndexSource)
            {
                if (item.Name.ToLower().Contains(text))
                {
                    _searchResultList.Add(item);  
                }
            }
            SearchResultList.ItemsSource = _searchResultList;
            SearchPopup.IsOpen = true;
        }

        /// <summary>
        /// Leaves the popup open while the mouse is over the results, so a click there still
        /// reaches Grid_OnMouseDown.
        /// </summary>
        private void Wnd_OnLostFocus(object sender, RoutedEventArgs e)
        {
            if (!SearchResultList.IsMouseOver)
            {
                SearchPopup.IsOpen = false;
            }
        }

        /// <summary>
        /// Keys act only while the popup is open. Up and Down move within the results; from no
        /// selection, Down goes to the first entry. Enter applies the selected result the same way
        /// a click does.
        /// </summary>
        private void SearchBox_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!SearchPopup.IsOpen) return;
            switch (e.Key)
            {
                case Key.Up:
                    if (SearchResultList.SelectedIndex > 0)
                    {
                        SearchResultList.SelectedIndex--;
                        SearchResultList.ScrollIntoView(SearchResultList.SelectedItem);
                    }

                    break;
                case Key.Down:
                    if (SearchResultList.SelectedIndex < SearchResultList.Items.Count - 1 && SearchResultList.Items.Count > 0)
                    {
                        SearchResultList.SelectedIndex++;
                        SearchResultList.ScrollIntoView(SearchResultList.SelectedItem);
                    }
                    break;
                case Key.Enter:
                    var searchModel = SearchResultList.SelectedItem as QUABERIX.Engine.QFormula.IndexItem;
                    // With nothing selected, Enter leaves the popup open.
                    if (null == searchModel)
                        return;
                    FormulaIndexList.SelectedIndex = _formulaIndexSource.IndexOf(searchModel);
                    FormulaIndexList.ScrollIntoView(FormulaIndexList.SelectedItem);
                    SearchPopup.IsOpen = false;

                    break;
            }
        }
    }
}
