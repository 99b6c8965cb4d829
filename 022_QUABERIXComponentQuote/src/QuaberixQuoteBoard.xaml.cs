/*
 * Handles drag-and-drop reordering of rows on a quote board. QuoteBoardDragSource refuses drags
 * when the board disallows it, and packages the dragged rows as the drag data. It records the
 * insert index when a drop lands. After the operation it renumbers the rows and, for
 * individual-stock menus, moves the matching saved quote codes and records a drag behavior entry.
 * QuoteBoardMethodProvider is the drop target: it accepts drops only within the same context and
 * collection, then removes the moved items from the source list and reinserts them at an adjusted
 * index. Dropped must run before DragDropOperationFinished, because the stored index decides
 * whether and where the saved codes move.
 */
using QUABERIX.Common.Controls.DragDropControl.Utilities;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using DragDropControl = QUABERIX.Common.Controls.DragDropControl;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Drag source bound to one board; the only per-drag state it keeps is the insert index of the
    /// last drop.
    /// </summary>
    internal class QuoteBoardDragSource : DragDropControl.IDragSource
    {
        /// <summary>
        /// -1 means no drop has been recorded for the current drag.
        /// </summary>
        private int dropIndex;

        private readonly QuaberixQuoteBoard quoteBoard;

        public QuoteBoardDragSource(QuaberixQuoteBoard itc)
        {
            dropIndex = -1;
            quoteBoard = itc;
        }

        public virtual void StartDrag(DragDropControl.IDragInfo dragInfo)
        {
            // Each drag starts with no drop recorded, so an earlier drag's index is never reused.
            dropIndex = -1;
            // With zero source items Data stays unset, so the effects computed at the end become
            // None.
            int count = dragInfo.SourceItems.Cast<object>().Count();
            if (count == 1)
            {
                // A single item is passed as-is, not wrapped in a list; ExtractData on the drop
                // side wraps a non-collection into a one-element sequence.
                dragInfo.Data = dragInfo.SourceItems.Cast<object>().First();
            }
            else if (count > 1)
            {
                IEnumerable sourceItems = dragInfo.SourceItems;
                // Several items go into a List<T> whose T is the common base class of the items,
                // so the drop side receives a typed collection; the list and its members are
                // reached by reflection.
                Type commonType = DragDropControl.Utilities.TypeUtilities.GetCommonBaseClass(sourceItems);
                Type listType = typeof(List<>).MakeGenericType(commonType);
                MethodInfo method = listType.GetMethod(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(36362));
                object itemList = listType.GetConstructor(Type.EmptyTypes).Invoke(null);
                foreach (object item in sourceItems)
                {
                    // Blank detail rows, where both ProdCode and MarketCode are empty, are
                    // skipped. Items that are not detail rows are always kept. For example, a row
                    // with ProdCode "" and MarketCode "" is left out of the data.
                    if (!(item is QuoteBoardDetailVM quoteBoardDetailVM) || (!string.IsNullOrEmpty(quoteBoardDetailVM.ProdCode) || !string.IsNullOrEmpty(quoteBoardDetailVM.MarketCode)))
                    {
                        method.Invoke(itemList, new object[]
                        {
                            item
                        });
                    }
                }
                // The parameterless list method below is invoked only when the common type
                // implements IComparable of itself.
                if (typeof(IComparable<>).MakeGenericType(new Type[]
                {
                    commonType
                }).IsAssignableFrom(commonType))
                {
                    listType.GetMethod(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(36372), Type.EmptyTypes).Invoke(itemList, new object[0]);
                }
                dragInfo.Data = (IEnumerable)itemList;
            }
            // When there is data, both Copy and Move are offered, and the drop target picks one in
            // DragOver.
            dragInfo.Effects = ((dragInfo.Data != null) ? (DragDropEffects.Copy | DragDropEffects.Move) : DragDropEffects.None);
        }

        /// <summary>
        /// Every source item is cast to QuoteBoardDetailVM, so each one must be that type or Cast
        /// throws.
        /// </summary>
        public virtual bool CanStartDrag(DragDropControl.IDragInfo dragInfo)
        {
            if (!quoteBoard.CanReplaceRow)
            {
                return false;
            }
            // A drag made up only of blank rows is refused. A mix of blank and filled rows is
            // allowed.
            if (dragInfo.SourceItems.Cast<QuoteBoardDetailVM>().All((QuoteBoardDetailVM c) => string.IsNullOrEmpty(c.ProdCode) && string.IsNullOrEmpty(c.MarketCode)))
            {
                return false;
            }
            // Any active column sort blocks dragging.
            if (quoteBoard.SortedColumn != null)
            {
                return false;
            }
            return true;
        }

        public virtual void Dropped(DragDropControl.IDropInfo dropInfo)
        {
            // Besides the reset in StartDrag, this is the only place dropIndex is set.
            // DragDropOperationFinished reads it later to place the moved codes.
            dropIndex = dropInfo.InsertIndex;
        }

        public virtual void DragDropOperationFinished(DragDropEffects effects, DragDropControl.IDragInfo dragInfo)
        {
            // Restores selection after the drag: filled rows are selected again and empty rows are
            // deselected.
            if (dragInfo.VisualSource is ItemsControl itemsControl && dragInfo != null)
            {
                foreach (object sourceItem in dragInfo.SourceItems)
                {
                    if (sourceItem is QuoteBoardDetailVM quoteBoardDetailVM && !quoteBoardDetailVM.IsEmpty)
                    {
                        itemsControl.SetItemSelected(sourceItem, true);
                    }
                    else
                    {
                        itemsControl.SetItemSelected(sourceItem, false);
                    }
                }
            }
            // Renumbers the non-empty rows, starting after the board's view offset. For example,
            // with ViewManager.Value 20 and rows A, empty, B, A gets 21 and B gets 22, formatted
            // into Index; the empty row keeps its old Index.
            int rowNumber = quoteBoard.ViewManager.Value + 1;
            foreach (QuoteBoardDetailVM item in dragInfo.SourceCollection.Cast<QuoteBoardDetailVM>())
            {
                if (!item.IsEmpty)
                {
                    item.Index = string.Format(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(31932), rowNumber);
                    rowNumber++;
                }
            }
            // Only individual-stock menus have their order saved through IndividualManager; other
            // boards stop after renumbering.
            if (quoteBoard.MarketMenuItemKey?.Type != MenuType.Individual)
            {
                return;
            }
            // A drag that was cancelled or ended without a drop on the board moves nothing.
            if (dropIndex < 0)
            {
                return;
            }
            // The list name falls back from the menu item name to the board's MarketName, then to
            // the default individual stock name.
            string marketName = quoteBoard.MarketMenuItemKey?.MenuItemName ?? quoteBoard.MarketName ?? UserContext.IndividualManager.IndividualStockName;
            List<QuoteBoardDetailVM> draggedRows = dragInfo.SourceItems.Cast<QuoteBoardDetailVM>().ToList();
            // Matches saved codes to dragged rows: a row's MarketCode must start with the saved
            // MarketCode and the ProdCodes must be equal. The result keeps the saved list's order,
            // not the drag order.
            List<QuoteCode> quoteCodes = (from p in UserContext.IndividualManager.GetIndividualStock(marketName)
                                          where draggedRows.Exists((QuoteBoardDetailVM i) => i.MarketCode.StartsWith(p.MarketCode) && i.ProdCode == p.ProdCode)
                                          select p).ToList();
            // dropIndex is relative to the visible rows, so the view offset is added to get the
            // position in the whole list. For example, Value 20 and dropIndex 3 give position 23.
            UserContext.IndividualManager.MoveIndividualStock(quoteCodes, quoteBoard.ViewManager.Value + dropIndex, marketName);
            // A behavior entry is recorded only when the row actually changed position.
            if (quoteBoard != null && dragInfo.SourceIndex != dropIndex)
            {
                BehaviorInfo behaviorInfo = BehaviorProperties.GetBehaviorInfo(quoteBoard);
                QuoteCode quoteCode = quoteCodes.FirstOrDefault();
                // The direction label depends on whether the row came from below or above the drop
                // point.
                string direction = (dragInfo.SourceIndex > dropIndex) ? XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(36400) : XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(36384);
                // Only the first matched code is reported, and nothing is recorded when no saved
                // code matched.
                if (behaviorInfo != null && quoteCode != null)
                {
                    // The two payloads differ in their module keys: the first sends the module
                    // name under one key, and the second sends the module and child module names
                    // under two others.
                    if (!behaviorInfo.HasMoudle)
                    {
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(quoteBoard, BehaviorOperationEnum.Drag, new KeyValuePair<string, object>(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(17668), direction ?? ""), new KeyValuePair<string, object>(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(17700), quoteCode.ProdCode + XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(2572) + quoteCode.MarketCode), new KeyValuePair<string, object>(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(26564), behaviorInfo.MoudleName ?? ""));
                    }
                    else
                    {
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(quoteBoard, BehaviorOperationEnum.Drag, new KeyValuePair<string, object>(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(17668), direction ?? ""), new KeyValuePair<string, object>(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(17700), quoteCode.ProdCode + XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(2572) + quoteCode.MarketCode), new KeyValuePair<string, object>(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(36416), behaviorInfo.MoudleName ?? ""), new KeyValuePair<string, object>(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(36448), behaviorInfo.ChildMoudleName ?? ""));
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing, so dropIndex keeps its value until the next StartDrag resets it.
        /// </summary>
        public virtual void DragCancelled()
        {
        }

        /// <summary>
        /// Returns false for every exception passed in.
        /// </summary>
        public virtual bool TryCatchOccurredException(Exception exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Drop target for the board; its static helpers do the checks, data extraction and selection
    /// for DragOver and Drop.
    /// </summary>
    internal class QuoteBoardMethodProvider : DragDropControl.IDropTarget
    {
        private readonly QuaberixQuoteBoard quoteBoard;

        /// <summary>
        /// Accepts only drags within the same drag-drop context, onto a non-empty row, and back
        /// into the very collection they came from, when that collection resolves to an IList.
        /// </summary>
        public static bool CanAcceptData(DragDropControl.IDropInfo dropInfo)
        {
            if (dropInfo == null || dropInfo.DragInfo == null)
            {
                return false;
            }
            if (!dropInfo.IsSameDragDropContextAsSource)
            {
                return false;
            }
            if (dropInfo.TargetItem is QuoteBoardDetailVM quoteBoardDetailVM && quoteBoardDetailVM.IsEmpty)
            {
                return false;
            }
            // Dropping a tree item onto the center of itself is refused.
            if (dropInfo.InsertPosition.HasFlag(DragDropControl.RelativeInsertPosition.TargetItemCenter) && dropInfo.VisualTargetItem is TreeViewItem && dropInfo.VisualTargetItem == dropInfo.DragInfo.VisualSourceItem)
            {
                return false;
            }
            if (dropInfo.DragInfo.SourceCollection == dropInfo.TargetCollection)
            {
                return DragDropControl.Utilities.TypeUtilities.TryGetList(dropInfo.TargetCollection) != null;
            }
            return false;
        }

        /// <summary>
        /// Selects the inserted items in the control that holds them. An expanded TreeViewItem that
        /// has a header and children takes them as children. Otherwise the owner of the target
        /// container is used, and otherwise the visual target itself.
        /// </summary>
        public static void SelectDroppedItems(DragDropControl.IDropInfo dropInfo, IEnumerable items, bool alwaysSelectItemContainers = true, bool focusVisualTarget = true)
        {
            if (dropInfo == null)
            {
                throw new ArgumentNullException(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(28620));
            }
            if (items == null)
            {
                throw new ArgumentNullException(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(28640));
            }
            ItemsControl itemsControl = dropInfo.VisualTarget as ItemsControl;
            if (itemsControl != null)
            {
                TreeViewItem treeViewItem = dropInfo.VisualTargetItem as TreeViewItem;
                ItemsControl parentItemsControl = ((treeViewItem != null && treeViewItem.HasHeader && treeViewItem.HasItems && treeViewItem.IsExpanded) ? treeViewItem : ((dropInfo.VisualTargetItem != null) ? ItemsControl.ItemsControlFromItemContainer(dropInfo.VisualTargetItem) : itemsControl));
                parentItemsControl = parentItemsControl ?? itemsControl;
                // Existing selection is cleared first, so only the dropped items end up selected.
                parentItemsControl.ClearSelectedItems();
                foreach (object item in items)
                {
                    if (alwaysSelectItemContainers)
                    {
                        (parentItemsControl.ItemContainerGenerator.ContainerFromItem(item) as FrameworkElement)?.ApplyTemplate();
                    }
                    parentItemsControl.SetItemSelected(item, true);
                }
                if (focusVisualTarget)
                {
                    itemsControl.Focus();
                }
            }
        }

        public static bool ShouldCopyData(DragDropControl.IDropInfo dropInfo)
        {
            // Copy applies when a copy key state is set and held, or when that state includes the
            // left mouse button. It never applies when the source item is a headered control or a
            // ListBoxItem.
            return dropInfo != null && dropInfo.DragInfo != null && (((dropInfo.DragInfo.DragDropCopyKeyState != 0 && dropInfo.KeyStates.HasFlag(dropInfo.DragInfo.DragDropCopyKeyState)) || dropInfo.DragInfo.DragDropCopyKeyState.HasFlag(DragDropKeyStates.LeftMouseButton)) && !(dropInfo.DragInfo.SourceItem is System.Windows.Controls.HeaderedContentControl) && !(dropInfo.DragInfo.SourceItem is System.Windows.Controls.HeaderedItemsControl) && !(dropInfo.DragInfo.SourceItem is System.Windows.Controls.ListBoxItem));
        }

        public static IEnumerable ExtractData(object data)
        {
            IEnumerable enumerable = data as IEnumerable;
            // A string counts as one item even though it is IEnumerable; for example "abc" yields
            // one element, not three characters.
            bool isCollection = enumerable != null && !(data is string);
            IEnumerable result;
            if (isCollection)
            {
                result = enumerable;
            }
            else
            {
                result = Enumerable.Repeat<object>(data, 1);
            }
            return result;
        }

        public QuoteBoardMethodProvider(QuaberixQuoteBoard itc)
        {
            quoteBoard = itc;
        }

        /// <summary>
        /// When the data is refused, Effects and the adorner are left untouched.
        /// </summary>
        public void DragOver(DragDropControl.IDropInfo dropInfo)
        {
            if (QuoteBoardMethodProvider.CanAcceptData(dropInfo))
            {
                dropInfo.Effects = ((QuoteBoardMethodProvider.ShouldCopyData(dropInfo) ? DragDropEffects.Copy : DragDropEffects.Move));
                if (dropInfo.InsertPosition.HasFlag(DragDropControl.RelativeInsertPosition.TargetItemCenter) && dropInfo.VisualTargetItem is System.Windows.Controls.TreeViewItem)
                {
                    dropInfo.DropTargetAdorner = DragDropControl.DropTargetAdorners.Highlight;
                }
                else
                {
                    dropInfo.DropTargetAdorner = DragDropControl.DropTargetAdorners.Insert;
                }
            }
        }

        public void Drop(DragDropControl.IDropInfo dropInfo)
        {
            if (dropInfo == null || dropInfo.DragInfo == null)
            {
                return;
            }
            // Index adjustment keeps the insert clear of a new-item placeholder. At the beginning,
            // index 0 becomes 1. At the end, an index equal to Items.Count becomes Count - 1.
            int insertIndex = dropInfo.UnfilteredInsertIndex;
            ItemsControl itemsControl = dropInfo.VisualTarget as ItemsControl;
            if (itemsControl != null)
            {
                IEditableCollectionView items = itemsControl.Items;
                if (items != null)
                {
                    NewItemPlaceholderPosition newItemPlaceholderPosition = items.NewItemPlaceholderPosition;
                    if (newItemPlaceholderPosition == NewItemPlaceholderPosition.AtBeginning && insertIndex == 0)
                    {
                        insertIndex++;
                    }
                    else if (newItemPlaceholderPosition == NewItemPlaceholderPosition.AtEnd && insertIndex == itemsControl.Items.Count)
                    {
                        insertIndex--;
                    }
                }
            }
            IList targetList = DragDropControl.Utilities.TypeUtilities.TryGetList(dropInfo.TargetCollection);
            List<object> droppedItems = QuoteBoardMethodProvider.ExtractData(dropInfo.Data).OfType<object>().ToList<object>();
            // On a move, each item is removed from the source first. Within one list, a removal
            // before the insert point shifts that point down. For example, dragging A in A,B,C,D
            // to index 3 removes A at 0, so the index becomes 2 and the result is B,C,A,D.
            if (!QuoteBoardMethodProvider.ShouldCopyData(dropInfo))
            {
                IList sourceList = DragDropControl.Utilities.TypeUtilities.TryGetList(dropInfo.DragInfo.SourceCollection);
                if (sourceList != null)
                {
                    foreach (object droppedItem in droppedItems)
                    {
                        int sourceIndex = sourceList.IndexOf(droppedItem);
                        if (sourceIndex != -1)
                        {
                            sourceList.RemoveAt(sourceIndex);
                            if (targetList != null && object.Equals(sourceList, targetList) && sourceIndex < insertIndex)
                            {
                                insertIndex--;
                            }
                        }
                    }
                }
            }
            if (targetList != null)
            {
                List<object> insertedItems = new List<object>();
                // Under Copy or Link effects only ICloneable items are cloned; other items are
                // inserted as the same instance.
                bool shouldClone = dropInfo.Effects.HasFlag(DragDropEffects.Copy) || dropInfo.Effects.HasFlag(DragDropEffects.Link);
                foreach (object droppedItem in droppedItems)
                {
                    object insertedItem = droppedItem;
                    if (shouldClone)
                    {
                        ICloneable cloneable = droppedItem as ICloneable;
                        if (cloneable != null)
                        {
                            insertedItem = cloneable.Clone();
                        }
                    }
                    insertedItems.Add(insertedItem);
                    // The post-increment keeps the dropped items in their original order.
                    targetList.Insert(insertIndex++, insertedItem);
                }
                // A TabControl always gets its dropped items selected; other controls do only when
                // their SelectDroppedItems property is set.
                if (itemsControl is TabControl || (itemsControl != null && DragDropControl.DragDrop.GetSelectDroppedItems(itemsControl)))
                {
                    QuoteBoardMethodProvider.SelectDroppedItems(dropInfo, insertedItems, true, true);
                }
            }
        }

        /// <summary>
        /// Walks up the chain of owning ItemsControls from the element's container and reports
        /// whether parent appears in it.
        /// </summary>
        protected static bool IsChildOf(UIElement element, UIElement parent)
        {
            for (ItemsControl itemsControl = ItemsControl.ItemsControlFromItemContainer(element); itemsControl != null; itemsControl = ItemsControl.ItemsControlFromItemContainer(itemsControl))
            {
                if (itemsControl == parent)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Finds the IEnumerable&lt;T&gt; interfaces of target. If there are any, the data fits
        /// when some T is assignable from the data's common base class. Without them, target must
        /// be an IList.
        /// </summary>
        protected static bool TestCompatibleTypes(IEnumerable target, object data)
        {
            TypeFilter filter = (Type t, object o) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IEnumerable<>);
            IEnumerable<Type> itemTypes = from t in target.GetType().FindInterfaces(filter, null)
                                       select t.GetGenericArguments().Single<Type>();
            bool hasItemTypes = itemTypes.Count<Type>() > 0;
            bool result;
            if (hasItemTypes)
            {
                Type commonBaseClass = DragDropControl.Utilities.TypeUtilities.GetCommonBaseClass(QuoteBoardMethodProvider.ExtractData(data));
                result = itemTypes.Any((Type t) => t.IsAssignableFrom(commonBaseClass));
            }
            else
            {
                result = (target is IList);
            }
            return result;
        }
    }
}
