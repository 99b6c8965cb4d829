/*
 * Tracks when a settings grid is in a row edit and commits that edit on request or when the grid's
 * empty area is clicked. BeginningEdit sets IsEditingRow, records the row and attaches the click
 * handler; CellEditEnding clears the flag; CommitDatagridRowEdited commits the row or, if that
 * fails, cancels it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using Prironor.Log;

namespace Prironor.CustomControls
{
    public class EditableSettingDataGrid : SettingDataGrid
    {
        private readonly object editedRow = new object();
        public DataGridRow CurrentEditingRow { get; private set; }

        static EditableSettingDataGrid()
        {
            EditingRowProperty = DependencyProperty.Register("IsEditingRow", typeof(bool), typeof(SettingDataGrid), new FrameworkPropertyMetadata(false, null, null));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.BeginningEdit += _dataGrid_BeginningEdit;
            this.CellEditEnding += _dataGrid_CellEditEnding;
        }

        void _dataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            // Removing before adding keeps one subscription, although BeginningEdit fires for
            // every cell that starts editing.
            this.PreviewMouseLeftButtonDown -= _dataGrid_PreviewMouseLeftButtonDown;
            this.PreviewMouseLeftButtonDown += _dataGrid_PreviewMouseLeftButtonDown;
            // CurrentEditingRow is set only when no edit is flagged, so it holds the row that
            // began the current edit.
            if (!IsEditingRow)
            {
                this.IsEditingRow = true;
                CurrentEditingRow = e.Row;
            }
        }

        void _dataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            IsEditingRow = false;
            this.CellEditEnding -= _dataGrid_CellEditEnding;
            this.CellEditEnding += _dataGrid_CellEditEnding;
        }

        void _dataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks whose original source is a cell element leave the edit open; only a hit on
            // the ScrollViewer itself commits.
            if (IsEditingRow && e.OriginalSource is ScrollViewer)
            {
                CommitDatagridRowEdited();
            }
        }

        public void CommitDatagridRowEdited()
        {
            try
            {
                lock (this.editedRow)
                {
                    if (IsEditingRow)
                    {
                        // Commits the whole row and leaves edit mode. If that returns false the
                        // edit is cancelled, and an error is logged only when the cancel fails
                        // too.
                        if (!CommitEdit(DataGridEditingUnit.Row, true))
                        {
                            if (!CancelEdit())
                            {
                                //执行不成功且不能取消。
                                NLogger.LogSysError("" + this.Name + " CommitEdit And CancelEdit Error.", "");
                            }
                        }
                    }
                }

            }
            catch (System.Exception ex)
            {
                NLogger.LogSysError(ex, "行编辑决定取消或提交失败");
            }
        }

        public bool IsEditingRow
        {
            get
            {
                return (bool)GetValue(EditingRowProperty);
            }
            set
            {
                SetValue(EditingRowProperty, value);
            }
        }

        public static readonly DependencyProperty EditingRowProperty;
    }
}
