/*
 * Marks a plugin as an indentation service; it adds no members of its own.
 */
namespace QUABERIX.Tool.CodeEditor
{
    /// <summary>
    /// 自动缩进服务
    /// </summary>
    public abstract class IIndentationService : AbstractCodeEditorPlugin
    {
        protected IIndentationService()
        {
        }
    }
}
