namespace Prironor.Common.Utilities
{
    /// <summary>
    /// 界面语言
    /// </summary>
    public enum MtLanguage
    {
        CN,
        English
    }
}
