namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Texts of the intraday chart's context menu.
    /// </summary>
    public static class Lang
    {
        public const string button_add_selection = "加入自选";
        public const string add_other_group = "添加到分组";
        public const string remove_other_group = "从分组删除";
        public const string create_other = "新建分组";
        public const string menuitem_4 = "纵坐标反转";
        public const string menuitem_5 = "集合竞价";
        public const string menuitem_6 = "品种叠加";
        public const string menuitem_7 = "画图工具";
        public const string menuitem_8 = "放大坐标";
        public const string menuitem_10 = "坐标设置";
        public const string menuitem_11 = "普通坐标";
        public const string menuitem_12 = "涨跌停坐标";
        public const string varietysuperposition_add = "添加叠加品种";
        public const string varietysuperposition_clear = "清除叠加品种";
        public const string overall_coordinates = "加权";
        public const string weighted_average = "均价线";
        public const string display = "显示";
        public const string position_price_line = "成本价线";
        public const string red_green_histogram = "红绿柱";
        public const string bankuai = "所属板块";
    }
}
