/*
 * Declares the diagnostics plugin contract: it turns the source text into error-list items and can
 * be cancelled through the token.
 */
using System.Collections.Generic;

namespace QUABERIX.Tool.CodeEditor
{
    /// <summary>
    /// 代码诊断服务。依据提供的源代码诊断错误、警告等问题。
    /// </summary>
    public abstract class IDiagnosticService : AbstractCodeEditorPlugin
    {
        public abstract IEnumerable<ErrorListItem> GetDiagnostics(string source, System.Threading.CancellationToken token);
    }
}
