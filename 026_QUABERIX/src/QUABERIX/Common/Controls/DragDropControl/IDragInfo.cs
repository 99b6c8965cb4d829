using System.Collections;
using System.Windows;

namespace QUABERIX.Common.Controls.DragDropControl
{
    /// <summary>
    /// 拖拽源的信息
    /// </summary>
    public interface IDragInfo
    {
        /// <summary>
        /// 拖拽的数据，由 IDragSource.StartDrag 设置
        /// </summary>
        object Data { get; set; }

        /// <summary>
        /// 允许的拖拽效果，由 IDragSource.StartDrag 设置
        /// </summary>
        DragDropEffects Effects { get; set; }

        /// <summary>
        /// 按下鼠标处的数据项
        /// </summary>
        object SourceItem { get; }

        /// <summary>
        /// 拖拽的全部数据项（多选时为选中项）
        /// </summary>
        IEnumerable SourceItems { get; }

        /// <summary>
        /// 数据项所在的集合
        /// </summary>
        IEnumerable SourceCollection { get; }

        /// <summary>
        /// 数据项在集合中的位置，没有数据项时为-1
        /// </summary>
        int SourceIndex { get; }

        /// <summary>
        /// 拖拽源控件
        /// </summary>
        UIElement VisualSource { get; }

        /// <summary>
        /// 数据项的容器控件
        /// </summary>
        UIElement VisualSourceItem { get; }

        /// <summary>
        /// 按住时表示复制的按键
        /// </summary>
        DragDropKeyStates DragDropCopyKeyState { get; }
    }
}
