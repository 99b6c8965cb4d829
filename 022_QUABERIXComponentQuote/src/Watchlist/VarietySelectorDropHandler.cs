using QUABERIX.Common.Controls.DragDropControl;
using System.Linq;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 选品控件的拖放目标: takes only a reorder of the selected list; the drag handler
    /// (VarietySelectorDragHandler) moves the items through VarietySelectorWindow.MoveData when
    /// the drag finishes.
    /// </summary>
    public class VarietySelectorDropHandler : IDropTarget
    {
        private readonly VarietySelectorWindow ucControl;

        public VarietySelectorDropHandler(VarietySelectorWindow control)
        {
            ucControl = control;
        }

        public void DragOver(IDropInfo dropInfo)
        {
            bool accept = dropInfo.DragInfo != null && dropInfo.VisualTarget == ucControl.varietySelectorSelectedList
                && dropInfo.DragInfo.VisualSource == dropInfo.VisualTarget && dropInfo.DragInfo.SourceItems.Cast<object>().All(i => i is VarietySelectorItem);
            dropInfo.Effects = accept ? DragDropEffects.Move : DragDropEffects.None;
            dropInfo.DropTargetAdorner = accept ? DropTargetAdorners.Insert : null;
        }

        public void Drop(IDropInfo dropInfo)
        {
            // Nothing is moved here: the drop slot is read again by the drag handler, which
            // moves the items when the drag finishes.
        }
    }
}
