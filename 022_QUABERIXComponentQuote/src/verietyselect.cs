/*
 * Supports a selector window in which product entries, each a view model with code, market and
 * visibility, are reordered by drag and drop within either a row list or a column list. The drag
 * handler packages the dragged entries when a drag starts, computes a target index when they are
 * dropped, and on completion hands the entries and that index to the window's MoveData. Dropped
 * and DragDropOperationFinished share the pending index field, so Dropped must run first. The
 * window's rbRow radio button decides which of its two selected lists both steps use.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using QUABERIX.Common.Controls.DragDropControl;
using System.Collections;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Input;
using System.Linq;
using QUABERIX.Common.Controls;
using System.Windows.Media.Effects;
using QUABERIX.Common.Config;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 选品类选品的拖拽控件中的每个品类
    /// </summary>
    /// 
    public class VarietySelectorItem : ViewModelBase
    {
        /// <summary>
        /// 自选选中状态
        /// </summary>              
        public bool IsChecked { get { return this.GetValue<bool>(() => IsChecked); } set { this.SetValue<bool>(() => IsChecked, value); } }

        /// <summary>
        /// 品种Code
        /// </summary>              
        public string ProdCode { get { return this.GetValue<string>(() => ProdCode); } set { this.SetValue<string>(() => ProdCode, value); } }

        /// <summary>
        /// 代码名称
        /// </summary>              
        public string Name { get { return this.GetValue<string>(() => Name); } set { this.SetValue<string>(() => Name, value); } }

        /// <summary>
        /// 市场编号
        /// </summary>               
        public string MarketCode { get { return this.GetValue<string>(() => MarketCode); } set { this.SetValue<string>(() => MarketCode, value); } }

        /// <summary>
        /// 市场Mic
        /// </summary>               
        public string Mic { get { return this.GetValue<string>(() => Mic); } set { this.SetValue<string>(() => Mic, value); } }

        /// <summary>
        /// 是否可见
        /// </summary>               
        public bool IsVisible { get { return this.GetValue<bool>(() => IsVisible); } set { this.SetValue<bool>(() => IsVisible, value); } }

        /// <summary>
        /// 构造
        /// </summary>
        public VarietySelectorItem()
        {
            // New entries start visible; the other flags and strings keep their defaults (false
            // and null) until set.
            this.IsVisible = true;
        }
    }

    /// <summary>
    /// 选品控件的拖拽处理
    /// </summary>
    public class VarietySelectorDragHandler : IDragSource
    {
        /// <summary>
        /// Window whose row or column list is read and reordered; it supplies rbRow, the two
        /// selected sources and MoveData.
        /// </summary>
        private VarietySelectorWindow ucControl;
        /// <summary>
        /// Target index computed by Dropped and consumed by DragDropOperationFinished; -1 means no
        /// move is pending.
        /// </summary>
        private int sortInsertIndex = -1;
        /// <summary>
        /// Number of dragged entries found at or before the drop position during the last Dropped
        /// call.
        /// </summary>
        private int insertOffSet = 0;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="control"></param>
        public VarietySelectorDragHandler(VarietySelectorWindow control)
        {
            this.ucControl = control;
        }
        /// <summary>
        /// 开始拖拽
        /// </summary>
        /// <param name="dragInfo"></param>
        public virtual void StartDrag(IDragInfo dragInfo)
        {
            // One source item becomes the drag data directly and several become a typed list; with
            // none, Data is not set here, so Effects depends on what Data already held.
            int cnt = dragInfo.SourceItems.Cast<Object>().Count();
            if (cnt == 1)
            {
                dragInfo.Data = dragInfo.SourceItems.Cast<Object>().First();
            }
            else if (cnt > 1)
            {
                dragInfo.Data = QUABERIX.Common.Controls.DragDropControl.Utilities.TypeUtilities.CreateDynamicallyTypedList(dragInfo.SourceItems);
            }
            dragInfo.Effects = dragInfo.Data != null ? DragDropEffects.Copy | DragDropEffects.Move : DragDropEffects.None;
        }
        /// <summary>
        /// 是否可以进行拖拽操作
        /// </summary>
        /// <param name="dragInfo"></param>
        /// <returns></returns>
        public virtual bool CanStartDrag(IDragInfo dragInfo)
        {
            return true;
        }
        /// <summary>
        /// 拖拽事件
        /// </summary>
        /// <param name="dropInfo"></param>
        public virtual void Dropped(IDropInfo dropInfo)
        {
            IEnumerable<VarietySelectorItem> items = dropInfo.DragInfo.SourceItems.Cast<VarietySelectorItem>();
            ObservableCollection<VarietySelectorItem> itemSource = null;
            // IsChecked is a nullable bool, so only an explicit true selects the row list; false
            // or null falls to the column list.
            if (ucControl.rbRow.IsChecked == true)
            {
                itemSource = ucControl.RowSelectedSource;

            }
            else
            {
                itemSource = ucControl.ColumnSelectedSource;
            }
            sortInsertIndex = dropInfo.InsertIndex;
            insertOffSet = 0;
            // Counts dragged entries standing at or before the drop point, matched by product and
            // market code; the bound grows with each hit, so later entries are examined too.
            // Example: list A,B,C,D with B dragged and InsertIndex 2: B at index 1 adds one, the
            // bound becomes 3, and the line below gives min(4, 2+1) = 3.
            for (int index = 0; index <= sortInsertIndex && index < itemSource.Count; index++)
            {
                if (items.FirstOrDefault(i => i.ProdCode == itemSource[index].ProdCode && i.MarketCode == itemSource[index].MarketCode) != null)
                {
                    insertOffSet++;
                    sortInsertIndex = sortInsertIndex + 1;
                }
            }
            // The adjusted index is capped at the list count; the loop's running value is
            // discarded here.
            sortInsertIndex = Math.Min(itemSource.Count, dropInfo.InsertIndex + insertOffSet);
            // A target at or below the frozen index calls DragCancelled, which here only clears
            // the cursor override, and clears the pending index.
            if (sortInsertIndex <= QUABERIX.Common.Controls.DragDropControl.DragDrop.GetFrozenIndex(dropInfo.VisualTarget))
            {
                DragCancelled();
                sortInsertIndex = -1;
            }
        }
        /// <summary>
        /// 拖拽运行结束后需要做的
        /// </summary>
        /// <param name="operationResult"></param>
        public virtual void DragDropOperationFinished(DragDropEffects operationResult, IDragInfo dragInfo)
        {
            // Missing drag info, items or window ends the operation without touching the pending
            // index.
            if (dragInfo == null || dragInfo.SourceItems == null || ucControl == null)
                return;

            var items = dragInfo.SourceItems.Cast<VarietySelectorItem>().ToList();
            if (items.Count <= 0)
                return;
            ObservableCollection<VarietySelectorItem> itemSource = null;
            if (ucControl.rbRow.IsChecked == true)
            {
                itemSource = ucControl.RowSelectedSource;
            }
            else
            {
                itemSource = ucControl.ColumnSelectedSource;
            }

            // An index left at -1 by a rejected or absent drop, or one past the list end, is
            // cleared and nothing moves.
            if (sortInsertIndex < 0 || sortInsertIndex > itemSource.Count)
            {
                sortInsertIndex = -1;
                return;
            };
            ucControl.MoveData(items, sortInsertIndex);
            // Cleared after the move so a later finish without a new drop does nothing.
            sortInsertIndex = -1;
        }

        /// <summary>
        /// 拖拽被取消
        /// </summary>
        public virtual void DragCancelled()
        {
            // Restores the default cursor by removing any application-wide override.
            Mouse.OverrideCursor = null;
        }
        /// <summary>
        /// 有异常发生时调用，允许customer处理内嵌过程中发生的异常
        /// </summary>
        /// <param name="exception">the exception which have occurred</param>
        /// <returns>true, if exception was handled; otherwise false</returns>
        public virtual bool TryCatchOccurredException(Exception exception)
        {
            // Reports every exception as unhandled.
            return false;
        }
    }
}
