namespace QUABERIX.Common.Themes
{
    /// <summary>
    /// Keys of the theme resources the QUABERIX components look up; each key's text is the key itself.
    /// </summary>
    public static class ResourceToken
    {
        /// <summary>浅色标题背景画刷</summary>
        public const string LightTitleBg = nameof(LightTitleBg);

        /// <summary>浅色分隔线画刷</summary>
        public const string LightSplitterLine = nameof(LightSplitterLine);
    }
}
