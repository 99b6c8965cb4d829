/*
 * A WPF dialog that edits one formula's input parameters and its plot styles (name, size, colour,
 * chart type), with each change applied to the formula engine as it is made. Parameters are loaded
 * from the engine's formula index into an observable grid, and every edit is written back to that
 * index through SetFormulaIndex at once. Plot styles come from the stored indicator configuration,
 * or are derived from the formula text when no configuration exists, and are only written to the
 * configuration file on OK. Two flags record which kind of edit happened, so that cancelling or
 * closing without OK can restore the values held when the window opened. Every change raises both
 * change events so listeners can redraw.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using HSUCF.WPF.Controls;
using QUABERIX.Engine.QFormula;
using QUABERIX.Tool.QFormulaTool.Model;

namespace QUABERIX.Tool.QFormulaTool
{
    /// <summary>
    /// ModifyDisplayWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ModifyDisplayWindow : HsWindow
    {
        /// <summary>
        /// Engine supplied by the caller; it provides the formula index and the indicator
        /// configuration, and receives every parameter change.
        /// </summary>
        private QFormulaEngine qFormulaEngine;
        private string formulaName;
        /// <summary>
        /// Selects the configuration entry: true uses the formula name as is, false appends "副图".
        /// </summary>
        private bool isKline;
        /// <summary>
        /// Set by any parameter edit; at close without OK it causes the loaded parameters to be
        /// written back.
        /// </summary>
        private bool internalEditParms;
        /// <summary>
        /// Set by any plot-style edit; it makes OK write the configuration file and a cancel
        /// re-read the stored styles.
        /// </summary>
        private bool internalEditIndParms;
        /// <summary>
        /// Gate for OnFormulaParamsChanged; the reset button clears it while it rewrites several
        /// rows so only one save follows.
        /// </summary>
        private bool internalEdit;
        private FormulaIndexRoot indexRoot;
        /// <summary>
        /// Plot styles as loaded when the window opened, used when restoring or writing with clear
        /// set.
        /// </summary>
        private List<IndicatorParam> curIndParams;
        /// <summary>
        /// Parameter list as loaded from the index; Save(false) assigns a new list to the index
        /// item, so this reference still holds the values from opening time.
        /// </summary>
        private List<Param> curParams;
        /// <summary>
        /// Tells OnClosed whether the OK button closed the window, so the revert step is skipped.
        /// </summary>
        private bool CloseByOk;

        public event IndicatorParamHandler IndicatorParamChanged;

        /// <summary>
        /// 公式参数改变事件
        /// </summary>
        [Obsolete("请使用IndicatorParamChanged")]
        public event EventHandler FormulaParamChanged;

        /// <summary>
        /// Both events fire on every edit; the second carries the formula name and a fresh copy of
        /// the current styles.
        /// </summary>
        internal void RaiseChanged()
        {
            FormulaParamChanged?.Invoke(this, new EventArgs());
            IndicatorParamChanged?.Invoke(this.formulaName, this.GetIndParms());
        }

        /// <summary>
        /// 指标参数
        /// </summary>
        public ObservableCollection<IndicatorParamsModel> IndicatorParams { get; set; }

        /// <summary>
        /// 公式参数
        /// </summary>
        public ObservableCollection<ParamModel> Params { get; set; }
        public ModifyDisplayWindow()
        {
            // Parameter changes are handled from the start; the overloaded constructor chains
            // here, so this runs before the fields below are set.
            internalEdit = true;
            InitializeComponent();
        }
        /// <param name="indicatorName">指标配置名或指标名</param>
        public ModifyDisplayWindow(QFormulaEngine engine, string indicatorName, bool isKline = true):this()
        {
            this.qFormulaEngine = engine;
            this.formulaName = indicatorName;
            this.isKline = isKline;
            this.curParams = new List<Param>();
            this.curIndParams = new List<IndicatorParam>();

            // The index root must be set before InitFormulaParameters, which returns early when it
            // is null.
            this.indexRoot = this.qFormulaEngine.GetFormulaIndexRoot();

            this.Title = indicatorName + " -[图形参数]";
            // Builds IndicatorParams, which has to exist before it is bound to the style grid on
            // the next line.
            GetConfigRoot();
            this.displayDataGrid.ItemsSource = IndicatorParams;
            InitFormulaParameters();
        }
        private IndicatorConfigRoot indicatorConfigRoot;
        /// <summary>
        /// 更新指标配置
        /// </summary>
        private void GetConfigRoot()
        {
            this.indicatorConfigRoot = this.qFormulaEngine.GetIndicatorConfigRoot();

            // For a formula named N, a K-line window looks up "N" and any other window looks up
            // "N副图".
            var configName = this.isKline ? this.formulaName : this.formulaName + "副图";
            if (this.indicatorConfigRoot != null &&
                this.indicatorConfigRoot.IndicatorConfig?.Items?.Exists(x => x.Name == configName) == true)
            {
                currentConfig =
               this.indicatorConfigRoot.IndicatorConfig?.Items?.Find(x => x.Name == configName);
                if (currentConfig == null)
                {
                    return;
                }
                // Each stored entry becomes a grid row, except "指标颜色", which is kept out of the
                // grid but still held in curIndParams.
                this.IndicatorParams = new ObservableCollection<IndicatorParamsModel>();
                int index = 1;
                foreach (var item in currentConfig.Params)
                {
                    if(item.Name=="指标颜色")
                        continue;
                    // For "系统版本" the rows are labelled by position, "绘图定义（1）", "绘图定义（2）" and so
                    // on; the counter only advances in that case.
                    var indicatorParam = new IndicatorParamsModel()
                    {
                        Name = this.formulaName == "系统版本" ? string.Format("绘图定义（{0}）", index++) : item.Name,
                        Size = item.Size,
                        Color = item.Color,
                        ChartType = item.ChartType
                    };

                    this.IndicatorParams.Add(indicatorParam);
                    // Any change to a row's properties marks styles as edited and raises the
                    // change events.
                    indicatorParam.PropertyChanged += OnIndicatorParametersChanged;
                }
                this.curIndParams = currentConfig.Params;
                return;
            }

            #region 如果指标配置文件未找到

            //未找到指标配置文件
            this.indexRoot = qFormulaEngine.GetFormulaIndexRoot();
            if (this.indexRoot == null)
                return;
            var index1 = this.indexRoot.Index.Items.Find(x => x.Name == formulaName);

            if (null == index1)
                return;
            this.InitIndicatorParameters(index1.Content);

            // Nothing is written here; the engine only re-reads its configuration, so the defaults
            // reach the file only if OK saves an edit.
            qFormulaEngine.ReloadIndicatorConfigRoot();

            #endregion
        }
        /// <summary>
        /// 用内容初始默认值
        /// </summary>
        private void InitIndicatorParameters(string content)
        {
            // The formula text is split into statements on "#" and a line end (XML reads give LF). Statements
            // containing a tab and "//" are skipped. The plotted name is the text before the first
            // colon, so "MA5:..." gives "MA5".
            string[] arr = Regex.Split(content, "#\r?\n");
            // Row position, used to choose a default colour and, for "系统版本", the row label.
            int i = 0;
            this.IndicatorParams = new ObservableCollection<IndicatorParamsModel>();
            foreach (var ar in arr)
            {
                if (ar.Contains("\t//"))
                    continue;
                if (ar.Split(':')[0] == "指标颜色")
                    continue;
                var indicatorParam = new IndicatorParamsModel()
                {
                    Name = this.formulaName == "系统版本" ? string.Format("绘图定义（{0}）", i + 1) : ar.Split(':')[0],
                    Size = 1,
                    Color = GetSolidColorBrush(i).ToString(),
                    ChartType = "曲线"
                };

                this.IndicatorParams.Add(indicatorParam);
                indicatorParam.PropertyChanged += OnIndicatorParametersChanged;
                //一并将绘图样式更新
                this.curIndParams.Add(new IndicatorParam()
                {
                    Name = ar.Split(':')[0],
                    Size = 1,
                    Color = GetSolidColorBrush(i).ToString(),
                    ChartType = "曲线"
                });
                i++;
            }
        }
        IndicatorItem currentConfig;
        /// <summary>
        /// 公式参数改变
        /// </summary>
        private void DataGridCell_ErrorOfValue(object sender, ValidationErrorEventArgs e)
        {
            // The validation error is consumed here and the value is corrected instead.
            e.Handled = true;
            var hsNumericUpDown = sender as HsNumericUpDown;
            if (hsNumericUpDown == null)
            {
                return;
            }
            var dataSource = hsNumericUpDown.DataContext as ParamModel;
            if (dataSource == null)
            {
                return;
            }
            // An empty box falls back to the reset value; an out-of-range one is clamped, so with
            // Min 1 and Max 100 an entry of 150 becomes 100 and -3 becomes 1.
            if (hsNumericUpDown.Value == null)
            {
                hsNumericUpDown.Value = Convert.ToDecimal(dataSource.ResetValue);
            }
            else
            {
                var srcValue = Convert.ToDouble(hsNumericUpDown.Value);
                if (srcValue > dataSource.MaxValue || srcValue < dataSource.MinValue)
                {
                    var val = srcValue > dataSource.MaxValue ? dataSource.MaxValue : dataSource.MinValue;
                    hsNumericUpDown.Value = Convert.ToDecimal(val);
                }
            }
        }
        /// <summary>
        /// 指标绘图颜色属性改变
        /// </summary>
        private void OnIndicatorParametersChanged(object sender, PropertyChangedEventArgs args)
        {
            // Styles are only recorded as edited here; they are written to the configuration file
            // when OK is pressed.
            internalEditIndParms = true;
            RaiseChanged();
        }
        /// <summary>
        /// 获取绘图样式
        /// </summary>
        private List<IndicatorParam> GetIndParms()
        {
            // A new list is built so receivers of the event cannot alter the grid models; trailing
            // spaces are trimmed from each name.
            var indParms = new List<IndicatorParam>();
            foreach (var item in IndicatorParams)
            {
                indParms.Add(new IndicatorParam()
                {
                    Name = item.Name.TrimEnd(' '),
                    Size = item.Size,
                    Color = item.Color,
                    ChartType = item.ChartType
                });
            }
            return indParms;
        }

        #region Param

        /// <summary>
        /// 初始化公式参数
        /// </summary>
        private void InitFormulaParameters()
        {
            // Without an index root or a matching entry the parameter grid stays unbound and the
            // description stays empty.
            if (this.indexRoot == null)
                return;
            var index = this.indexRoot.Index.Items.FirstOrDefault(x => x.Name == this.formulaName);

            if (null == index)
                return;

            this.rtbDescription.Text = "指标说明：" + index.Explain;

            Params = new ObservableCollection<ParamModel>();
            foreach (var item in index.Params)
            {
                // Each row keeps the current value (Default) together with its reset value and
                // bounds, used by clamping and the reset button.
                var param = new ParamModel(item.Name, item.Default, item.ResetValue, item.Max, item.Min);
                Params.Add(param);

                param.PropertyChanged += OnFormulaParamsChanged;
            }
            //重置
            this.curParams = index.Params;

            this.dgvParams.ItemsSource = Params;

        }
        /// <summary>
        /// 参数值改变
        /// </summary>
        private void OnFormulaParamsChanged(object sender, PropertyChangedEventArgs args)
        {
            // Only Value changes count, and only while internalEdit is set, so the reset loop does
            // not save once per row.
            if (args.PropertyName == "Value" && internalEdit)
            {
                ParamChanged();
            }
        }

        /// <summary>
        /// 公式参数改变
        /// </summary>
        private void ParamChanged()
        {
            // The edit is pushed to the engine at once and the listeners are told, before OK or
            // cancel.
            internalEditParms = true;
            Save(false);
            RaiseChanged();
        }

        /// <summary>
        /// 修改公式参数
        /// </summary>
        /// <param name="clear">是否重置</param>
        private void Save(bool clear = false)
        {
            // With clear set, the list captured at open is put back; otherwise a list is built
            // from the grid's current values.
            var paramModels = new List<Param>();
            if (clear)
            {
                paramModels = this.curParams;
            }
            else
                foreach (var item in Params)
                {
                    paramModels.Add(new Param
                    {
                        Name = item.Name,
                        Default = item.Value,
                        ResetValue = item.ResetValue,
                        Max = item.MaxValue,
                        Min = item.MinValue
                    });
                }

            // If the formula is no longer in the index the engine is left untouched.
            var index = indexRoot.Index.Items.Find(x => x.Name == formulaName);


            if (null == index)
            {
                return;
            }

            // The index item's parameter list is replaced, not edited in place, which keeps
            // curParams unchanged for a later restore.
            indexRoot.Index.Items[indexRoot.Index.Items.FindIndex(x => x.Name == formulaName)].Params = paramModels;
            var indexItem = this.indexRoot.Index.Items[this.indexRoot.Index.Items.FindIndex(x => x.Name == formulaName)];

            //修改全局变量
            this.qFormulaEngine.SetFormulaIndex(this.indexRoot);
        }
        /// <summary>
        /// 修改参数
        /// </summary>
        private void OnFormulaParamsChanged(double targetValue, ParamModel paramModel)
        {
            // Example: rows A=5 and B=20 with a step on A to 6 give the list A=6, B=20.
            var paramModels = new List<Param>();
            foreach (var item in Params)
            {
                if (item.Name == paramModel.Name)
                {
                    paramModels.Add(new Param
                    {
                        Name = item.Name,
                        Default = targetValue,
                        ResetValue = item.ResetValue,
                        Max = item.MaxValue,
                        Min = item.MinValue
                    });
                }
                else
                {
                    paramModels.Add(new Param
                    {
                        Name = item.Name,
                        Default = item.Value,
                        ResetValue = item.ResetValue,
                        Max = item.MaxValue,
                        Min = item.MinValue
                    });
                }
            }

            var index = indexRoot.Index.Items.Find(x => x.Name == formulaName);


            if (null == index)
            {
                return;
            }

            indexRoot.Index.Items[indexRoot.Index.Items.FindIndex(x => x.Name == formulaName)].Params = paramModels;
            var indexItem = this.indexRoot.Index.Items[this.indexRoot.Index.Items.FindIndex(x => x.Name == formulaName)];

            //修改全局变量
            this.qFormulaEngine.SetFormulaIndex(this.indexRoot);
        }

        #endregion

        #region Config
        /// <summary>
        /// 公式基础配置文件改变
        /// </summary>
        private void FormulaDataChanged(bool clear = false)
        {
            // With clear set, the styles as first loaded are written. Otherwise the current grid
            // rows are written, followed by any stored "指标颜色" entry.
            var arm = clear ? this.curIndParams : this.GetIndParms();
            if (!clear && this.curIndParams != null)
                arm.AddRange(this.curIndParams.Where(x => x.Name == "指标颜色"));
            var configName = this.isKline ? this.formulaName : this.formulaName + "副图";

            var indicatorItem = new IndicatorItem()
            {
                Name = configName,
                Params = arm
            };
            // An entry with the same name is replaced whole; otherwise it is appended.
            if (indicatorConfigRoot != null)
            {
                //修改
                if (this.indicatorConfigRoot.IndicatorConfig.Items.Exists(x => x.Name == configName))
                {
                    this.indicatorConfigRoot.IndicatorConfig.Items[
                        this.indicatorConfigRoot.IndicatorConfig.Items.FindIndex(x => x.Name == configName)] =
                        indicatorItem;
                }
                else
                {
                    //添加至配置文件
                    this.indicatorConfigRoot.IndicatorConfig.Items.Add(indicatorItem);
                }
            }
            else
            {
                //如果为空
                this.indicatorConfigRoot = new IndicatorConfigRoot();
                this.indicatorConfigRoot.IndicatorConfig = new IndicatorConfig();
                this.indicatorConfigRoot.IndicatorConfig.Items = new List<IndicatorItem>();
                this.indicatorConfigRoot.IndicatorConfig.Items.Add(indicatorItem);
            }

            // The whole configuration is serialized as XML and written in UTF-8 over the file at
            // IndicatorConfigPath.
            File.WriteAllText(this.qFormulaEngine.IndicatorConfigPath,
                XmlSerializerHelper.Serialize(this.indicatorConfigRoot), Encoding.UTF8);

            // The engine re-reads the file so later lookups see the saved styles.
            this.qFormulaEngine.ReloadIndicatorConfigRoot();
        }
        #endregion

        #region 事件
        /// <summary>
        /// 确定点击
        /// </summary>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Set before Close so OnClosed skips the revert step.
            CloseByOk = true;
            // Parameter edits are already in the engine; OK only needs to persist styles, and only
            // when they were changed.
            if (this.internalEditIndParms)
                this.FormulaDataChanged();
            this.Close();
        }

        private System.Windows.Media.SolidColorBrush GetSolidColorBrush(int index)
        {
            // Ten theme brushes looked up from application resources, one per default plot line.
            System.Windows.Media.SolidColorBrush[] brushs = {
                System.Windows.Application.Current.TryFindResource("MainColorBrush") as SolidColorBrush,
                System.Windows.Application.Current.TryFindResource("PopUpMenuBorderBrush") as SolidColorBrush,
                System.Windows.Application.Current.TryFindResource("SplitLineColorBrush") as SolidColorBrush,
                System.Windows.Application.Current.TryFindResource("LabelsForegroundBrush") as SolidColorBrush,
                System.Windows.Application.Current.TryFindResource("StockSymbolForegroundBrush") as SolidColorBrush,
                System.Windows.Application.Current.TryFindResource("WhiteColorBrush") as SolidColorBrush,
                System.Windows.Application.Current.TryFindResource("RiseColorBrush") as SolidColorBrush,
                System.Windows.Application.Current.TryFindResource("FallColorBrush") as SolidColorBrush,
                System.Windows.Application.Current.TryFindResource("OpenPendingOrderColorBrush") as SolidColorBrush,
                System.Windows.Application.Current.TryFindResource("IndicatorBarLabelForegroundBrush") as SolidColorBrush
            };
            // Positions above 9 wrap around, so the 13th row (index 12) gets brush 2,
            // SplitLineColorBrush.
            if (index > 9)
            {
                index %= 10;
            }

            return brushs[index];
        }
        /// <summary>
        /// 增加
        /// </summary>
        private void NumericUpDown_ValueIncremented(object sender, NumericUpDownChangedRoutedEventArgs e)
        {
            var hsNumericUpDown = sender as HsNumericUpDown;
            if (hsNumericUpDown == null)
            {
                return;
            }
            var dataSource = hsNumericUpDown.DataContext as ParamModel;
            if (dataSource == null)
            {
                return;
            }
            // The control value is read as a nullable double so it can be compared with the
            // model's bounds.
            var currentValue = (double?)hsNumericUpDown.Value;
            // An empty box is filled with the minimum, the binding is pushed to the model, and the
            // change is saved.
            if (currentValue == null)
            {
                hsNumericUpDown.Value = Convert.ToDecimal(dataSource.MinValue);
                hsNumericUpDown.BindingGroup.UpdateSources();
                ParamChanged();
                e.Handled = true;
                return;
            }

            // Below the maximum the engine receives value plus one, so with value 5 and maximum 10
            // it stores 6; e.Handled is left unset on this path.
            if (currentValue < dataSource.MaxValue)
            {
                this.internalEditParms = true;
                OnFormulaParamsChanged(currentValue.Value + 1, dataSource);
                RaiseChanged();
                return;
            }
            else if (currentValue != dataSource.Value)
            {
                hsNumericUpDown.Value = Convert.ToDecimal(dataSource.MaxValue);
                hsNumericUpDown.BindingGroup.UpdateSources();
                ParamChanged();
            }
            e.Handled = true;
        }
        /// <summary>
        /// 减少
        /// </summary>
        private void NumericUpDown_ValueDecremented(object sender, NumericUpDownChangedRoutedEventArgs e)
        {
            var hsNumericUpDown = sender as HsNumericUpDown;
            if (hsNumericUpDown == null)
            {
                return;
            }
            var dataSource = hsNumericUpDown.DataContext as ParamModel;
            if (dataSource == null)
            {
                return;
            }
            // Mirrors the increment handler with the minimum as the bound.
            var currentValue = (double?)hsNumericUpDown.Value;
            if (currentValue != null)
            {
                if (currentValue > dataSource.MinValue)
                {
                    this.internalEditParms = true;
                    // Above the minimum the engine receives value minus one, so 5 with minimum 1
                    // stores 4.
                    OnFormulaParamsChanged(currentValue.Value - 1, dataSource);
                    RaiseChanged();
                    return;
                }
                else if (currentValue != dataSource.Value)
                {
                    hsNumericUpDown.Value = Convert.ToDecimal(dataSource.MinValue);
                    hsNumericUpDown.BindingGroup.UpdateSources();
                    ParamChanged();
                }
            }
            else
            {
                // An empty box is set to the minimum and saved, the same as in the increment
                // handler.
                hsNumericUpDown.Value = Convert.ToDecimal(dataSource.MinValue);
                hsNumericUpDown.BindingGroup.UpdateSources();
                ParamChanged();
            }
            e.Handled = true;
        }
        /// <summary>
        /// 失去焦点
        /// </summary>
        private void NumericUpDown_OnLostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving a box saves every row's current value, catching typed entries that did not
            // step.
            this.internalEditParms = true;
            Save();
            RaiseChanged();
        }

        private void btnRestParams_Click(object sender, RoutedEventArgs e)
        {
            // Property-change saves are suppressed while rows are reset, so three changed rows
            // give one save, not three.
            internalEdit = false;
            var isChange = false;
            foreach (var item in Params)
            {
                if (item.Value != item.ResetValue)
                {
                    item.Value = item.ResetValue;
                    isChange = true;
                }
            }

            internalEdit = true;

            // Nothing is saved or raised when every row already held its reset value.
            if (isChange)
            {
                ParamChanged();
            }

        }

        /// <summary>
        /// 关闭窗口时
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Closing by any route other than OK, such as the title bar, restores the values held
            // at opening.
            if (!CloseByOk)
            {
                this.EditStatus();
            }
            // Cleared so the flag does not carry into a later close.
            CloseByOk = false;
        }
        /// <summary>
        /// 改变关闭窗口的状态
        /// </summary>
        private void EditStatus()
        {
            if (this.internalEditIndParms)
            {
                // Styles were only held in memory, so re-reading the stored configuration gives
                // back the saved styles.
                GetConfigRoot();
            }
            if (this.internalEditParms)
            {
                // Writes the parameter list captured at opening back into the engine's index.
                Save(true);
            }
            // Listeners are told once so they redraw with the restored values.
            if (this.internalEditParms || internalEditIndParms)
            {
                RaiseChanged();
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Restores the values held at opening before the window closes.
            this.EditStatus();
            this.Close();
        }
        #endregion
    }
}
