namespace QUABERIX.Core
{
    /// <summary>
    /// 客户端皮肤
    /// </summary>
    public class ThemeManager
    {
        /// <summary>
        /// 当前皮肤，由各部分名称组合而成
        /// </summary>
        public string CurSkin { get; set; }
    }
}
