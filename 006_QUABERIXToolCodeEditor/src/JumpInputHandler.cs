/*
 * Adds two navigation actions to the editor's text area. DeclExecuted asks the first registered
 * assignment plugin for a position computed from the whole text and the caret, then moves the
 * caret there. JumpExecuted shows a modal line-number dialog centred over the editor and moves the
 * caret to the chosen line. Both actions catch and drop every exception, so a failure ends the
 * action silently.
 */
using QUABERIX.Common.Controls;
using System;
using System.Linq;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Editing;
using System.Windows.Input;
using ICSharpCode.AvalonEdit.CodeCompletion;
using System.Windows;
using System.Windows.Media;
using Newtonsoft.Json;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;
using System.Windows.Media.TextFormatting;
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Highlighting.Xshd;
using ICSharpCode.AvalonEdit.Folding;
using ICSharpCode.AvalonEdit.Search;

namespace QUABERIX.Tool.CodeEditor
{
    public partial class JumpInputHandler : TextAreaInputHandler
    {
        /// <summary>
        /// This is the editor whose text, caret and plugin list both actions read.
        /// </summary>
        CodeEditor CodeEditor;

        void DeclExecuted(object c, ExecutedRoutedEventArgs e)
        {
            try
            {
                var svc = GetAssignmentService();
                if (svc == null)
                {
                    return;
                }
                // The caret line and column are passed as the caret reports them. A null FullName
                // would throw inside the try and be swallowed.
                var pos = svc.GetAssignmentPosition(this.CodeEditor.TextEditor.Text, this.CodeEditor.TextEditor.TextArea.Caret.Line, this.CodeEditor.TextEditor.TextArea.Caret.Column);
                if (pos == null)
                {
                    return;
                }
                // The caret moves only for results whose FullName starts with this prefix; any
                // other result is ignored.
                if (pos.FullName.StartsWith("文件路径:"))
                {
                    CodeEditor.TextEditor.TextArea.Caret.Position = new TextViewPosition(pos.Line, pos.Column);
                    CodeEditor.TextEditor.TextArea.Caret.BringCaretToView();
                }
            }
            catch
            {
            }

        }

        IAssignmentService GetAssignmentService()
        {
            // When several assignment plugins are registered, only the first is used; with none,
            // the caller returns early.
            return CodeEditor.GetServices<IAssignmentService>().FirstOrDefault();

        }

        void JumpExecuted(object c, ExecutedRoutedEventArgs e)
        {
            try
            {
                var jumpWindow = new JumpWindow(CodeEditor.TextEditor.TextArea.Document.LineCount, CodeEditor.TextEditor.TextArea.Caret.Line);
                jumpWindow.Owner= Window.GetWindow(CodeEditor);
                //获取窗口中心点
                Point editorPos = CodeEditor.TransformToAncestor(jumpWindow.Owner).Transform(new Point(0, 0));
                editorPos.X += CodeEditor.ActualWidth / 2 - jumpWindow.Width / 2;
                editorPos.Y += CodeEditor.ActualHeight / 2 - jumpWindow.Height / 2;
                jumpWindow.Left = editorPos.X;
                jumpWindow.Top = editorPos.Y;
                if (jumpWindow.ShowDialog() == true)
                {
                    uint lineNum = jumpWindow.LineNumber;
                    // The dialog's unsigned line number is cast to int for the caret position.
                    CodeEditor.TextEditor.TextArea.Caret.Position = new TextViewPosition((int)lineNum, 0);
                    CodeEditor.TextEditor.TextArea.Caret.BringCaretToView();
                }
            }
            catch
            {

            }
        }


        public static void Install(CodeEditor editor)
        {
            var input = new JumpInputHandler(editor);

            // Every call adds another nested handler, so installing twice registers the handler
            // twice.
            editor.TextEditor.TextArea.DefaultInputHandler.NestedInputHandlers.Add(input);
        }
    }

}
