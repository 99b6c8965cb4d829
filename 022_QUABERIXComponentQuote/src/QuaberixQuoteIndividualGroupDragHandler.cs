/*
 * Handles drag-and-drop reordering of the individual-group list in an IndividualGroupManagement
 * control. StartDrag packs the dragged groups into the drag data. Dropped turns the drop position
 * into an insert index kept in the dropInsertIndex field. DragDropOperationFinished uses that
 * field to move the groups, reselect them and record a behaviour entry. The first group item can't
 * be dragged, and a drop at or before the frozen index resets the pending index to -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using QUABERIX.Common.Controls.DragDropControl;
using QUABERIX.Common.Controls.DragDropControl.Utilities;
using QUABERIX.Core;
using DragDropEffects = System.Windows.DragDropEffects;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteIndividualGroupDragHandler : IDragSource
    {
        private IndividualGroupManagement ownerControl;

        /// <summary>
        /// Insert position set by Dropped and read by DragDropOperationFinished; -1 means no move
        /// is pending.
        /// </summary>
        private int dropInsertIndex;
        const string splitedString = ",";
        int OffsetIndex = 0;
        public QuaberixQuoteIndividualGroupDragHandler(IndividualGroupManagement control)
        {
            dropInsertIndex = -1;
            ownerControl = control;
        }

        public virtual void StartDrag(IDragInfo dragInfo)
        {
            // A single item is passed as itself and several are wrapped in a typed list; with
            // none, Data stays null and Effects becomes None.
            if (dragInfo.SourceItems.Cast<object>().Count() == 1)
            {
                dragInfo.Data = dragInfo.SourceItems.Cast<object>().First();
            }
            else if (dragInfo.SourceItems.Cast<object>().Count() > 1)
            {
                dragInfo.Data = TypeUtilities.CreateDynamicallyTypedList(dragInfo.SourceItems);
            }

            dragInfo.Effects = (dragInfo.Data != null) ?
                                    DragDropEffects.Copy | DragDropEffects.Move :
                                    DragDropEffects.None;
        }

        public virtual bool CanStartDrag(IDragInfo dragInfo)
        {
            // The drag is refused whenever the selection includes the control's first group item,
            // so that item can never be dragged.
            if (TypeUtilities.TryGetList(dragInfo.SourceItems).Contains(ownerControl.IndividualGroupItemsSource[0]) == true)
            {
                return false;
            }
            return true;
        }


        public virtual void Dropped(IDropInfo dropInfo)
        {
            IEnumerable<IndividualGroup> _sourceItems = dropInfo.DragInfo.SourceItems.Cast<IndividualGroup>();
            var IndividualGroupSource = UserContext.IndividualManager.GetIndividualGroup();
            dropInsertIndex = dropInfo.InsertIndex;
            OffsetIndex = 0;
            // Each dragged group whose name matches a list entry in the scanned range adds one to
            // OffsetIndex and extends the scan by one position. Example: dragging the group at
            // index 1 to InsertIndex 3 gives OffsetIndex 1, so the final index is 4.
            for (int index = 0; index <= dropInsertIndex &&
              index < IndividualGroupSource.Count; index++)
            {

                if (_sourceItems.FirstOrDefault(i => i.Name == IndividualGroupSource[index]) != null)
                {
                    OffsetIndex++;
                    dropInsertIndex++;
                }
            }
            // The index is recomputed from the original InsertIndex, giving InsertIndex plus the
            // matches, capped at the group count.
            dropInsertIndex = Math.Min(IndividualGroupSource.Count, dropInfo.InsertIndex + OffsetIndex);

            // A drop at or before the frozen index restores the cursor and clears the pending
            // index, so no move follows.
            if (dropInsertIndex <= DragDrop.GetFrozenIndex(dropInfo.VisualTarget))
            {
                DragCancelled();
                dropInsertIndex = -1;
            }
        }

        public virtual void DragDropOperationFinished(DragDropEffects operationResult, IDragInfo dragInfo)
        {
            if (dragInfo == null || dragInfo.SourceItems == null || ownerControl == null)
            {
                return;
            }
            var sourList = dragInfo.SourceItems.Cast<IndividualGroup>().ToList();
            if (sourList.Count <= 0)
            {
                return;
            }
            // The move runs only for an index from 1 to the item count, so 0 and -1 are skipped.
            if (dropInsertIndex >= 1 && dropInsertIndex <= ownerControl.IndividualGroupItemsSource.Count)
            {
                ownerControl.IndividualGroupMove(sourList, dropInsertIndex);
            }

            dropInsertIndex = -1;

            // The selection handler is detached while the dragged groups are reselected, so these
            // changes don't trigger it, and is then reattached.
            ownerControl.individualGroupList.SelectionChanged -= ownerControl.individualGroupList_SelectionChanged;
            foreach (var item in dragInfo.SourceItems)
            {
                ownerControl.individualGroupList.SetItemSelected(item, true);
            }
            ownerControl.individualGroupList.SelectionChanged += ownerControl.individualGroupList_SelectionChanged;

            var groupNames = sourList.Select(p => p.Name);
            if (groupNames != null)
            {
                string strNames = string.Join(splitedString, groupNames);
                // 记录行为
                if (ownerControl.CurrentGroup != null)
                {
                    // The behaviour is logged only when a current group is set, with the dragged
                    // group names joined by commas.
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("DragIUV行情Individual分组",
                     new KeyValuePair<string, object>("原个股名称", "分组拖动"), new KeyValuePair<string, object>("分组名称", strNames ?? ""));
                }
            }
        }

        public virtual void DragCancelled()
        {
            Mouse.OverrideCursor = null;
        }

        public virtual bool TryCatchOccurredException(Exception exception)
        {
            return false;
        }
    }
}
