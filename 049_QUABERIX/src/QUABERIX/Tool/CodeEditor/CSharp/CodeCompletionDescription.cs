/*
 * Holds the tagged summary text of a completion item and fills it in when the supplied description
 * task finishes.
 */
using ICSharpCode.AvalonEdit.CodeCompletion;
using Microsoft.CodeAnalysis;
using System.Collections.Immutable;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Tool.CodeEditor.CSharp
{
    public class CodeCompletionDescription : Model
    {
        public CodeCompletionDescription(Task<ImmutableArray<TaggedText>> lazySummary)
        {
            // Called without awaiting. If the task is still running, the constructor returns at
            // once and Summary keeps its default array until the task completes.
            SetValueAsync(lazySummary);
        }
        private ImmutableArray<TaggedText> _summary;
        public ImmutableArray<TaggedText> Summary
        {
            get { return _summary; }
            private set { SetProperty(ref _summary, value); }
        }
        /// <summary>
        /// Async void: a faulted or cancelled description task leaves the summary empty.
        /// </summary>
        private async void SetValueAsync(Task<ImmutableArray<TaggedText>> lazySummary)
        {
            try
            {
                Summary = await lazySummary;
            }
            catch (System.Exception)
            {
            }
        }
    }
}
