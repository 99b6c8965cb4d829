namespace QUABERIX.Common.Models
{
    /// <summary>
    /// No explicit values are given, so members number from 0 in declared order; inserting or
    /// reordering members shifts every later value stored with recorded behaviour.
    /// </summary>
    public enum BehaviorOperationEnum
    {
        /// <summary>
        /// 控件组的选择
        /// </summary>
        Selection, 

        /// <summary>
        /// 双击
        /// </summary>
        DoubleClick, 

        /// <summary>
        /// 控件组的排序(表格)
        /// </summary>
        Sort, 

        /// <summary>
        /// 鼠标右键弹出菜单 菜单点击
        /// </summary>
        Menu, 

        /// <summary>
        /// 拖拽
        /// </summary>
        Drag, 

        /// <summary>
        /// 快捷键
        /// </summary>
        Shortcut, 

        /// <summary>
        /// 控件组的输入和设置
        /// </summary>
        Component, 

        /// <summary>
        /// 技术分析显示
        /// </summary>
        QuoteChart, 

        /// <summary>
        /// CRUD类型的操作
        /// </summary>
        CRUD,

        /// <summary>
        /// 点击
        /// </summary>
        Click,

        /// <summary>
        /// 多股同列
        /// </summary>
        MultiStockChart
    }
}
