using System;
using System.Collections;
using System.Windows;

namespace QUABERIX.Common.Controls.DragDropControl
{
    /// <summary>
    /// 拖拽目标的信息
    /// </summary>
    public interface IDropInfo
    {
        /// <summary>
        /// 拖拽的数据
        /// </summary>
        object Data { get; }

        /// <summary>
        /// 本程序内拖拽时为拖拽源的信息，否则为null
        /// </summary>
        IDragInfo DragInfo { get; }

        /// <summary>
        /// 鼠标下的数据项
        /// </summary>
        object TargetItem { get; }

        /// <summary>
        /// 目标数据项所在的集合
        /// </summary>
        IEnumerable TargetCollection { get; }

        /// <summary>
        /// 拖拽目标控件
        /// </summary>
        UIElement VisualTarget { get; }

        /// <summary>
        /// 鼠标下数据项的容器控件
        /// </summary>
        UIElement VisualTargetItem { get; }

        /// <summary>
        /// 插入位置（视图中的序号）
        /// </summary>
        int InsertIndex { get; }

        /// <summary>
        /// 插入位置（未经排序、过滤的源集合中的序号）
        /// </summary>
        int UnfilteredInsertIndex { get; }

        /// <summary>
        /// 相对目标数据项的位置
        /// </summary>
        RelativeInsertPosition InsertPosition { get; }

        /// <summary>
        /// 当前的按键状态
        /// </summary>
        DragDropKeyStates KeyStates { get; }

        /// <summary>
        /// 拖拽效果，由 IDropTarget.DragOver 设置
        /// </summary>
        DragDropEffects Effects { get; set; }

        /// <summary>
        /// 目标上显示的装饰类型，见 DropTargetAdorners
        /// </summary>
        Type DropTargetAdorner { get; set; }

        /// <summary>
        /// 源与目标是否属于同一拖拽上下文
        /// </summary>
        bool IsSameDragDropContextAsSource { get; }
    }
}
