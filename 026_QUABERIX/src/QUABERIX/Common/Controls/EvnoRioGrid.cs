/*
 * A DataGrid subclass that remembers the column it last sorted and whether that column still has a
 * sort direction, and offers commands to repeat or reset that sort. Every sort passes through the
 * OnSorting override, including sorts started by the grid itself and by the two commands built in
 * the constructor. That override updates the Sorted flag and the sortedColumn field after the base
 * sort runs. The commands reuse that stored column, so they do nothing until at least one sort has
 * happened. A private helper searches the visual tree depth-first for the first descendant of a
 * given type.
 */
namespace QUABERIX.Common.Controls
{
    using HSUCF.WPF.Core;
    using QUABERIX.Common.Models;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// 自定义DataGrid
    /// </summary>
    public class EvnoRioGrid : DataGrid
{    /// <summary>
    ///    当前排序的列
    /// </summary>
public DataGridColumn SortedColumn
{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get
{
return sortedColumn;
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set
{
sortedColumn = value;
}
}
/// <summary>
/// Null until the first call to OnSorting; both built-in commands check it and do nothing while it
/// is null.
/// </summary>
private DataGridColumn sortedColumn;    /// <summary>
    ///     EvnoRioGrid是否已经排序过，重写了数据源后需要重置该值
    /// </summary>
    public static readonly DependencyProperty SortedProperty =
         DependencyProperty.Register(nameof(Sorted), typeof(bool), typeof(EvnoRioGrid),
             new PropertyMetadata(false));

    /// <summary>
    ///     恢复排序的命令
    /// </summary>
    public static readonly DependencyProperty RestoreSortCommandProperty =
         DependencyProperty.Register(nameof(RestoreSortCommand), typeof(ICommand), typeof(EvnoRioGrid),
             new PropertyMetadata(null));

    /// <summary>
    ///     打开列头配置界面的命令
    /// </summary>
    public static readonly DependencyProperty SettingCommandProperty =
        DependencyProperty.Register(nameof(SettingCommand), typeof(ICommand), typeof(EvnoRioGrid),
            new PropertyMetadata(null));

    /// <summary>
    ///     排序命令
    /// </summary>
    public static readonly DependencyProperty SortCommandProperty =
        DependencyProperty.Register(nameof(SortCommand), typeof(ICommand), typeof(EvnoRioGrid),
            new PropertyMetadata(null));

    /// <summary>
    ///     列头字体大小，用于绑定与EvnoRioGridHead一致
    /// </summary>
    public static readonly DependencyProperty EvnoRioGridHeadFontSizeProperty =
        DependencyProperty.Register(nameof(EvnoRioGridHeadFontSize), typeof(double), typeof(EvnoRioGrid));


        /// <summary>
        ///     DataGrid是否已经排序过
        /// </summary>
        public bool Sorted
{[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get
{
return (bool)this.GetValue(SortedProperty);
}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set
{
this .SetValue(SortedProperty,(object )value );
}
}

        /// <summary>
        ///     恢复排序
        /// </summary>
        public ICommand RestoreSortCommand
{[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get
{
return (ICommand)this.GetValue(RestoreSortCommandProperty);
}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set
{
this .SetValue(RestoreSortCommandProperty,(object )value );
}
}

        /// <summary>
        ///     打开列配置界面
        /// </summary>
        public ICommand SettingCommand
{[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get
{
return (ICommand)this.GetValue(SettingCommandProperty);
}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set
{
this .SetValue(SettingCommandProperty,(object )value );
}
}

        /// <summary>
        /// 排序命令
        /// </summary>
        public ICommand SortCommand
{[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get
{
return (ICommand)this.GetValue(SortCommandProperty);
}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set
{
this .SetValue(SortCommandProperty,(object )value );
}
}

        /// <summary>
        ///     列头字体大小，用于绑定与EvnoRioGridHead一致
        /// </summary>
        public double EvnoRioGridHeadFontSize
{[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get
{
// The property is registered without metadata, so until it is set or bound it reads as 0.0.
return (double)this.GetValue(EvnoRioGridHeadFontSizeProperty);
}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set
{
this .SetValue(EvnoRioGridHeadFontSizeProperty,(object )value );
}
}

        /// <inheritdoc />
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public EvnoRioGrid()
{
            // 模板查找时要用到这个
            DefaultStyleKey = typeof(EvnoRioGrid);
            // 恢复默认排序
            RestoreSortCommand = new RelayCommand(() =>
            {
                if (SortedColumn != null)
                {
                    // Clearing the direction first makes the next sort start from an unsorted
                    // column instead of toggling the current one; with the base DataGrid default
                    // handling, an unsorted column becomes ascending.
                    SortedColumn.SortDirection = null;
                }

                if (SortedColumn != null)
                {
                    // Routing through the override makes the base Sorting event fire and refreshes
                    // Sorted and SortedColumn.
                    OnSorting(new DataGridSortingEventArgs(SortedColumn));
                }
            });
            SortCommand = new RelayCommand(() =>
            {
                if (SortedColumn != null)
                {
                    // Re-sorts the last column without touching its direction, so the base
                    // handling toggles it. For example, Ascending becomes Descending if no Sorting
                    // handler marks the event handled.
                    OnSorting(new DataGridSortingEventArgs(SortedColumn));
                }
            });
        }

        /// <inheritdoc />
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
static EvnoRioGrid()
{
            // Sets the metadata default of the style key to the DataGrid type; the local value
            // assigned in the instance constructor takes precedence over this default on every
            // instance.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(EvnoRioGrid),
                new FrameworkPropertyMetadata(typeof(DataGrid)));
        }
        /// <inheritdoc />
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
protected override void OnSorting(DataGridSortingEventArgs eventArgs)
{
// The base call raises Sorting and, unless a handler marks it handled, applies the sort and
// updates the column's SortDirection, so the state below has to be read after it.
base .OnSorting(eventArgs);
            // True only when the column still has a direction after the base handling.
            Sorted = eventArgs.Column.SortDirection != null;
            SortedColumn = eventArgs.Column;
        }

        /// <summary>
        ///     查找指定类型的VisualChild
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="parent"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
private static T FindVisualChild<T>(Visual parent)where T:Visual
{
// Starts as null, so a parent with no children, or a subtree with no match, yields null.
T result;result=default (T);
            for (int count = VisualTreeHelper.GetChildrenCount((DependencyObject)parent), i = 0; i < count; i++)
            {
                var  child = (Visual)VisualTreeHelper.GetChild((DependencyObject)parent, i);
                // The child itself is tested before its own descendants, which gives a depth-first
                // pre-order search.
                result = child as T;
                if (result == null)
                {
                    result = FindVisualChild<T>(child);
                }

                // Stops at the first match, so siblings after a matching subtree are never
                // visited.
                if (result != null)
                {
                    break;
                }
            }

            return result;
        }
}
}
