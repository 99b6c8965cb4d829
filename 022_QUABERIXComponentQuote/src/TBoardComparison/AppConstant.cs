namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 报价板对话框文字
    /// </summary>
    public static class AppConstant
    {
        public static class DialogDes
        {
            public const string XlsFilter = "Excel 97-2003 (*.xls)|*.xls|Excel (*.xlsx)|*.xlsx";
            public const string DefaultFileName = "期权T型报价";
            public const string SaveFileDialogTitle = "导出";
            public const string RecordText = "报价";
            public const string ExportDataSuccessfulText = "导出成功";
            public const string ExportDataFailedText = "导出失败：";
            public const string TipsText = "提示";
            public const string CloseText = "关闭";
        }
    }

    /// <summary>
    /// 报价板列选择中的固定项
    /// </summary>
    public static class ConstString
    {
        /// <summary>
        /// 分隔列（灰色），不计入显示列
        /// </summary>
        public const string GARY = "GARY";
    }
}
