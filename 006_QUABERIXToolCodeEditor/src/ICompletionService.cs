/*
 * Declares the completion plugin contract: given the source, caret line and column, and a
 * cancellation token, it yields AvalonEdit completion entries.
 */
using System.Collections.Generic;
using ICSharpCode.AvalonEdit.CodeCompletion;

namespace QUABERIX.Tool.CodeEditor
{
    /// <summary>
    /// 代码补全服务
    /// </summary>
    public abstract class ICompletionService : AbstractCodeEditorPlugin
    {
        public abstract IEnumerable<ICompletionData> GetCompletions(string source, int line, int column, System.Threading.CancellationToken token);
    }
}
