using HSUCF.WPF.Controls;
using ICSharpCode.AvalonEdit.Search;
using System;
using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Tool.CodeEditor
{
    /// <summary>
    /// 查找和替换窗口：every match of the search text is highlighted in the editor while the window is open.
    /// </summary>
    public partial class FindReplaceWindow : HsWindow
    {
        private readonly CodeEditor _editor;

        public FindReplaceWindow(CodeEditor editor)
        {
            InitializeComponent();
            _editor = editor;
            TbFind.Text = editor.TextEditor.SelectedText;
            Loaded += (s, e) => TbFind.Focus();
            Closed += (s, e) => Highlight(string.Empty);
        }

        private StringComparison Comparison => CbMatchCase.IsChecked == true ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;

        private void Highlight(string pattern)
        {
            var results = _editor.SearchRenderer.GetSearchResults();
            results.Clear();
            string text = _editor.Text;
            for (int i = string.IsNullOrEmpty(pattern) ? -1 : text.IndexOf(pattern, Comparison); i >= 0; i = text.IndexOf(pattern, i + pattern.Length, Comparison))
            {
                results.Add(new SearchResult { StartOffset = i, Length = pattern.Length });
            }
            _editor.TextEditor.TextArea.TextView.InvalidateVisual();
        }

        /// <summary>
        /// Selects the next match after the selection, wrapping to the start; false when there is none.
        /// </summary>
        private bool FindNext()
        {
            string pattern = TbFind.Text;
            var editor = _editor.TextEditor;
            if (string.IsNullOrEmpty(pattern))
            {
                return false;
            }
            int from = Math.Min(editor.SelectionStart + editor.SelectionLength, editor.Document.TextLength);
            int index = editor.Text.IndexOf(pattern, from, Comparison);
            if (index < 0)
            {
                index = editor.Text.IndexOf(pattern, 0, Comparison);
            }
            if (index < 0)
            {
                return false;
            }
            editor.Select(index, pattern.Length);
            editor.TextArea.Caret.BringCaretToView();
            return true;
        }

        private void TbFind_TextChanged(object sender, TextChangedEventArgs e)
        {
            Highlight(TbFind.Text);
        }

        private void CbMatchCase_Changed(object sender, RoutedEventArgs e)
        {
            Highlight(TbFind.Text);
        }

        private void BtnFindNext_Click(object sender, RoutedEventArgs e)
        {
            FindNext();
        }

        private void BtnReplace_Click(object sender, RoutedEventArgs e)
        {
            var editor = _editor.TextEditor;
            if (editor.IsReadOnly)
            {
                return;
            }
            if (editor.SelectionLength > 0 && string.Equals(editor.SelectedText, TbFind.Text, Comparison))
            {
                editor.TextArea.ReplaceSelection(TbReplace.Text);
            }
            FindNext();
            Highlight(TbFind.Text);
        }

        private void BtnReplaceAll_Click(object sender, RoutedEventArgs e)
        {
            var editor = _editor.TextEditor;
            if (editor.IsReadOnly || string.IsNullOrEmpty(TbFind.Text))
            {
                return;
            }
            Highlight(TbFind.Text);
            // From the last match back, so earlier offsets stay valid.
            var matches = new System.Collections.Generic.List<SearchResult>(_editor.SearchRenderer.GetSearchResults());
            for (int i = matches.Count - 1; i >= 0; i--)
            {
                editor.Document.Replace(matches[i].StartOffset, matches[i].Length, TbReplace.Text);
            }
            Highlight(TbFind.Text);
        }
    }
}
