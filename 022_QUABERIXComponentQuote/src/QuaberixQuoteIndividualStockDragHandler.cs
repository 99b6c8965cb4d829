/*
 * Lets the user reorder stocks inside the current group of an IndividualGroupManagement control by
 * drag and drop. StartDrag packs the dragged items into the drag data. Dropped turns the drop
 * position into a target index stored in dropIndex. DragDropOperationFinished then moves the items
 * through the control, reselects them and records a behavior event. dropIndex is shared between
 * these calls, with -1 meaning no move is pending, so Dropped has to run before the finish call
 * for anything to move.
 */
using QUABERIX.Common.Controls.DragDropControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QUABERIX.Common.Controls.DragDropControl.Utilities;
using QUABERIX.Core;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 自选股拖拽控制器
    /// </summary>
    public class QuaberixQuoteIndividualStockDragHandler : IDragSource
    {
        /// <summary>
        /// Supplies the current group, its item list and the move operation used by Dropped and
        /// DragDropOperationFinished.
        /// </summary>
        IndividualGroupManagement control;
        /// <summary>
        /// 实例化一个拖拽控制器，传入的控件必须是自选股分组控件
        /// <param name="control"></param>
        /// </summary>
        public QuaberixQuoteIndividualStockDragHandler(IndividualGroupManagement control)
        {
            this.dropIndex = -1;
            this.control = control;
        }
        /// <summary>
        /// 开始拖拽
        /// </summary>
        /// <param name="dragInfo"></param>
        public virtual void StartDrag(IDragInfo dragInfo)
        {
            var cnt = dragInfo.SourceItems.Cast<object>().Count();

            if (cnt == 1)
            {
                // A single item travels as itself, and several are wrapped in a list built by
                // TypeUtilities. With no items, Data keeps its existing value.
                dragInfo.Data = dragInfo.SourceItems.Cast<object>().First();
            }
            else if (cnt > 1)
            {
                dragInfo.Data = TypeUtilities.CreateDynamicallyTypedList(dragInfo.SourceItems);
            }
            // Without data the drag offers no effect at all.
            dragInfo.Effects = (dragInfo.Data != null) ?
                DragDropEffects.Copy | DragDropEffects.Move : DragDropEffects.None;
        }
        /// <summary>
        /// 能否开始拖拽
        /// </summary>
        /// <param name="dragInfo"></param>
        /// <returns></returns>
        public virtual bool CanStartDrag(IDragInfo dragInfo)
        {
            return true;
        }

        int dropIndex;

        /// <summary>
        /// Number of dragged stocks found in the group at or before the drop position.
        /// </summary>
        int realInsertIndex;
        /// <summary>
        /// 拖拽放下
        /// </summary>
        /// <param name="dropInfo"></param>
        public virtual void Dropped(IDropInfo dropInfo)
        {
            dropIndex = dropInfo.InsertIndex;
            IEnumerable<IndividualStock> source = dropInfo.DragInfo.SourceItems.Cast<IndividualStock>();
            // For a source that is not an ItemsControl, this only clears the cursor override and
            // the method carries on.
            if (!(dropInfo.DragInfo.VisualSource is ItemsControl))
                DragCancelled();
            //调整当前的dropIndex,排除掉拖拽的元素，取得真正的理论DropIndex
            realInsertIndex = 0;
            // Reads the stored stock list of the current group, so CurrentGroup must not be null
            // here.
            var items = UserContext.IndividualManager.GetIndividualStock(this.control.CurrentGroup.Name);
            // dropIndex grows inside the loop, which extends the scan by one for each dragged
            // stock it finds. For example, with A,B,C,D, dragging A and B and InsertIndex 3: A and
            // B match, realInsertIndex becomes 2 and the scan reaches index 5. The result is
            // Min(4, 3+2) = 4.
            for (int i = 0; i <= dropIndex; i++)
            {
                // Guard needed because the extended bound can run past the end of the list.
                if (i < items.Count)
                {
                    var stock = items[i];
                    var stockSelected = source.Where(x => x.ProdCode == stock.ProdCode && x.MarketCode == stock.MarketCode).FirstOrDefault();
                    if (stockSelected != null)
                    {
                        realInsertIndex++;
                        dropIndex++;
                    }
                }
            }
            // Clamped to the displayed item count, so the move never targets a position past the
            // end.
            dropIndex = Math.Min(this.control.IndividualStockItemsSource.Count, dropInfo.InsertIndex + realInsertIndex);
            // A negative index only resets the cursor and stays negative, so the finish call skips
            // the move.
            if (dropIndex <= -1)
                DragCancelled();
        }
        /// <summary>
        /// 拖拽完成
        /// </summary>
        /// <param name="operationResult"></param>
        /// <param name="dragInfo"></param>
        public virtual void DragDropOperationFinished(DragDropEffects operationResult, IDragInfo dragInfo)
        {
            if (dragInfo == null || dragInfo.SourceItems == null || this.control == null)
            {
                return;
            }
            var selected = dragInfo.SourceItems.Cast<IndividualStock>().ToList();
            // Matching stocks are compared by ProdCode and MarketCode, but moving uses these
            // dragged objects themselves.
            if (selected.Count <= 0) return;//如果没有拖动数据，则直接退出。
            if (this.dropIndex > -1)
            {
                this.control.IndividualStockMove(selected, this.dropIndex, false);
            }
            // Reset so a later drag that ends without Dropped does not reuse this target.
            this.dropIndex = -1;
            foreach (var i in dragInfo.SourceItems)
            {
                // Restores the selection on the moved stocks, whether or not a move happened.
                ItemsControlExtensions.SetItemSelected(control.individualStockList, i, true);
            }
            if (this.control.CurrentGroup != null)
            {
                // Logs event 28022 with the group name, or an empty string when the name is null.
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("28022", new KeyValuePair<string, object>("OpType", "1"), new KeyValuePair<string, object>("GroupName", this.control.CurrentGroup.Name ?? ""));
            }
        }
        /// <summary>
        /// 拖拽被取消。
        /// </summary>
        public virtual void DragCancelled()
        {
            Mouse.OverrideCursor = null;
        }
        /// <summary>
        /// 当捕获到异常，返回bool类型的true，表示捕获。
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        public virtual bool TryCatchOccurredException(Exception exception)
        {
            // Returning false means exceptions are not handled by this handler.
            return false;
        }
    }
}
