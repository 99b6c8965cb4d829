namespace Prironor.Common.Config
{
    /// <summary>
    /// 界面主题
    /// </summary>
    public enum MtTheme
    {
        Light,
        Dark
    }
}
