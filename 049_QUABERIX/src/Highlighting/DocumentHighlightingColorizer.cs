/*
 * Plugs a highlighter into AvalonEdit's colorizing pipeline and gives it both the editor's text
 * document and a callback that fetches the current Roslyn document.
 */
using System;
using System.Runtime.CompilerServices;
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Rendering;
using Microsoft.CodeAnalysis;

namespace Highlighting
{
  internal sealed class DocumentHighlightingColorizer : HighlightingColorizer
  {
    private readonly Func<Document> _GetDocument;

    public DocumentHighlightingColorizer(Func<Document> getDocument)
    {
      _GetDocument = getDocument;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override IHighlighter CreateHighlighter(TextView textView, ICSharpCode.AvalonEdit.Document.TextDocument document)
    {
      // The callback is passed on without being invoked, instead of a document snapshot.
      return new QUABERIX.Tool.CodeEditor.CSharp.CsharpCodeHighlighter(document, _GetDocument);
    }
  }
}
