namespace QUABERIX.Common.Controls.DragDropControl
{
    /// <summary>
    /// 拖拽目标的处理接口
    /// </summary>
    public interface IDropTarget
    {
        /// <summary>
        /// 拖拽经过目标，设置 Effects 与 DropTargetAdorner
        /// </summary>
        void DragOver(IDropInfo dropInfo);

        /// <summary>
        /// 在目标上放下
        /// </summary>
        void Drop(IDropInfo dropInfo);
    }
}
