/*
 * Keeps very long lines cheap to render by replacing most of their text with a short marker, and
 * routes debugger commands typed in the editor to the first debug service the editor has
 * registered. TruncateLongLines is a visual line element generator: it picks one insertion point
 * per overlong line and builds one element that folds the hidden span. DebugInputHandler is nested
 * into the text area's default input handler by Install and removed by Uninstall; each command
 * handler checks the CanExecute flag, then the service, then its break state.
 * ForbiddenRepositories is a process-wide key-to-visibility table.
 */
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.CodeCompletion;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Folding;
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Highlighting.Xshd;
using ICSharpCode.AvalonEdit.Rendering;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;

namespace QUABERIX.Tool.CodeEditor
{
    /// <summary>
    /// 超长行自动省略（性能优化必不可少的优化方式）
    /// </summary>
    public class TruncateLongLines : VisualLineElementGenerator
    {
        int maxLengh = 100000;

        string dot = "...(Truncate)";
        
        /// <summary>
        /// Assumes maxLengh is larger than 100 plus the ellipsis length; otherwise the insertion
        /// offset computed below falls before the start of the line.
        /// </summary>
        public TruncateLongLines(int maxLengh, string ellipsis)
        {
            this.maxLengh = maxLengh;
            this.dot = ellipsis;
        }
        public override int GetFirstInterestedOffset(int startOffset)
        {
            // Uses the last document line of the visual line, so with folded lines only the final
            // one is checked for length.
            DocumentLine line = CurrentContext.VisualLine.LastDocumentLine;

            //只要开头偏移量在最终插入位置前面，就一定能够与该元素相遇
            if (line.Length > this.maxLengh)
            {
                // Example: maxLengh 100000 and the 13-character default ellipsis on a line
                // starting at offset 0 give 0 + 100000 - 100 - 13 = 99887.
                int offsetToInsert = line.Offset + this.maxLengh - 100 - this.dot.Length;
                // Returning -1 tells AvalonEdit this generator has nothing further on the line;
                // once rendering has passed the insertion point it is not offered again.
                return startOffset <= offsetToInsert ? offsetToInsert : -1;
            }
            return -1;
        }

        public override VisualLineElement ConstructElement(int offset)
        {
            // The element's document length is the span it hides. Continuing the example with a
            // 150000-character line and offset 99887, it hides 150000 - 99887 - 100 = 50013
            // characters, leaving the last 100 characters of the line visible after the marker.
            return new FormattedTextElement(this.dot, CurrentContext.VisualLine.LastDocumentLine.EndOffset - offset - 100);

        }
    }

    public partial class DebugInputHandler : TextAreaInputHandler
    {
        CodeEditor editor;

        /// <summary>
        /// Gates every Execute handler below; while false they return without touching the editor
        /// or the service.
        /// </summary>
        public bool CanExecute { get; set; }

        private void CanExecuteBreak(object sender, CanExecuteRoutedEventArgs e)
        {
            IDebugService debugService = GetDebugService();
            if (debugService == null )
            {
                e.CanExecute = false;
                return;
            }
            // Sets CanExecute to true only while the service reports Breaked; otherwise the
            // argument's existing value is left unchanged.
            if (debugService.Breaked)
            {
                e.CanExecute = true;
            }
        }

        private void CanExecuteStart(object sender, CanExecuteRoutedEventArgs e)
        {
            IDebugService debugService = GetDebugService();
            if (debugService == null || !debugService.Attached)
            {
                e.CanExecute = false;
                return;
            }
            e.CanExecute = true;
        }

        private void CanExecuteDebugOperation(object sender, CanExecuteRoutedEventArgs e)
        {
            IDebugService debugService = GetDebugService();
            if (debugService == null || !debugService.Attached)
            {
                e.CanExecute = false;
                return;
            }
            // As with CanExecuteBreak, the value is raised only while not broken and is never
            // lowered here once the service is attached.
            if (!debugService.Breaked)
            {
                e.CanExecute = true;
            }
        }

        private IDebugService GetDebugService()
        {
            // Takes the first registered IDebugService; FirstOrDefault yields null when none is
            // registered, which every caller checks.
            return this.editor.GetServices<IDebugService>().FirstOrDefault();
        }

        private void ExecuteToggleBreakpointRoutedEvent(object sender, ExecutedRoutedEventArgs e)
        {
            if (!CanExecute)
            {
                return;
            }
            // Toggles the breakpoint on the caret's current line number.
            this.editor.ToggleBreak(this.editor.TextEditor.TextArea.Caret.Line);
        }

        private void ExecuteBreakRoutedEvent(object sender, ExecutedRoutedEventArgs e)
        {
            if (!CanExecute)
            {
                return;
            }
            IDebugService debugService = GetDebugService();
            if (debugService == null)
            {
                return;
            }
            // Break is sent only while the target is running; a repeated request while already
            // broken is ignored.
            if (debugService.Breaked)
            {
                return;
            }
            debugService.Break();
        }

        private void ExecuteStopRoutedEvent(object sender, ExecutedRoutedEventArgs e)
        {
            if (!CanExecute)
            {
                return;
            }
            IDebugService debugService = GetDebugService();
            if (debugService == null)
            {
                return;
            }
            // Stop is sent regardless of break state.
            debugService.Stop();
        }

        private void ExecuteContinueRoutedEvent(object sender, ExecutedRoutedEventArgs e)
        {
            if (!CanExecute)
            {
                return;
            }
            IDebugService debugService = GetDebugService();
            if (debugService == null)
            {
                return;
            }
            // Continue and the three step commands below act only while broken, so they are
            // ignored while the target runs.
            if (!debugService.Breaked)
            {
                return;
            }
            debugService.Continue();
        }

        private void ExecuteStepOverRoutedEvent(object sender, ExecutedRoutedEventArgs e)
        {
            if (!CanExecute)
            {
                return;
            }
            IDebugService debugService = GetDebugService();
            if (debugService == null)
            {
                return;
            }
            if (!debugService.Breaked)
            {
                return;
            }
            debugService.StepOver();
        }

        private void ExecuteStepIntoRoutedEvent(object sender, ExecutedRoutedEventArgs e)
        {
            if (!CanExecute)
            {
                return;
            }
            IDebugService debugService = GetDebugService();
            if (debugService == null)
            {
                return;
            }
            if (!debugService.Breaked)
            {
                return;
            }
            debugService.StepInto();
        }

        private void ExecuteStepOutRoutedEvent(object sender, ExecutedRoutedEventArgs e)
        {
            if (!CanExecute)
            {
                return;
            }
            IDebugService debugService = GetDebugService();
            if (debugService == null)
            {
                return;
            }
            if (!debugService.Breaked)
            {
                return;
            }
            debugService.StepOut();
        }

        public static void Install(CodeEditor editor)
        {
            DebugInputHandler handler = new DebugInputHandler(editor);
            // Each call adds a new handler, so repeated installs stack multiple instances.
            editor.TextEditor.TextArea.DefaultInputHandler.NestedInputHandlers.Add(handler);
        }

        public static void Uninstall(CodeEditor editor)
        {
            DebugInputHandler handler = editor.TextEditor.TextArea.DefaultInputHandler.NestedInputHandlers.OfType<DebugInputHandler>().FirstOrDefault();
            // Loops until no DebugInputHandler remains, removing every instance left by repeated
            // Install calls.
            while (handler != null)
            {
                editor.TextEditor.TextArea.DefaultInputHandler.NestedInputHandlers.Remove(handler);
                handler = editor.TextEditor.TextArea.DefaultInputHandler.NestedInputHandlers.OfType<DebugInputHandler>().FirstOrDefault();
            }
        }
    }

    public static class ForbiddenRepositories
    {
        /// <summary>
        /// Static, so entries persist for the process and are shared by every caller.
        /// </summary>
        static Dictionary<string, Visibility> _Repos = new Dictionary<string, Visibility>();

        public static void Add(string key, Visibility visibility = Visibility.Collapsed)
        {
            // The first visibility registered for a key wins; later Add calls for the same key are
            // ignored. A null key throws from the dictionary.
            if (!_Repos.ContainsKey(key))
            {
                _Repos.Add(key, visibility);
            }
        }

        public static Visibility GetValue(string key)
        {
            if (!_Repos.ContainsKey(key))
            {
                // Keys never added are reported as Visible, so only registered keys can be hidden.
                return Visibility.Visible;
            }
            else
            {
                return _Repos[key];
            }
        }

    }
}
