/*
 * Keeps each grid's column layout (header text, width, display index, visibility) and its sort
 * state in the shared configuration list SettingDataGridConfig.DataGridInfos, keyed by an owner
 * name and a source name. On Loaded the grid finds or creates its entry, then either restores the
 * columns from it or rebuilds it when the column count has changed. Unloaded and the enclosing
 * plugin's PluginLayoutSaved event copy the live columns back, and Sorting records the sort column
 * and direction. All of these handlers share m_DataGridInfo, which is the same object held in the
 * configuration list. Two static commands bound to the header presenter either stretch columns to
 * fill the grid or open a dialog for editing them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Common;
using Prironor.Common.Config;
using Prironor.Common.Public;
using Prironor.Log;

namespace Prironor.CustomControls
{
    public class SettingDataGrid : MTDataGrid
    {
        /// <summary>
        /// Null until Loaded has run, and the sorting, unloaded and layout-saved handlers do
        /// nothing while it is null. It is the entry stored in the configuration list, so any
        /// change to it changes the configuration directly.
        /// </summary>
        DataGridInfo m_DataGridInfo;



        /// <summary>
        /// Defaults to Visible. The ContextMenuOpening handler rewrites it before each menu opens,
        /// so it always reflects where the latest right-click landed.
        /// </summary>
        public static readonly DependencyProperty RowContextMenuVisibilityProperty = DependencyProperty.Register("RowContextMenuVisibility", typeof(Visibility), typeof(SettingDataGrid), new PropertyMetadata(Visibility.Visible));

        static SettingDataGrid()
        {
            // Redirects the default style key so that a theme style for SettingDataGrid is looked
            // up instead of the base class's style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SettingDataGrid), new FrameworkPropertyMetadata(typeof(SettingDataGrid)));
        }
        /// <summary>
        /// 获取或设置表格行右键菜单的可见性
        /// </summary>
        public Visibility RowContextMenuVisibility
        {
            get { return (Visibility)GetValue(RowContextMenuVisibilityProperty); }
            set { SetValue(RowContextMenuVisibilityProperty, value); }
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.Loaded += SettingDataGrid_Loaded;
            this.Unloaded += SettingDataGrid_Unloaded;
            this.ContextMenuOpening += SettingDataGrid_ContextMenuOpening;

        }




        void SettingDataGrid_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Visible when the right-click came from inside a row and collapsed when it came from
            // the header or an empty area.
            if (DataGridPlus.GetDataGridRowByRoutedEventArgs(e) != null)
            {
                this.RowContextMenuVisibility = Visibility.Visible;
            }
            else
            {
                this.RowContextMenuVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Returns early when another handler has already handled the sort, so neither the base
        /// sorting nor the recording below runs.
        /// </summary>
        protected override void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            if (e.Handled == true)
            {
                return;
            }

            base.DataGrid_Sorting(sender, e);


            DataGridColumn sortColumn = e.Column;
            if (sortColumn != null && m_DataGridInfo != null)
            {
                m_DataGridInfo.SortColumn = sortColumn.Header?.ToString();
                // Reads the direction after the base call. A null direction is stored as -1,
                // Ascending as 0 and Descending as 1. Because -1 is not a defined
                // ListSortDirection, Loaded later skips restoring the sort.
                m_DataGridInfo.SortDirection = e.Column.SortDirection == null ? -1 : (int)e.Column.SortDirection.Value;
            }
        }

        /// <summary>
        /// Takes a snapshot of the live columns into the shared entry when the grid leaves the
        /// tree. The list is cleared and rebuilt in collection order, and the visual order is kept
        /// separately in DisplayIndex. IsShow is true only for Visible, so both Hidden and
        /// Collapsed are stored as false.
        /// </summary>
        void SettingDataGrid_Unloaded(object sender, RoutedEventArgs e)
        {

            SettingDataGrid dg = sender as SettingDataGrid;
            if (dg != null && m_DataGridInfo != null)
            {
                // A missing Columns list is logged and replaced with an empty one, so the rebuild
                // below can still run.
                if (m_DataGridInfo.Columns == null)
                {
                    NLogger.LogSysError(m_DataGridInfo.OwnerClass + "中绑定ItemSource为" + m_DataGridInfo.SourceName + "的表格没有设置对应的列集合,获取该集合时返回为空!" + "该为错误路径,即将在log文件中记录!", "");
                    m_DataGridInfo.Columns = new List<ColumnInfo>();
                }
                m_DataGridInfo.Columns.Clear();
                foreach (DataGridColumn col in dg.Columns)
                {
                    ColumnInfo colInfo = new ColumnInfo
                    {
                        ColumnName = col.Header.ToString(),
                        ColumnWidth = col.ActualWidth,
                        DisplayIndex = col.DisplayIndex,
                        IsShow = col.Visibility == Visibility.Visible ? true : false

                    };
                    m_DataGridInfo.Columns.Add(colInfo);
                }
            }


        }

        /// <summary>
        /// Takes the same snapshot as Unloaded, but it is triggered by the parent plugin's
        /// PluginLayoutSaved. It works on this grid rather than on sender, because sender here is
        /// the plugin.
        /// </summary>
        void SettingDataGrid_PluginLayoutSaved(object sender, EventArgs e)
        {
            SettingDataGrid dg = this;
            if (dg != null && m_DataGridInfo != null)
            {
                if (m_DataGridInfo.Columns == null)
                {
                    NLogger.LogSysError(m_DataGridInfo.OwnerClass + "中绑定ItemSource为" + m_DataGridInfo.SourceName + "的表格没有设置对应的列集合,获取该集合时返回为空!" + "该为错误路径,即将在log文件中记录!", "");
                    m_DataGridInfo.Columns = new List<ColumnInfo>();
                }
                m_DataGridInfo.Columns.Clear();
                foreach (DataGridColumn col in dg.Columns)
                {
                    ColumnInfo colInfo = new ColumnInfo
                    {
                        ColumnName = col.Header.ToString(),
                        ColumnWidth = col.ActualWidth,
                        DisplayIndex = col.DisplayIndex,
                        IsShow = col.Visibility == Visibility.Visible ? true : false
                    };
                    m_DataGridInfo.Columns.Add(colInfo);
                }
            }
        }

        void SettingDataGrid_Loaded(object sender, RoutedEventArgs e)
        {

            HsDataGrid dg = sender as HsDataGrid;
            if (dg != null)
            {
                PluginBase plugin = TreeHelper.TryFindParent<PluginBase>(dg);
                if (plugin != null)
                {
                    // Loaded can fire more than once. Removing the handler before adding it keeps
                    // it attached exactly once.
                    plugin.PluginLayoutSaved -= SettingDataGrid_PluginLayoutSaved;
                    plugin.PluginLayoutSaved += SettingDataGrid_PluginLayoutSaved;
                }

                //通过查找绑定表达式来获取DataGrid的ItemSource源,如果没有绑定,就将ItemSource设置为DataGrid对象的名字与所属对象名的拼接
                //如WindowImpl.MainMenu-DataGrid,如果数据格后续更改,那么必须跟着更改对应的配置项,否则找不到对应的设置项
                //原因:如果数据格的的ItemSource赋值为Null或者一个非ObservableCollection的集合,那么后续赋值上对应集合,就找不到绑定表达式了,那么每一次读取DataGrid的列配置集合就会找不到。
                //两个数据格共用一个解决方式:设置使用过程保证最终的集合一定为ObservableCollection,该方式使用限制条件太强
                string source = dg.Name;
                // The key is the ItemsSource binding path when one exists, and otherwise the
                // grid's Name. For example, a binding to Orders under a DataContext of type
                // App.OrdersVm gives owner App.OrdersVm and source Orders. With no DataContext,
                // owner equals source.
                BindingExpression expression = dg.GetBindingExpression(ItemsControl.ItemsSourceProperty);
                if (expression != null)
                {
                    source = expression.ParentBinding.Path.Path;
                }
                string owner = dg.DataContext == null ? source : dg.DataContext.GetType().FullName;

                var configDataGrids = ConfigManager.GetInstance().SettingDataGridConfig.DataGridInfos.Where(di => di.OwnerClass == owner && di.SourceName == source).ToList();
                if (configDataGrids != null && configDataGrids.Count > 0)
                {

                    // When several entries match, the last one is kept.
                    m_DataGridInfo = ConfigManager.GetInstance().SettingDataGridConfig.DataGridInfos.Where(di => di.OwnerClass == owner && di.SourceName == source).LastOrDefault();

                    if (configDataGrids.Count > 1)
                    {
                        //出现了配置文件中记录了多次相同所属对象相同数据格的情况
                        //存在该错误的主要原因是以前没有前两个判断标准,后续为了加入了此判断导致的,为了避免该问题发生,在此将多次记录的情况处理了即可
                        foreach (DataGridInfo dataGridInfo in configDataGrids)
                        {
                            if (dataGridInfo != m_DataGridInfo)
                            {
                                ConfigManager.GetInstance().SettingDataGridConfig.DataGridInfos.Remove(dataGridInfo);
                            }
                        }
                    }
                }



                // No stored entry exists: every column is made visible, given its measured
                // MinWidth and an Auto width, then recorded with IsShow true. The new entry is
                // added to the configuration, and the method returns without restoring anything.
                if (this.m_DataGridInfo == null)
                {
                    this.m_DataGridInfo = new DataGridInfo
                    {
                        OwnerClass = owner,
                        SourceName = source
                    };

                    this.m_DataGridInfo.Columns = new List<ColumnInfo>();
                    foreach (DataGridColumn col in dg.Columns)
                    {
                        col.Visibility = Visibility.Visible;
                        col.MinWidth = CalculateColumnWidth(col);
                        col.Width = DataGridLength.Auto;
                        ColumnInfo info = new ColumnInfo
                        {
                            ColumnName = col.Header.ToString(),
                            ColumnWidth = col.ActualWidth,
                            DisplayIndex = col.DisplayIndex,
                            IsShow = true
                        };
                        col.Visibility = Visibility.Visible;
                        this.m_DataGridInfo.Columns.Add(info);
                    }
                    ConfigManager.GetInstance().SettingDataGridConfig.DataGridInfos.Add(this.m_DataGridInfo);
                    return;
                }


                //没有前两个条件，datagriInfo可能又会遍历到其他的dataGridInfo,导致代码运行出错
                //由于该判断方法,可能会导致某种情况下一直使得配置信息的列增加,故有了下面的修改重置方式---暨已经去掉该判断方式改为只要配置信息的数据列与实际的数据格列不同就重置数据格,并且在close事件中也重置配置信息

                if (this.m_DataGridInfo.Columns.Count != dg.Columns.Count)
                {
                    //datagrid中记录的自定义的列数与配置的列数不对,需要更新配置
                    this.m_DataGridInfo.Columns.Clear();
                    foreach (DataGridColumn col in dg.Columns)
                    {
                        col.Visibility = Visibility.Visible;
                        col.MinWidth = CalculateColumnWidth(col);
                        col.Width = DataGridLength.Auto;
                        ColumnInfo info = new ColumnInfo
                        {
                            ColumnName = col.Header.ToString(),
                            ColumnWidth = col.ActualWidth,
                            DisplayIndex = col.DisplayIndex,
                            IsShow = true
                        };
                        col.Visibility = Visibility.Visible;
                        this.m_DataGridInfo.Columns.Add(info);
                    }
                }
                else
                {



                    foreach (DataGridColumn col in dg.Columns)
                    {
                        col.MinWidth = CalculateColumnWidth(col);//.Minwidth always show all data
                        // Columns are matched by header text and the first match wins. A column
                        // with no matching entry keeps its declared width, order and visibility,
                        // and only its MinWidth changes. Because MinWidth is set first, a stored
                        // width below it does not show narrower than that minimum.
                        foreach (ColumnInfo columnInfo in this.m_DataGridInfo.Columns)
                        {
                            if (col.Header.ToString() == columnInfo.ColumnName)
                            {
                                col.Width = new DataGridLength(columnInfo.ColumnWidth);
                                col.DisplayIndex = columnInfo.DisplayIndex;
                                col.Visibility = columnInfo.IsShow == true ? Visibility.Visible : Visibility.Hidden;

                                break;
                            }
                        }
                    }

                    //设置默认排序
                    foreach (DataGridColumn col in dg.Columns)
                    {
                        // The direction is restored only when the stored int is a defined
                        // ListSortDirection, 0 or 1. The -1 stored for a cleared sort is skipped.
                        // The arrow is set on the column, and when the column is sortable and has
                        // a SortMemberPath, the view's sort descriptions are replaced by this
                        // single one.
                        if (col.Header.ToString() == this.m_DataGridInfo.SortColumn && Enum.IsDefined(typeof(ListSortDirection), this.m_DataGridInfo.SortDirection))
                        {
                            col.SortDirection = (ListSortDirection?)m_DataGridInfo.SortDirection;
                            if (col.SortDirection != null && col.CanUserSort)
                            {
                                // Clear current sort descriptions
                                if (!string.IsNullOrEmpty(col.SortMemberPath))
                                {
                                    dg.Items.SortDescriptions.Clear();
                                    dg.Items.SortDescriptions.Add(new SortDescription(col.SortMemberPath, col.SortDirection.Value));
                                }
                            }
                        }
                    }


                }
            }
        }

        public static ICommand AdaptiveColumnWidthCommand
        {
            get
            {
                // A new command is created on each get. It finds the SettingDataGrid above the
                // header presenter and resets every column to Auto width. It then reads the
                // resulting widths later and spreads the leftover width over the visible columns.
                return new RelayCommand<DataGridColumnHeadersPresenter>(obj =>
                {
                    if (obj != null)
                    {
                        int tick = Environment.TickCount;
                        SettingDataGrid datagrid = TreeHelper.TryFindParent<SettingDataGrid>(obj);
                        if (datagrid != null)
                        {
                            foreach (DataGridColumn col in datagrid.Columns)
                            {
                                col.Width = DataGridLength.Auto;
                            }

                            Task.Factory.StartNew(() =>
                            {
                                // Spins on a background task until 60 ms of TickCount have passed
                                // since the command started. This gives layout time to apply the
                                // Auto widths before ActualWidth is read.
                                do
                                {

                                } while (Environment.TickCount - tick < 60);

                                // Column widths and ActualWidth belong to the UI thread, so the
                                // measuring and resizing are marshalled back through the
                                // dispatcher.
                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    double sum = 0.0;
                                    foreach (DataGridColumn col in datagrid.Columns)
                                    {
                                        if (col.Visibility == Visibility.Visible)
                                        {
                                            sum += col.ActualWidth;
                                        }
                                    }

                                    // 16 pixels are held back from the grid width. For example,
                                    // with a grid width of 800, visible widths summing to 584 and
                                    // 4 visible columns, (800 - 584 - 16) / 4 gives 50 extra
                                    // pixels per column. When the columns already fill the grid,
                                    // they keep their Auto widths.
                                    if (sum + 16.0 < datagrid.ActualWidth)
                                    {
                                        double eachAdd = (datagrid.ActualWidth - sum - 16.0) / (datagrid.Columns.Where(col => col.Visibility == Visibility.Visible).Count());
                                        foreach (DataGridColumn col in datagrid.Columns)
                                        {
                                            if (col.Visibility == Visibility.Visible)
                                            {
                                                double width = col.ActualWidth;
                                                col.Width = new DataGridLength(width + eachAdd);
                                            }
                                        }
                                    }
                                }));
                            });
                        }
                    }
                });
            }
        }
        /// <summary>
        /// 自定义表格列命令
        /// </summary>
        public static ICommand CustomColumnCommand
        {
            get
            {
                // Builds a snapshot of the columns, ordered by DisplayIndex, for the dialog owned
                // by the main window. It applies the edited list only when ShowDialog returns
                // true. The result is not written to m_DataGridInfo here; it is saved later on
                // Unloaded or when the plugin's layout is saved.
                return new RelayCommand<DataGridColumnHeadersPresenter>(obj =>
                {
                    if (obj != null)
                    {
                        SettingDataGrid datagrid = TreeHelper.TryFindParent<SettingDataGrid>(obj);
                        if (datagrid != null)
                        {
                            List<ColumnInfo> Columns = new List<ColumnInfo>();
                            foreach (DataGridColumn col in datagrid.Columns)
                            {
                                ColumnInfo info = new ColumnInfo
                                {
                                    ColumnName = col.Header.ToString(),
                                    ColumnWidth = col.ActualWidth,
                                    DisplayIndex = col.DisplayIndex,
                                    IsShow = col.Visibility == Visibility.Visible ? true : false

                                };
                                Columns.Add(info);

                            }

                            DataGridColumnSettingView view = new DataGridColumnSettingView(Columns.OrderBy(c => c.DisplayIndex).ToList());
                            view.Owner = PBoxContext.MainWindow;
                            bool? b = view.ShowDialog();
                            if (b.Value)
                            {
                                List<ColumnInfo> ColumnInfos = view.ColumnInfos;
                                foreach (DataGridColumn col in datagrid.Columns)
                                {
                                    foreach (ColumnInfo columnInfo in ColumnInfos)
                                    {
                                        // Matches on header text without breaking out of the loop,
                                        // so when several entries share a header, the last one
                                        // wins.
                                        if (col.Header.ToString() == columnInfo.ColumnName)
                                        {
                                            col.Width = new DataGridLength(columnInfo.ColumnWidth);
                                            col.DisplayIndex = columnInfo.DisplayIndex;
                                            col.Visibility = columnInfo.IsShow == true ? Visibility.Visible : Visibility.Hidden;
                                        }
                                    }
                                }
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// 根据Column的头，字体，显示宽度，列头的字体大小，字体类型，计算应有的宽度。
        /// </summary>
        /// <param name="column">　DataGridColumn</param>
        double CalculateColumnWidth(DataGridColumn column)
        {
            // Starting defaults: size 12, a fixed font family, left-to-right flow and default
            // style, weight and stretch.
            FlowDirection flowDirection = FlowDirection.LeftToRight;
            double emSize = 12;
            FontFamily fontFamily = new FontFamily("微软雅黑");
            FontStyle fontStyle = new FontStyle();
            FontWeight fontWeight = new FontWeight();
            FontStretch fontStretch = new FontStretch();

            Style style = column.HeaderStyle;
            if (style != null)
            {
                Style basedOn = style.BasedOn;
                if (basedOn != null)
                {
                    // Setters of the BasedOn style are read first and the style's own setters
                    // afterwards, so its own setters win. Only one BasedOn level is examined, and
                    // FontStretch is never read from a style.
                    foreach (var item in basedOn.Setters)
                    {
                        Setter setter = item as Setter;
                        if (setter != null)
                        {
                            // Setters are matched by property name, and a value is taken only when
                            // its type fits. The FSP.FontStyle name is treated the same as
                            // FontStyle.
                            switch (setter.Property.Name)
                            {
                                case "FontFamily":
                                    if (setter.Value is FontFamily)
                                    {
                                        fontFamily = (FontFamily)setter.Value;
                                    }
                                    break;
                                case "FontSize":
                                    if (setter.Value is double)
                                    {
                                        emSize = (double)setter.Value;
                                    }
                                    break;
                                case "FontStyle":
                                    if (setter.Value is FontStyle)
                                    {
                                        fontStyle = (FontStyle)setter.Value;
                                    }
                                    break;
                                case "FSP.FontStyle":
                                    if (setter.Value is FontStyle)
                                    {
                                        fontStyle = (FontStyle)setter.Value;
                                    }
                                    break;
                                case "FontWeight":
                                    if (setter.Value is FontWeight)
                                    {
                                        fontWeight = (FontWeight)setter.Value;
                                    }
                                    break;
                                case "FlowDirection":
                                    if (setter.Value is FlowDirection)
                                    {
                                        flowDirection = (FlowDirection)setter.Value;
                                    }
                                    break;
                            }

                        }
                    }
                }
                foreach (var item in style.Setters)
                {
                    Setter setter = item as Setter;
                    if (setter != null)
                    {
                        switch (setter.Property.Name)
                        {
                            case "FontFamily":
                                if (setter.Value is FontFamily)
                                {
                                    fontFamily = (FontFamily)setter.Value;
                                }
                                break;
                            case "FontSize":
                                if (setter.Value is double)
                                {
                                    emSize = (double)setter.Value;
                                }
                                break;
                            case "FontStyle":
                                if (setter.Value is FontStyle)
                                {
                                    fontStyle = (FontStyle)setter.Value;
                                }
                                break;
                            case "FSP.FontStyle":
                                if (setter.Value is FontStyle)
                                {
                                    fontStyle = (FontStyle)setter.Value;
                                }
                                break;
                            case "FontWeight":
                                if (setter.Value is FontWeight)
                                {
                                    fontWeight = (FontWeight)setter.Value;
                                }
                                break;
                            case "FlowDirection":
                                if (setter.Value is FlowDirection)
                                {
                                    flowDirection = (FlowDirection)setter.Value;
                                }
                                break;
                        }

                    }
                }
            }
            Typeface typeface = new Typeface(fontFamily, fontStyle, fontWeight, fontStretch);
            // Measures the header text with the current culture. The brush is required by the
            // constructor but does not change the measured width.
            FormattedText text = new FormattedText(column.Header.ToString(),
                System.Threading.Thread.CurrentThread.CurrentCulture,
                flowDirection,
                typeface,
                emSize,
                Brushes.White);
            // Narrow headers get a fixed 60 and wider ones get 22 pixels of padding. A header 30
            // wide gives 60, and one 100 wide gives 122.
            return text.Width < 48.0 ? 60 : text.Width + 22;
        }
    }
}
