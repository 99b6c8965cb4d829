/*
 * Lets the user view and edit a strategy's typed parameters in a grid and writes them back to the
 * current document. On load, each StrategyParam becomes a CheckBoxConfig, NumberConfig,
 * IntegerConfig or TextConfig row according to its value type. Rows move between an editing state
 * (IsEnabled true) and a committed state (IsEnabled false) through the per-row OK and edit
 * buttons. Committing, deleting or importing rebuilds the document's parameter list from the
 * committed rows, stores it through the document manager and publishes an edit message with the
 * group id. A per-key cache keeps earlier values while a row's type is switched, and JSON export
 * and import are also supported.
 */
using HSUCF.WPF.Controls;
using QUABERIX.Common.Controls;
using QUABERIX.Engine.BackTesting;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.ComponentModel;
using HSUCF.WPF.Core;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// AddStrategyConfigWindow.xaml 的交互逻辑
    /// </summary>
    public partial class AddStrategyConfigWindow : HsWindow
    {
        /// <summary>
        /// Rows bound to addStrateDataGrid; a row's IsEnabled flag marks it as being edited (true)
        /// or committed (false), and only committed rows are saved or exported.
        /// </summary>
        public ObservableCollection<BaseConfig> StrategyDataSource { get; set; }

        /// <summary>
        /// Keyed by parameter Key, holds the config objects a row had before its type was changed
        /// in the combo box, so switching back to a type restores the value typed earlier.
        /// </summary>
        Dictionary<string, List<object>> _cacheValue;
        /// <summary>
        /// Null when the parameterless constructor is used; OnSave2Db then returns without saving.
        /// </summary>
        DocumentService _docService;
        /// <summary>
        /// Passed into the StrategyMessage published after each save.
        /// </summary>
        int _groupId;
        /// <summary>
        /// Accepts identifiers that start with a letter or underscore followed by letters, digits
        /// or underscores: "_a1" and "abc2" pass, "1abc" and "a-b" fail.
        /// </summary>
        Regex _regex;
        /// <summary>
        /// Words rejected as keys by OnVerifyBaseConfig, which compares them case-insensitively.
        /// </summary>
        List<string> _reserve;
        public AddStrategyConfigWindow()
        {
            _cacheValue = new Dictionary<string, List<object>>();
            _regex = new Regex("^[a-zA-Z_][a-zA-Z0-9_]*$");
            _reserve = new List<string>()
            {
                "access",
                "add",
                "all",
                "alter",
                "and",
                "any",
                "as",
                "asc",
                "audit",
                "between",
                "by",
                "char",
                "check",
                "cluster",
                "column",
                "comment",
                "compress",
                "connect",
                "create",
                "current",
                "date",
                "decimal",
                "default",
                "delete",
                "desc",
                "distinct",
                "drop",
                "else",
                "exclusive",
                "exists",
                "file",
                "float",
                "for",
                "from",
                "grant",
                "group",
                "having",
                "identified",
                "immediate",
                "in",
                "increment",
                "index",
                "initial",
                "insert",
                "integer",
                "intersect",
                "into",
                "is",
                "level",
                "like",
                "lock",
                "long",
                "maxextents",
                "minus",
                "mlslabel",
                "mode",
                "modify",
                "noaudit",
                "nocompress",
                "not",
                "nowait",
                "null",
                "number",
                "of",
                "offline",
                "on",
                "online",
                "option",
                "or",
                "order",
                "pctfree",
                "prior",
                "privileges",
                "public",
                "raw",
                "rename",
                "resource",
                "revoke",
                "row",
                "rowid",
                "rownum",
                "rows",
                "select",
                "session",
                "set",
                "share",
                "size",
                "smallint",
                "start",
                "successful",
                "synonym",
                "sysdate",
                "table",
                "then",
                "to",
                "trigger",
                "uid",
                "union",
                "unique",
                "user",
                "validate",
                "values",
                "varchar",
                "varchar2",
                "view",
                "whenever",
                "where",
                "and"
            };
            // The Loaded handler fills the grid later, so the document service set by the other
            // constructor after this one returns is already in place when it runs.
            this.InitializeComponent();
            this.StrategyDataSource = new ObservableCollection<BaseConfig>();
            this.Loaded += AddStrategyConfigWindow_Loaded;
        }

        /// <summary>
        /// Chains to the parameterless constructor for the regex, reserved words and grid source,
        /// then keeps the service and group id used when saving.
        /// </summary>
        public AddStrategyConfigWindow(DocumentService documentService, int groupId)
            : this()
        {
            this._docService = documentService;
            this._groupId = groupId;
        }

        /// <summary>
        /// Converts the document's stored parameters into grid rows; any exception, including a
        /// failed parse of a stored value, is logged and leaves the rows added so far.
        /// </summary>
        void AddStrategyConfigWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.addStrateDataGrid.ItemsSource = this.StrategyDataSource;
                // Value is held as an object, so each case turns it into a string with ToString
                // and parses it into the row's own value type.
                foreach (var item in _docService?.CurrentDocument.StrategyInfo.Params)
                {
                    switch (item.ValueType)
                    {
                        case StrategyValueType.Bool:
                            var bc = new CheckBoxConfig(item.Key, bool.Parse(item.Value.ToString()), item.Description);
                            this.StrategyDataSource.Add(bc);
                            break;
                        case StrategyValueType.Double:
                            // Double parameters are edited as decimal in NumberConfig.
                            var nc = new NumberConfig(item.Key, decimal.Parse(item.Value.ToString()), item.Description);
                            this.StrategyDataSource.Add(nc);
                            break;
                        case StrategyValueType.Int:
                            var ic = new IntegerConfig(item.Key, int.Parse(item.Value.ToString()), item.Description);
                            this.StrategyDataSource.Add(ic);
                            break;
                        case StrategyValueType.String:
                            var tc = new TextConfig(item.Key, (string)item.Value, item.Description);
                            this.StrategyDataSource.Add(tc);
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, "AddStrategyConfigWindow_Loaded");
            }
        }

        /// <summary>
        /// Commits one row: the key must be non-empty and pass OnVerifyBaseConfig, then the row
        /// leaves editing mode, its type-switch cache is dropped and the whole committed list is
        /// saved.
        /// </summary>
        private void BaseConfigOkBtn_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as QuaberixSvgButton;
            if (btn != null)
            {
                var item = btn.DataContext as BaseConfig;
                if (item != null)
                {
                    if (string.IsNullOrEmpty(item.Key))
                    {
                        HsMessageBox.Show(Window.GetWindow(this), "参数Key为空", "弹窗提示", System.Windows.MessageBoxButton.OK);
                        return;
                    }
                    string mf;
                    if(!this.OnVerifyBaseConfig(item, out mf))
                    {
                        HsMessageBox.Show(Window.GetWindow(this), string.Format(mf + "！"), "弹窗提示", System.Windows.MessageBoxButton.OK);
                        return;
                    }
                    // Must be cleared before OnSave2Db, which only saves rows with IsEnabled
                    // false.
                    item.IsEnabled = false;
                    // Once committed, the values cached from earlier type switches for this key
                    // are no longer restored.
                    this.UpdateCacheValue(item);
                    this.OnSave2Db();
                }
            }
        }

        /// <summary>
        /// Puts a committed row back into editing mode, but only if its current key still passes
        /// validation.
        /// </summary>
        private void EditBaseConfig_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as QuaberixSvgButton;
            if (btn != null)
            {
                var item = btn.DataContext as BaseConfig;
                if (item != null)
                {
                    string mf;
                    if (!this.OnVerifyBaseConfig(item, out mf))
                    {
                        HsMessageBox.Show(Window.GetWindow(this), string.Format(mf + "！"), "弹窗提示", System.Windows.MessageBoxButton.OK);
                        return;
                    }
                    item.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then removes the row, drops its cached values and saves the
        /// remaining committed rows.
        /// </summary>
        private void DeleteBaseConfig_Click(object sender, RoutedEventArgs e)
        {
            if(HsMessageBox.Show(Window.GetWindow(this), "你确定删除此参数吗？", "弹窗提示", System.Windows.MessageBoxButton.OKCancel) != MessageBoxResult.OK)
            {
                return;
            }
            var btn = sender as QuaberixSvgButton;
            if (btn != null)
            {
                var item = btn.DataContext as BaseConfig;
                if (item != null)
                {
                    this.StrategyDataSource.Remove(item);
                    this.UpdateCacheValue(item);
                    this.OnSave2Db();
                }
            }
        }

        /// <summary>
        /// Replaces a row with a new config of the chosen type, keeping its Key and Description;
        /// picking the type the row already has, or an unknown entry, does nothing.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cmb = sender as HsComboBox;
            if (cmb != null)
            {
                var item = cmb.DataContext as BaseConfig;
                BaseConfig bc = null;
                if (item != null)
                {
                    switch ((cmb.SelectedItem as string))
                    {
                        case "Double":
                            if (item is NumberConfig)
                                return;
                            // Default values for a fresh row of each type; ExchangeItem may
                            // overwrite them with a cached value.
                            bc = new NumberConfig(item.Key, 0.1m, item.Description);
                            break;
                        case "Integer":
                            if (item is IntegerConfig)
                                return;
                            bc = new IntegerConfig(item.Key, 0, item.Description);
                            break;
                        case "String":
                            if (item is TextConfig)
                                return;
                            bc = new TextConfig(item.Key, "", item.Description);
                            break;
                        case "Bool":
                            if (item is CheckBoxConfig)
                                return;
                            bc = new CheckBoxConfig(item.Key, false, item.Description);
                            break;
                        default:
                            return;
                    }
                    // Must run before the row is replaced so the old row is cached and a
                    // previously cached value of the new type is copied into bc.
                    this.ExchangeItem(item, bc);
                    int index = this.StrategyDataSource.IndexOf(item);
                    if (index >= 0 && bc != null)
                    {
                        // The replacement row starts in editing mode and must be committed again
                        // before it is saved.
                        bc.IsEnabled = true;
                        this.StrategyDataSource.RemoveAt(index);
                        this.StrategyDataSource.Insert(index, bc);
                    }
                }
            }
        }

        /// <summary>
        /// dynamic lets Key and Value be read and assigned on the concrete config types, whose
        /// Value types differ. For key "n": TextConfig to Integer caches the TextConfig and leaves
        /// IntegerConfig at 0; switching back to String caches the IntegerConfig and copies the
        /// cached text into the new TextConfig.
        /// </summary>
        void ExchangeItem(dynamic oldItem, dynamic newItem)
        {
            List<object> cItems;
            if (newItem == null || oldItem == null)
                return;
            // On the first switch for a key only the old row is cached, so nothing can be restored
            // yet.
            if (!this._cacheValue.TryGetValue(oldItem.Key, out cItems))
            {
                cItems = new List<object>();
                cItems.Add(oldItem);
                this._cacheValue.Add(oldItem.Key, cItems);
                return;
            }
            if (cItems != null)
            {
                // Only the first object of each type is kept for a key; a later object of a type
                // already in the list is not added.
                if (!cItems.Exists(p => p.GetType().Equals(oldItem.GetType())))
                    cItems.Add(oldItem);
                // Matches on exact runtime type, so the found object's Value has the same type as
                // newItem.Value.
                dynamic targetItem = cItems.Find(p => p.GetType().Equals(newItem.GetType()));
                if (targetItem != null)
                {
                    newItem.Value = targetItem.Value;
                }
            }
        }

        /// <summary>
        /// Drops all cached type-switch values for the key; a missing key is ignored by
        /// Dictionary.Remove.
        /// </summary>
        void UpdateCacheValue(dynamic item)
        {
            this._cacheValue.Remove(item.Key);
        }

        /// <summary>
        /// Returns false with a message for the first failed rule: duplicate key, bad identifier
        /// format, then reserved word.
        /// </summary>
        bool OnVerifyBaseConfig(BaseConfig item, out string msg)
        {
            msg = string.Empty;
            // The row itself is in the collection, so more than one match means another row has
            // the same key; this comparison is case-sensitive, so "Abc" and "abc" can both exist.
            if (this.StrategyDataSource.Count(p => p.Key == item.Key) > 1)
            {
                msg = "此参数与另一个参数存在冲突";
                return false;
            }
            if(!_regex.IsMatch(item.Key))
            {
                msg = "请输入字母或数字或下划线，首位不能为数字";
                return false;
            }
            // Unlike the duplicate check, reserved words match regardless of case, so "SELECT" is
            // rejected.
            if(_reserve.Exists(p=>p.ToLower() == item.Key.ToLower()))
            {
                msg = "Select Update Delete 具有版权的保留关键字";
                return false;
            }
            return true;
        }

        /// <summary>
        /// New rows start as empty text parameters in editing mode.
        /// </summary>
        private void AddParamBtn_Click(object sender, RoutedEventArgs e)
        {
            var tc = new TextConfig("", "");
            tc.IsEnabled = true;
            this.StrategyDataSource.Add(tc);
        }

        /// <summary>
        /// The dialog only closes with a true result when no row is left in editing mode.
        /// </summary>
        private void Ok_Button_Click(object sender, RoutedEventArgs e)
        {
            if (this.StrategyDataSource?.FirstOrDefault(p => p.IsEnabled == true) != null)
            {
                HsMessageBox.Show(Window.GetWindow(this), "参数Key为空", "弹窗提示", System.Windows.MessageBoxButton.OK);
                return;
            }
            this.DialogResult = true;
            this.Close();
        }

        private void RealCancelBtn_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Shows the case-sensitivity hint only while the text box can be edited.
        /// </summary>
        private void HsTextBox_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var txt = sender as HsTextBox;
            if (txt != null)
            {
                txt.Watermark = txt.IsEnabled ? "区分大小写" : string.Empty;
            }
        }

        /// <summary>
        /// Replaces every row with the parameters read from a JSON array of StrategyParam and saves
        /// them; any failure while reading or converting shows a format error.
        /// </summary>
        public void HsButton_Click_Import(object sender, RoutedEventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Multiselect = false;
            fileDialog.Title = "请选择文件";
            fileDialog.Filter = "Json文件(*.json)|*.json";
            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // This StreamReader constructor also detects byte order marks, so files
                    // written by the export's UTF-16 writer are read back correctly.
                    var obj = JsonConvert.DeserializeObject<List<StrategyParam>>(new System.IO.StreamReader(fileDialog.FileName, Encoding.Default).ReadToEnd());
                    // Cleared only after deserialization succeeds, so an unreadable file leaves
                    // the grid as it was.
                    this.StrategyDataSource.Clear();
                    foreach (var item in obj)
                    {
                        switch (item.ValueType)
                        {
                            case StrategyValueType.Bool:
                                var bc = new CheckBoxConfig(item.Key, bool.Parse(item.Value.ToString()), item.Description);
                                this.StrategyDataSource.Add(bc);
                                break;
                            case StrategyValueType.Double:
                                var nc = new NumberConfig(item.Key, decimal.Parse(item.Value.ToString()), item.Description);
                                this.StrategyDataSource.Add(nc);
                                break;
                            case StrategyValueType.Int:
                                var ic = new IntegerConfig(item.Key, int.Parse(item.Value.ToString()), item.Description);
                                this.StrategyDataSource.Add(ic);
                                break;
                            case StrategyValueType.String:
                                var tc = new TextConfig(item.Key, (string)item.Value, item.Description);
                                this.StrategyDataSource.Add(tc);
                                break;
                            default:
                                break;
                        }
                    }
                    // Imported rows are created committed (not in editing mode), so all of them
                    // are saved.
                    OnSave2Db();
                }
                catch (Exception)
                {
                    HsMessageBox.Show(Window.GetWindow(this), "无法导入参数，未识别此格式文件", "弹窗提示", System.Windows.MessageBoxButton.OK);
                }
            }
        }

        /// <summary>
        /// Writes the committed rows as a JSON array of StrategyParam, each marked Fixed, to a file
        /// the user picks.
        /// </summary>
        public void HsButton_Click_Export(object sender, RoutedEventArgs e)
        {
            List<StrategyParam> paras = new List<StrategyParam>();
            // Rows still being edited are left out of the file.
            foreach (var i in this.StrategyDataSource.Where(p=>p.IsEnabled == false))
            {
                var tc = i as TextConfig;
                if (tc != null)
                {
                    paras.Add(new StrategyParam() { Key = tc.Key, ParamType = StrategyParamType.Fixed, ValueType = StrategyValueType.String, Value = tc.Value, Description = tc .Description});
                    continue;
                }
                var nc = i as NumberConfig;
                if (nc != null)
                {
                    paras.Add(new StrategyParam() { Key = nc.Key, ParamType = StrategyParamType.Fixed, ValueType = StrategyValueType.Double, Value = nc.Value, Description = nc.Description });
                    continue;
                }
                var bc = i as CheckBoxConfig;
                if (bc != null)
                {
                    paras.Add(new StrategyParam() { Key = bc.Key, ParamType = StrategyParamType.Fixed, ValueType = StrategyValueType.Bool, Value = bc.Value, Description = bc.Description });
                    continue;
                }
                var ic = i as IntegerConfig;
                if (ic != null)
                {
                    paras.Add(new StrategyParam() { Key = ic.Key, ParamType = StrategyParamType.Fixed, ValueType = StrategyValueType.Int, Value = ic.Value, Description = ic.Description });
                    continue;
                }
            }
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.DefaultExt = ".json";
            fileDialog.Filter = $"参数文件|*.json";
            fileDialog.FilterIndex = 1;
            // Suggested file name ends with the current strategy's name, or nothing when there is
            // no document service.
            fileDialog.FileName = "自定义参数命名_" + this._docService?.CurrentDocument.StrategyInfo.StrategyName + ".json";
            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    var json = JsonConvert.SerializeObject(paras);
                    using (System.IO.FileStream fs = new System.IO.FileStream(fileDialog.FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                    {
                        // Encoding.Unicode writes UTF-16 with a byte order mark, which the
                        // import's reader recognises.
                        using (System.IO.StreamWriter mySw = new System.IO.StreamWriter(fs, Encoding.Unicode))
                        {
                            mySw.Write(json);
                            mySw.Close();
                        }
                        fs.Close();
                    }
                }
                catch (Exception)
                {
                    HsMessageBox.Show(Window.GetWindow(this), "无法导出参数到文件中", "弹窗提示", System.Windows.MessageBoxButton.OK);
                }
            }
            fileDialog.Dispose();
        }

        /// <summary>
        /// Rebuilds the document's parameter list from committed rows, stores it and notifies other
        /// parts through the event aggregator; exceptions are logged.
        /// </summary>
        void OnSave2Db()
        {
            try
            {
                if (this._docService == null)
                    return;
                // The list is cleared and rebuilt, so rows still in editing mode and deleted rows
                // both disappear from the saved parameters.
                this._docService.CurrentDocument.StrategyInfo.Params.Clear();
                foreach (var item in this.StrategyDataSource.Where(p=>p.IsEnabled==false))
                {
                    var tc = item as TextConfig;
                    if (tc != null)
                    {
                        this._docService.CurrentDocument.StrategyInfo.Params.Add(new StrategyParam() { Key = tc.Key, ParamType = StrategyParamType.Fixed, ValueType = StrategyValueType.String, Value = tc.Value, Description=tc.Description });
                        continue;
                    }
                    var nc = item as NumberConfig;
                    if (nc != null)
                    {
                        this._docService.CurrentDocument.StrategyInfo.Params.Add(new StrategyParam() { Key = nc.Key, ParamType = StrategyParamType.Fixed, ValueType = StrategyValueType.Double, Value = nc.Value, Description = nc.Description });
                        continue;
                    }
                    var bc = item as CheckBoxConfig;
                    if (bc != null)
                    {
                        this._docService.CurrentDocument.StrategyInfo.Params.Add(new StrategyParam() { Key = bc.Key, ParamType = StrategyParamType.Fixed, ValueType = StrategyValueType.Bool, Value = bc.Value, Description = bc.Description });
                        continue;
                    }
                    var ic = item as IntegerConfig;
                    if (ic != null)
                    {
                        this._docService.CurrentDocument.StrategyInfo.Params.Add(new StrategyParam() { Key = ic.Key, ParamType = StrategyParamType.Fixed, ValueType = StrategyValueType.Int, Value = ic.Value, Description = ic.Description});
                        continue;
                    }
                }
                // Stores the rebuilt parameters before the edit message is published, so handlers
                // of the message see the saved state.
                this._docService.CurrentDocument.Manager.Update(this._docService.CurrentDocument.StrategyInfo);
                StrategyMessage msg = new StrategyMessage(StrategyMessageType.Edit, this._docService.CurrentDocument.StrategyInfo, this._groupId);
                UcfContext.EventAggregator.Publish(msg);
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, "OnSave2Db");
            }
        }
    }
}
