/*
 * Declares the folding plugin contract: it refreshes the manager's fold regions from the given
 * AvalonEdit document.
 */
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Folding;

namespace QUABERIX.Tool.CodeEditor
{
    /// <summary>
    /// 代码折叠服务
    /// </summary>
    public abstract class IFoldingService : AbstractCodeEditorPlugin
    {
		public abstract void UpdateFoldings(FoldingManager manager, TextDocument document);
    }
}
