using System;
using System.Windows;

namespace QUABERIX.Common.Controls.DragDropControl
{
    /// <summary>
    /// 拖拽源的处理接口
    /// </summary>
    public interface IDragSource
    {
        /// <summary>
        /// 开始拖拽，设置 Data 与 Effects
        /// </summary>
        void StartDrag(IDragInfo dragInfo);

        /// <summary>
        /// 能否开始拖拽
        /// </summary>
        bool CanStartDrag(IDragInfo dragInfo);

        /// <summary>
        /// 数据已在目标上放下，在 DragDropOperationFinished 之前调用
        /// </summary>
        void Dropped(IDropInfo dropInfo);

        /// <summary>
        /// 拖拽操作结束
        /// </summary>
        void DragDropOperationFinished(DragDropEffects operationResult, IDragInfo dragInfo);

        /// <summary>
        /// 拖拽被取消
        /// </summary>
        void DragCancelled();

        /// <summary>
        /// 拖拽中发生异常，返回true表示已处理
        /// </summary>
        bool TryCatchOccurredException(Exception exception);
    }
}
