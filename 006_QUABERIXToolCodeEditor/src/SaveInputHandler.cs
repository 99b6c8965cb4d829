/*
 * Routes three command handlers to editor actions and attaches itself to the text area through
 * Install. Each handler calls a CodeEditor method directly, with no checks or catch, so an
 * exception from that method propagates out of the command execution.
 */
using ICSharpCode.AvalonEdit.Editing;
using System.Windows.Input;
using ICSharpCode.AvalonEdit.CodeCompletion;
using System.Windows;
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
    public partial class SaveInputHandler : TextAreaInputHandler
    {
        CodeEditor CodeEditor;


        /// <summary>
        /// This handler toggles folding in the editor and ignores both the sender and the event
        /// arguments.
        /// </summary>
        void SaveExecuted(object c, ExecutedRoutedEventArgs e)
        {           
            {
                CodeEditor.ToggleFolding();
            }
        }

        /// <summary>
        /// It calls the editor's FindAndReplace and ignores both arguments.
        /// </summary>
        void SaveAsExecuted(object c, ExecutedRoutedEventArgs e)
        {

            CodeEditor.FindAndReplace();          
        }

        /// <summary>
        /// It calls FormatCurrentLine on the editor; nothing is returned or checked.
        /// </summary>
        void NewExecuted(object c, ExecutedRoutedEventArgs e)
        {

            CodeEditor.FormatCurrentLine();
        }


        public static void Install(CodeEditor editor)
        {
            var input = new SaveInputHandler(editor);

            // Repeated installs stack additional nested handlers on the same text area.
            editor.TextEditor.TextArea.DefaultInputHandler.NestedInputHandlers.Add(input);

        }
    }
}
