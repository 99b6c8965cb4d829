namespace QUABERIX.Tool.CodeEditor
{
    /// <summary>
    /// 代码语法高亮服务
    /// </summary>
	public abstract class IHighlightService : AbstractCodeEditorPlugin
    {
        /// <summary>
        /// 设置主题
        /// </summary>
        /// <param name="themeName"></param>
	    public abstract void SetTheme(string themeName);
	}
}
