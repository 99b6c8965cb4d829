using System;

namespace QUABERIX.Common.Controls.DragDropControl
{
    /// <summary>
    /// 插入点相对目标数据项的位置
    /// </summary>
    [Flags]
    public enum RelativeInsertPosition
    {
        None = 0,
        BeforeTargetItem = 1,
        AfterTargetItem = 2,
        TargetItemCenter = 4
    }
}
