using ICSharpCode.AvalonEdit.CodeCompletion;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using System;
using System.Windows.Media;

namespace QUABERIX.Tool.CodeEditor.StockWizard
{
    /// <summary>
    /// 一条股票代码补全：inserts the code; the list shows code and name.
    /// </summary>
    public class StockCompletionData : ICompletionData
    {
        public StockCompletionData(string code, string name)
        {
            Text = code;
            Description = name;
        }

        public ImageSource Image => null;
        public string Text { get; }
        public object Content => Text + " " + Description;
        public object Description { get; }
        public double Priority => 0;

        public void Complete(TextArea textArea, ISegment completionSegment, EventArgs insertionRequestEventArgs)
        {
            textArea.Document.Replace(completionSegment, Text);
        }
    }
}
