/*
 * Acts as the drag source for a QuaberixQuoteSimpleBoard, so items can be dragged and reordered
 * within it. StartDrag packages the dragged items as the drag payload, and CanStartDrag decides
 * whether a drag may begin. Dropped only stores the insert index in _mvIndex.
 * DragDropOperationFinished then reads that index, moves the items on the control and clears it. A
 * reorder therefore happens only when Dropped runs before DragDropOperationFinished.
 */
using QUABERIX.Common.Controls.DragDropControl;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 自选股板块拖拽处理帮助类
    /// </summary>
    public class QuaberixQuoteSimpleBorderDragHandler : IDragSource
    {
        /// <summary>
        /// 板块控件
        /// </summary>
        private QuaberixQuoteSimpleBoard _control;

        /// <summary>
        /// 移动的位置
        /// </summary>
        private int _mvIndex = -1;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="control"></param>
        public QuaberixQuoteSimpleBorderDragHandler(QuaberixQuoteSimpleBoard control)
        {
            // A null control is allowed: CanStartDrag then always permits dragging, and
            // DragDropOperationFinished returns at once.
            _control = control;
        }

        /// <summary>
        /// 开始拖动
        /// </summary>
        /// <param name="dragInfo"></param>
        public virtual void StartDrag(IDragInfo dragInfo)
        {
            // One item becomes the payload itself, and several are wrapped in a list built by
            // TypeUtilities. With zero items, Data keeps whatever value it already had.
            var count = dragInfo.SourceItems.Cast<object>().Count();
            if (count == 1)
            {
                dragInfo.Data = dragInfo.SourceItems.Cast<object>().First();
            }
            else if (count > 1)
            {
                dragInfo.Data = QUABERIX.Common.Controls.DragDropControl.Utilities.TypeUtilities.CreateDynamicallyTypedList(dragInfo.SourceItems);
            }

            // With no payload the drag offers no effect; otherwise the drop target may copy or
            // move.
            dragInfo.Effects = dragInfo.Data == null ? DragDropEffects.None : DragDropEffects.Copy | DragDropEffects.Move;
        }

        /// <summary>
        /// 是否可以开始拖动
        /// </summary>
        /// <param name="dragInfo"></param>
        /// <returns></returns>
        public virtual bool CanStartDrag(IDragInfo dragInfo)
        {
            return _control == null || _control.IsIndividual;
        }

        /// <summary>
        /// 拖动完成
        /// </summary>
        /// <param name="dropInfo"></param>
        public virtual void Dropped(IDropInfo dropInfo)
        {
            // Only records the target index here; the reorder itself waits for
            // DragDropOperationFinished.
            _mvIndex = dropInfo.InsertIndex;
        }

        /// <summary>
        /// 拖动结束
        /// </summary>
        /// <param name="operationResult"></param>
        /// <param name="dragInfo"></param>
        public virtual void DragDropOperationFinished(DragDropEffects operationResult, IDragInfo dragInfo)
        {
            if (dragInfo == null || dragInfo.SourceItems == null || _control == null)
            {
                return;
            }

            // Assumes every source item is a QuaberixQuoteSimpleBoardVM; any other type makes the
            // cast throw.
            var sourceItems = dragInfo.SourceItems.Cast<QuaberixQuoteSimpleBoardVM>().ToList();
            if (sourceItems.Count <= 0)
            {
                return;
            }

            // The upper bound includes Items.Count so a drop after the last item is accepted; with
            // 5 items, index 5 moves them to the end. The initial -1 means no drop was recorded.
            if (_mvIndex >= 0 && _mvIndex <= _control.Items.Count)
            {
                _control.MoveItems(sourceItems, _mvIndex, false);
            }
            // Reset so a later drag that finishes without a Dropped call does not reuse a stale
            // index.
            _mvIndex = -1;

            //此处需要主线程刷新
            _control.Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    // Queued through BeginInvoke on the control's dispatcher, so the width
                    // rebalance runs after this handler returns, on that dispatcher's thread.
                    _control.DragDropItemWidthBalance();
                }), new object[0]);
            
        }

        /// <summary>
        /// 拖动取消
        /// </summary>
        public virtual void DragCancelled()
        {
        }

        /// <summary>
        /// 拖动异常
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        public virtual bool TryCatchOccurredException(Exception exception)
        {
            // Returning false reports the exception as not handled here.
            return false;
        }
    }
}
