namespace QUABERIX.Core.ShellManager
{
    /// <summary>
    /// 外壳主题资源键
    /// </summary>
    public static class ResourceShellKeys
    {
        public const string FormBorderBrush = "FormBorderBrush";

        public const string FormTitleBackgroundBrush = "FormTitleBackgroundBrush";
    }
}
