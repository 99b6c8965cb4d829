using QUABERIX.Common.Controls.DragDropControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 自选股分组拖放目标: groups dragged within the group list of IndividualGroupManagement. The
    /// drop moves the shown groups; the drag handler then stores the move through
    /// IndividualManager.MoveIndividualGroup, at the same slot.
    /// </summary>
    public class QuaberixQuoteIndividualGroupDropHandler : IDropTarget
    {
        private readonly IndividualGroupManagement ownerControl;

        public QuaberixQuoteIndividualGroupDropHandler(IndividualGroupManagement control)
        {
            ownerControl = control;
        }

        public void DragOver(IDropInfo dropInfo)
        {
            // Only a reorder inside the group list is taken, and never in front of the default
            // group, which stays first.
            bool accept = dropInfo.DragInfo != null && dropInfo.DragInfo.VisualSource == dropInfo.VisualTarget
                && dropInfo.DragInfo.SourceItems.Cast<object>().All(i => i is IndividualGroup)
                && dropInfo.InsertIndex >= 1 && dropInfo.InsertIndex > QUABERIX.Common.Controls.DragDropControl.DragDrop.GetFrozenIndex(dropInfo.VisualTarget);
            dropInfo.Effects = accept ? DragDropEffects.Move : DragDropEffects.None;
            dropInfo.DropTargetAdorner = accept ? DropTargetAdorners.Insert : null;
        }

        public void Drop(IDropInfo dropInfo)
        {
            if (dropInfo.Effects == DragDropEffects.None)
            {
                return;
            }
            List<IndividualGroup> groups = dropInfo.DragInfo.SourceItems.Cast<IndividualGroup>().ToList();
            int target = IndividualDropSlot.StoredIndex(UserContext.IndividualManager.GetIndividualGroup(), n => groups.Exists(g => g.Name == n), dropInfo.InsertIndex);
            if (target >= 1 && target <= ownerControl.IndividualGroupItemsSource.Count)
            {
                IndividualDropSlot.Move(ownerControl.IndividualGroupItemsSource, groups, target);
            }
        }
    }

    /// <summary>
    /// 自选股品种拖放目标: stocks dragged within the stock list of IndividualGroupManagement. The
    /// drop moves the shown stocks; the drag handler then stores the move through
    /// IndividualManager.MoveIndividualStock, at the same slot.
    /// </summary>
    public class QuaberixQuoteIndividualStockDropHandler : IDropTarget
    {
        private readonly IndividualGroupManagement ownerControl;

        public QuaberixQuoteIndividualStockDropHandler(IndividualGroupManagement control)
        {
            ownerControl = control;
        }

        public void DragOver(IDropInfo dropInfo)
        {
            bool accept = dropInfo.DragInfo != null && dropInfo.DragInfo.VisualSource == dropInfo.VisualTarget
                && ownerControl.CurrentGroup != null
                && dropInfo.DragInfo.SourceItems.Cast<object>().All(i => i is IndividualStock);
            dropInfo.Effects = accept ? DragDropEffects.Move : DragDropEffects.None;
            dropInfo.DropTargetAdorner = accept ? DropTargetAdorners.Insert : null;
        }

        public void Drop(IDropInfo dropInfo)
        {
            if (dropInfo.Effects == DragDropEffects.None)
            {
                return;
            }
            List<IndividualStock> stocks = dropInfo.DragInfo.SourceItems.Cast<IndividualStock>().ToList();
            var stored = UserContext.IndividualManager.GetIndividualStock(ownerControl.CurrentGroup.Name);
            int target = IndividualDropSlot.StoredIndex(stored, c => stocks.Exists(s => s.ProdCode == c.ProdCode && s.MarketCode == c.MarketCode), dropInfo.InsertIndex);
            IndividualDropSlot.Move(ownerControl.IndividualStockItemsSource, stocks, Math.Min(target, ownerControl.IndividualStockItemsSource.Count));
        }
    }

    internal static class IndividualDropSlot
    {
        /// <summary>
        /// The slot in the stored order for a drop at insertIndex, counted as the drag handlers
        /// count it: every dragged item at or before the slot moves it on by one. With A,B,C,D,
        /// dragging B to 3 gives 4.
        /// </summary>
        internal static int StoredIndex<T>(IList<T> stored, Func<T, bool> isDragged, int insertIndex)
        {
            int offset = 0;
            for (int i = 0; i <= insertIndex + offset && i < stored.Count; i++)
            {
                if (isDragged(stored[i]))
                {
                    offset++;
                }
            }
            return Math.Min(stored.Count, insertIndex + offset);
        }

        /// <summary>
        /// Takes the items out and puts them back as one block at target, lowered for each item
        /// taken from before it, as IndividualManager moves the stored ones (in list order).
        /// </summary>
        internal static void Move<T>(IList<T> list, IList<T> moved, int target)
        {
            List<T> items = moved.Where(list.Contains).OrderBy(list.IndexOf).ToList();
            foreach (T item in items)
            {
                int index = list.IndexOf(item);
                if (index != -1)
                {
                    list.RemoveAt(index);
                    if (index < target)
                    {
                        target--;
                    }
                }
            }
            foreach (T item in items)
            {
                list.Insert(target++, item);
            }
        }
    }
}
