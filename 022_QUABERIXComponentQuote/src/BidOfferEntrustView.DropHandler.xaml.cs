/*
 * Handles drops on the bid/offer list. Every drag-over gets the Copy effect. A drop raises Droped
 * with the dragged row and the row under the pointer, but only when both are
 * QuaberixQuoteBidOfferVM.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Controls;
using DragDropControl = QUABERIX.Common.Controls.DragDropControl;
using System;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    public class BidOfferDropHandler : DragDropControl.IDropTarget
    {
        public event Action<QuaberixQuoteBidOfferVM, QuaberixQuoteBidOfferVM> Droped;

        public void DragOver(DragDropControl.IDropInfo dropInfo)
        {
            dropInfo.Effects = System.Windows.DragDropEffects.Copy;
        }

        public void Drop(DragDropControl.IDropInfo dropInfo)
        {
            var dragVM = dropInfo.Data as QuaberixQuoteBidOfferVM;
            if (dropInfo.TargetItem != null && dragVM != null)
            {
                var dropVM = dropInfo.TargetItem as QuaberixQuoteBidOfferVM;
                // A drop with no subscriber is ignored, and so is a drop on a non-VM item.
                if (dropVM != null && Droped != null)
                {
                    Droped(dragVM, dropVM);
                }
            }
        }

    }
}
