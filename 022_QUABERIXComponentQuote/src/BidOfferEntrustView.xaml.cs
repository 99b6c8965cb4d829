/*
 * Supplies the drag side of the bid/offer list. Dragging may start from any item. When the source
 * row is a QuaberixQuoteBidOfferVM, the payload is a new VM built from it, so
 * BidOfferDropHandler's Droped receives a separate object rather than the list's own row. The
 * effect is always Copy, which matches what the drop handler reports. The other IDragSource
 * callbacks have empty bodies, and TryCatchOccurredException returns false for every exception.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Controls;
using DragDropControl = QUABERIX.Common.Controls.DragDropControl;
using System;
using System.Linq;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    public class BidOfferDragHandler : DragDropControl.IDragSource
    {
        public void StartDrag(DragDropControl.IDragInfo dragInfo)
        {
            if(dragInfo != null && dragInfo.SourceItem != null)
            {
                var bidOfferVM = dragInfo.SourceItem as QuaberixQuoteBidOfferVM;
                if (bidOfferVM != null)
                {
                    // A row that is not an QuaberixQuoteBidOfferVM leaves Data as the drag framework
                    // set it.
                    dragInfo.Data = Clone(bidOfferVM);
                }
            }
            dragInfo.Effects = System.Windows.DragDropEffects.Copy;
        }

        public bool CanStartDrag(DragDropControl.IDragInfo dragInfo)
        {
            // Dragging begins even for rows that StartDrag will not copy; their payload then stays
            // whatever the framework put in Data.
            return true;
        }

        public void Dropped(DragDropControl.IDropInfo dropInfo)
        {
        }

        public void DragDropOperationFinished(System.Windows.DragDropEffects operationResult, DragDropControl.IDragInfo dragInfo)
        {
        }

        public void DragCancelled()
        {
        }

        public bool TryCatchOccurredException(Exception exception)
        {
            return false;
        }

        /// <summary>
        /// Copies sixteen properties by plain assignment. Reference-typed values are shared with
        /// the source row rather than duplicated, and any property not listed keeps its constructor
        /// default.
        /// </summary>
        private QuaberixQuoteBidOfferVM Clone(QuaberixQuoteBidOfferVM dragVM)
        {
            var retVM = new QuaberixQuoteBidOfferVM()
            {
                Amount= dragVM.Amount,
                AmountNumber= dragVM.AmountNumber,
                AmountBrush= dragVM.AmountBrush,
                AmountDiff= dragVM.AmountDiff,
                BidOfferInfo= dragVM.BidOfferInfo,
                DealModel= dragVM.DealModel,
                Index= dragVM.Index,
                IsOrderPoint= dragVM.IsOrderPoint,
                IsWorthChanged= dragVM.IsWorthChanged,
                Price= dragVM.Price,
                PriceAmountDiff= dragVM.PriceAmountDiff,
                PriceAmountDiffBrush= dragVM.PriceAmountDiffBrush,
                PriceBrush= dragVM.PriceBrush,
                PricePostionMode= dragVM.PricePostionMode,
                RemindBackground= dragVM.RemindBackground,
                RowBackGroundColor= dragVM.RowBackGroundColor
            };
            return retVM;
        }
    }
}
