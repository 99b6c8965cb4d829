/*
 * Builds a grid of monthly return rates with one row per year and one column per month.
 * OnApplyTemplate looks up three named template parts, fills the month header with "1" to "12",
 * inserts twelve cell columns and sizes them. UpdateData then turns MonthReturnDetails into one
 * RevenueVM row per year, newest year first, and binds the list of years to the row header.
 * Replacing the collection, or changing what it holds, triggers a full rebuild, but only after
 * _isTemplateApplied has been set. Each cell's text, background and foreground are bound to one
 * MonthRates entry through the two converters, and column widths follow the grid's SizeChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using HSUCF.WPF.Controls;
using QUABERIX.Core;
using Newtonsoft.Json;
using System.ComponentModel;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// 策略收益分析视图控件
    /// </summary>
    public class QuaberixStrategyRevenueHeatMap : ComponentBase
    {
        #region 字段
        private HsListBox _headerList;
        private HsListBox _headerMonth;
        private HsDataGrid _mainContent;
        /// <summary>
        /// Set once in OnApplyTemplate; every rebuild checks it, so UpdateData does not run before
        /// the template parts have been looked up.
        /// </summary>
        private bool _isTemplateApplied = false;

        #endregion

        #region 公开依赖属性


        /// <summary>
        /// 数据单元格宽度Id
        /// </summary>
        public static DependencyProperty DataCellWidthProperty = DependencyProperty.Register("DataCellWidth"
            , typeof(double), typeof(QuaberixStrategyRevenueHeatMap), new PropertyMetadata(93d));
        /// <summary>
        /// 数据单元格宽度属性
        /// </summary>
        public double DataCellWidth
        {
            // Defaults to 93. CalculateControlSize overwrites it with the grid width minus 12,
            // divided by 12, and every cell Label binds its Width and MaxWidth to it.
            get { return (double)GetValue(QuaberixStrategyRevenueHeatMap.DataCellWidthProperty); }
            set { SetValue(QuaberixStrategyRevenueHeatMap.DataCellWidthProperty, value); }
        }

        /// <summary>
        /// 数据行高Id
        /// </summary>
        public static DependencyProperty ItemRowHeightProperty
            = DependencyProperty.Register("ItemRowHeight", typeof(double), typeof(QuaberixStrategyRevenueHeatMap), new PropertyMetadata(22d));
        /// <summary>
        /// 数据行高属性
        /// </summary>
        public double ItemRowHeight
        {
            // Defaults to 22, but CalculateControlSize sets it to 30 whenever the grid part
            // exists. Cell Labels bind their Height to it, and UpdateData uses it to set the grid
            // height.
            get { return (double)GetValue(QuaberixStrategyRevenueHeatMap.ItemRowHeightProperty); }
            set { SetValue(QuaberixStrategyRevenueHeatMap.ItemRowHeightProperty, value); }
        }


        /// <summary>
        /// 月度收益明细Id
        /// </summary>
        public static DependencyProperty MonthReturnDetailsProperty
            = DependencyProperty.Register("MonthReturnDetails", typeof(ObservableCollection<MonthReturnModel>), typeof(QuaberixStrategyRevenueHeatMap), new PropertyMetadata(new PropertyChangedCallback(Calculate)));

        /// <summary>
        /// Runs whenever MonthReturnDetails is replaced, including the assignment in the
        /// constructor. Before the template is applied the parts are not found yet, so the rebuild
        /// is left to OnApplyTemplate. Changes inside the same collection do not raise this
        /// callback; they rebuild through MonthReturnDetails_CollectionChanged.
        /// </summary>
        private static void Calculate(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var aList = d as QuaberixStrategyRevenueHeatMap;

            if (aList != null)
            {
                // Unhooking the replaced collection stops its later changes from rebuilding this
                // control.
                var oldItems = e.OldValue as ObservableCollection<MonthReturnModel>;
                if (oldItems != null)
                {
                    oldItems.CollectionChanged -= aList.MonthReturnDetails_CollectionChanged;
                }
                var newItems = e.NewValue as ObservableCollection<MonthReturnModel>;
                if (newItems != null)
                {
                    newItems.CollectionChanged += aList.MonthReturnDetails_CollectionChanged;
                }
            }

            if (aList == null || !aList._isTemplateApplied)
            {
                return;
            }
            aList.UpdateData();
        }

        /// <summary>
        /// Any Add, Remove, Replace or Reset on the current collection rebuilds every row; nothing
        /// is updated in place.
        /// </summary>
        private void MonthReturnDetails_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_isTemplateApplied)
            {
                UpdateData();
            }
        }
        /// <summary>
        /// 月度收益明细属性
        /// </summary>
        public ObservableCollection<MonthReturnModel> MonthReturnDetails
        {
            get { return (ObservableCollection<MonthReturnModel>)GetValue(QuaberixStrategyRevenueHeatMap.MonthReturnDetailsProperty); }
            set { SetValue(QuaberixStrategyRevenueHeatMap.MonthReturnDetailsProperty, value); }
        }
        #endregion

        /// <summary>
        /// 静态构造
        /// </summary>
        static QuaberixStrategyRevenueHeatMap()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixStrategyRevenueHeatMap), new FrameworkPropertyMetadata(typeof(QuaberixStrategyRevenueHeatMap)));
        }

        /// <summary>
        /// 构造
        /// </summary>
        public QuaberixStrategyRevenueHeatMap()
        {
            // The assignment goes through Calculate, which subscribes to the empty collection; the
            // template is not applied yet, so nothing is rebuilt here.
            this.MonthReturnDetails = new ObservableCollection<MonthReturnModel>();
        }

        /// <summary>
        /// 应用模板
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template can be applied more than once. The guard keeps the twelve columns from
            // being inserted again and SizeChanged from being subscribed twice.
            if (_isTemplateApplied)
            {
                return;
            }
            _isTemplateApplied = true;

            this._headerList = VisualTreeOper.FindFirstVisualChild<HsListBox>(this, "HeaderList");
            this._headerMonth = VisualTreeOper.FindFirstVisualChild<HsListBox>(this, "HeaderMonth");
            this._mainContent = VisualTreeOper.FindFirstVisualChild<HsDataGrid>(this, "MainContent");

            // Header labels "1" to "12", one for each column added by AddDataColumn.
            List<string> aList = new List<string>();
            for (int i = 1; i <= 12; i++)
            {
                aList.Add(i.ToString());
            }
            if (_headerMonth != null)
            {
                _headerMonth.ItemsSource = aList;
            }
            if (this._mainContent != null)
            {
                this._mainContent.SizeChanged += new SizeChangedEventHandler(this.MainContent_SizeChanged);
            }

            // Columns must exist before CalculateControlSize sets their widths. UpdateData then
            // shows any data that was assigned before the template was applied.
            AddDataColumn();
            CalculateControlSize();
            UpdateData();
        }

        /// <summary>
        /// 当控件部分播放完成时发生。
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);

        }

        /// <summary>
        /// 更新数据
        /// </summary>
        private void UpdateData()
        {
            try
            {
                // Distinct years, sorted newest first. The header list and the grid rows use this
                // same order, so row n and header entry n refer to the same year.
                var _years = this.MonthReturnDetails.Select(c => c.Year).Distinct().OrderByDescending(y => y).ToList();

                this._headerList.ItemsSource = _years;

                ObservableCollection<RevenueVM> aViewModels = new ObservableCollection<RevenueVM>();

                foreach (int year in _years)
                {
                    RevenueVM aVM = new RevenueVM();
                    // Each record writes MonthRates[Month - 1], so Month must be 1 to 12. Months
                    // with no record stay "", which both converters treat as zero. If a year and
                    // month appear twice, the later record in collection order wins.
                    foreach (MonthReturnModel item in this.MonthReturnDetails.Where(c => c.Year == year).OrderBy(c => c.Month))
                    {
                        // The percent format multiplies by 100, so a Rate of 0.1234 becomes
                        // "12.34%"; the converters parse this text back.
                        aVM.MonthRates[item.Month - 1] = item.Rate.ToString("0.00%");
                    }

                    aViewModels.Add(aVM);
                }

                this._mainContent.ItemsSource = aViewModels;

                // Years times row height, plus 6: three years at a row height of 30 give 96.
                this._mainContent.Height = _years.Count * this.ItemRowHeight + 6;
            }
            catch { }
        }

        /// <summary>
        /// 添加数据列
        /// </summary>
        private void AddDataColumn()
        {
            // Without the grid part, no month columns are created and the control shows no cells.
            if (_mainContent == null || _mainContent.Columns == null)
            {
                return;
            }

            for (int i = 0; i < 12; i++)
            {
                DataGridTemplateColumn aColumn = new DataGridTemplateColumn();

                FrameworkElementFactory aLabelfactory = new FrameworkElementFactory(typeof(Label));
                // Source = this makes the binding read the control's property instead of the row's
                // RevenueVM, which is the cell's DataContext.
                aLabelfactory.SetBinding(Label.HeightProperty, new Binding("ItemRowHeight") { Mode = BindingMode.OneWay, Source = this });
                // The indexed path ties column i to month i + 1 of the row's MonthRates.
                aLabelfactory.SetBinding(Label.ContentProperty, new Binding(string.Format(@"MonthRates[{0}]", i)));

                aLabelfactory.SetBinding(Label.BackgroundProperty,
                    new Binding(string.Format(@"MonthRates[{0}]", i))
                        { Converter = new RevenueBackgroundConverter() });
                aLabelfactory.SetBinding(Label.WidthProperty, new Binding("DataCellWidth") { Mode = BindingMode.TwoWay, Source = this });
                aLabelfactory.SetBinding(Label.MaxWidthProperty, new Binding("DataCellWidth") { Mode = BindingMode.TwoWay, Source = this });

                aLabelfactory.SetValue(Label.ForegroundProperty,
                    new Binding(string.Format(@"MonthRates[{0}]", i))
                        { Converter = new RevenueForegroundConverter() });

                aLabelfactory.SetValue(Label.HorizontalAlignmentProperty, HorizontalAlignment.Center);
                aLabelfactory.SetValue(Label.VerticalAlignmentProperty, VerticalAlignment.Center);
                aLabelfactory.SetValue(Label.HorizontalContentAlignmentProperty, HorizontalAlignment.Center);
                aLabelfactory.SetValue(Label.VerticalContentAlignmentProperty, VerticalAlignment.Center);

                aColumn.CellTemplate = new DataTemplate() { VisualTree = aLabelfactory };

                // Inserting at index i places the twelve month columns in front of any columns the
                // template already defines.
                _mainContent.Columns.Insert(i, aColumn);
            }
        }

        /// <summary>
        /// 计算调整控件大小
        /// </summary>
        private void CalculateControlSize()
        {
            if (_mainContent == null || _mainContent.Columns == null)
            {
                return;
            }
            
            this.ItemRowHeight = 30;
            // A grid 1212 wide gives (1212 - 12) / 12 = 100 per column.
            this.DataCellWidth = (this._mainContent.ActualWidth - 12) / 12;

            // Every column gets this width, including any columns that come from the template.
            foreach (DataGridColumn item in this._mainContent.Columns)
            {
                item.Width = new DataGridLength(this.DataCellWidth);
            }
        }

        /// <summary>
        /// 主内容尺寸变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MainContent_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Runs on every resize so the columns keep filling the grid's width.
            CalculateControlSize();
        }
    }
}
