using System.Collections.Generic;

namespace OptionsTradingInfo
{
    /// <summary>
    /// Menu tree node with plain auto-properties and no change notice, so a bound view does not see
    /// later edits to IsChecked or IsExpanded.
    /// </summary>
    public class MenuInfoMoel
    {
        /// <summary>
        /// ID
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 图标
        /// </summary>
        public string Icon { get; set; }
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked { get; set; }
        /// <summary>
        /// 是否展开
        /// </summary>
        public bool IsExpanded { get; set; }
        /// <summary>
        /// 子菜单
        /// </summary>
        public IList<MenuInfoMoel> ChildrenMeaus { get; set; }

        /// <summary>
        /// The link back to the parent is not set by adding a child, so both links must be set by
        /// hand to keep the tree consistent.
        /// </summary>
        public MenuInfoMoel ParentMeanu { get; set; }
    }
}
