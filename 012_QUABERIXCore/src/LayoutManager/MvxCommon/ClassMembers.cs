namespace QUABERIX.Core.LayoutManager.MvxCommon
{
    /// <summary>
    /// 布局元素的模板部件名与依赖属性名
    /// </summary>
    public static class ClassMembers
    {
        public const string PopupMembers = "PART_Popup";

        public const string IsPopupOpen = "IsPopupOpen";

        public const string GroupItemSource = "GroupItemSource";

        public const string GroupID = "GroupID";
    }
}
