// Stands in for AvalonEdit (ICSharpCode.AvalonEdit): completion data and the completion window.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;

namespace ICSharpCode.AvalonEdit.CodeCompletion
{
    public partial interface ICompletionData
    {
        ImageSource Image { get; }
        string Text { get; }
        object Content { get; }
        object Description { get; }
        double Priority { get; }
        void Complete(TextArea textArea, ISegment completionSegment, EventArgs insertionRequestEventArgs);
    }

    /// <summary>The list of a completion window; typing narrows it to the entries that start with the typed text.</summary>
    public partial class CompletionList : ListBox
    {
        readonly ObservableCollection<ICompletionData> completionData = new ObservableCollection<ICompletionData>();

        public CompletionList()
        {
            ItemsSource = completionData;
            DisplayMemberPath = nameof(ICompletionData.Content);
            MaxHeight = 300;
            MinWidth = 200;
        }

        public IList<ICompletionData> CompletionData => completionData;

        public ICompletionData SelectedCompletionData => SelectedItem as ICompletionData;

        /// <summary>Shows the entries starting with <paramref name="text"/> (ignoring case) and selects the first.</summary>
        public void SelectItem(string text)
        {
            ICollectionView view = CollectionViewSource.GetDefaultView(completionData);
            view.Filter = string.IsNullOrEmpty(text) ? null : (Predicate<object>)(o => ((ICompletionData)o).Text?.StartsWith(text, StringComparison.OrdinalIgnoreCase) == true);
            SelectedIndex = view.IsEmpty ? -1 : 0;
            if (SelectedItem != null)
                ScrollIntoView(SelectedItem);
        }
    }

    /// <summary>
    /// A pop-up below the caret that offers the completion list. The segment from StartOffset to EndOffset
    /// (the typed word) grows as the user types and is handed to the chosen entry's Complete.
    /// </summary>
    public partial class CompletionWindow
    {
        readonly Popup popup;
        bool closed;

        public CompletionWindow(TextArea textArea)
        {
            TextArea = textArea ?? throw new ArgumentNullException(nameof(textArea));
            StartOffset = EndOffset = textArea.Caret.Offset;
            CompletionList = new CompletionList();
            CompletionList.MouseDoubleClick += (s, e) => RequestInsertion(e);
            popup = new Popup { Child = CompletionList, PlacementTarget = textArea.TextView, Placement = PlacementMode.Relative, StaysOpen = false };
            popup.Closed += (s, e) => Close();
        }

        public event EventHandler Closed;

        public TextArea TextArea { get; }
        public CompletionList CompletionList { get; }
        public int StartOffset { get; set; }
        public int EndOffset { get; set; }
        public bool IsOpen => popup.IsOpen;

        public void Show()
        {
            Point point = TextArea.TextView.GetVisualPosition(StartOffset);
            popup.HorizontalOffset = point.X;
            popup.VerticalOffset = point.Y + TextArea.TextView.DefaultLineHeight;
            TextArea.Document.Changed += OnDocumentChanged;
            TextArea.PreviewKeyDown += OnPreviewKeyDown;
            TextArea.Caret.PositionChanged += OnCaretPositionChanged;
            CompletionList.SelectItem(TextArea.Document.GetText(StartOffset, EndOffset - StartOffset));
            popup.IsOpen = true;
        }

        public void Close()
        {
            if (closed)
                return;
            closed = true;
            if (TextArea.Document != null)
                TextArea.Document.Changed -= OnDocumentChanged;
            TextArea.PreviewKeyDown -= OnPreviewKeyDown;
            TextArea.Caret.PositionChanged -= OnCaretPositionChanged;
            popup.IsOpen = false;
            Closed?.Invoke(this, EventArgs.Empty);
        }

        void RequestInsertion(EventArgs e)
        {
            ICompletionData item = CompletionList.SelectedCompletionData;
            Close();
            item?.Complete(TextArea, new SimpleSegment(StartOffset, EndOffset - StartOffset), e);
        }

        void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Escape:
                    Close();
                    e.Handled = true;
                    break;
                case Key.Tab:
                case Key.Enter:
                    if (CompletionList.SelectedCompletionData != null)
                    {
                        RequestInsertion(e);
                        e.Handled = true;
                    }
                    else
                        Close();
                    break;
                case Key.Down:
                    CompletionList.SelectedIndex = Math.Min(CompletionList.Items.Count - 1, CompletionList.SelectedIndex + 1);
                    e.Handled = true;
                    break;
                case Key.Up:
                    CompletionList.SelectedIndex = Math.Max(0, CompletionList.SelectedIndex - 1);
                    e.Handled = true;
                    break;
            }
        }

        void OnDocumentChanged(object sender, DocumentChangeEventArgs e)
        {
            if (e.Offset < StartOffset || e.Offset > EndOffset)
            {
                Close();
                return;
            }
            EndOffset = Math.Max(StartOffset, EndOffset + e.InsertionLength - e.RemovalLength);
            CompletionList.SelectItem(TextArea.Document.GetText(StartOffset, EndOffset - StartOffset));
        }

        void OnCaretPositionChanged(object sender, EventArgs e)
        {
            int offset = TextArea.Caret.Offset;
            if (offset < StartOffset || offset > EndOffset)
                Close();
        }
    }
}
