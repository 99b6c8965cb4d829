// Stands in for AvalonEdit (ICSharpCode.AvalonEdit): input handlers that add command and key bindings to the text area.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace ICSharpCode.AvalonEdit.Editing
{
    public partial interface ITextAreaInputHandler
    {
        TextArea TextArea { get; }
        void Attach();
        void Detach();
    }

    /// <summary>
    /// Holds command bindings, input bindings and nested handlers; attaching adds them all to the text area
    /// and detaching takes them off again. A nested handler added while this one is attached is attached at once.
    /// </summary>
    public partial class TextAreaInputHandler : ITextAreaInputHandler
    {
        public TextAreaInputHandler(TextArea textArea)
        {
            TextArea = textArea ?? throw new System.ArgumentNullException(nameof(textArea));
            CommandBindings = new Collection<CommandBinding>();
            InputBindings = new Collection<InputBinding>();
            NestedInputHandlers = new NestedHandlerCollection(this);
        }

        public TextArea TextArea { get; }
        public bool IsAttached { get; private set; }
        public ICollection<CommandBinding> CommandBindings { get; }
        public ICollection<InputBinding> InputBindings { get; }
        public ICollection<ITextAreaInputHandler> NestedInputHandlers { get; }

        public virtual void Attach()
        {
            IsAttached = true;
            foreach (CommandBinding binding in CommandBindings)
                TextArea.CommandBindings.Add(binding);
            foreach (InputBinding binding in InputBindings)
                TextArea.InputBindings.Add(binding);
            foreach (ITextAreaInputHandler handler in NestedInputHandlers)
                handler.Attach();
        }

        public virtual void Detach()
        {
            IsAttached = false;
            foreach (CommandBinding binding in CommandBindings)
                TextArea.CommandBindings.Remove(binding);
            foreach (InputBinding binding in InputBindings)
                TextArea.InputBindings.Remove(binding);
            foreach (ITextAreaInputHandler handler in NestedInputHandlers)
                handler.Detach();
        }

        sealed class NestedHandlerCollection : Collection<ITextAreaInputHandler>
        {
            readonly TextAreaInputHandler owner;

            public NestedHandlerCollection(TextAreaInputHandler owner)
            {
                this.owner = owner;
            }

            protected override void InsertItem(int index, ITextAreaInputHandler item)
            {
                base.InsertItem(index, item);
                if (owner.IsAttached)
                    item.Attach();
            }

            protected override void RemoveItem(int index)
            {
                if (owner.IsAttached)
                    this[index].Detach();
                base.RemoveItem(index);
            }

            protected override void ClearItems()
            {
                if (owner.IsAttached)
                    foreach (ITextAreaInputHandler item in this)
                        item.Detach();
                base.ClearItems();
            }
        }
    }

    /// <summary>The text area's own bindings: clipboard and select-all.</summary>
    public partial class TextAreaDefaultInputHandler : TextAreaInputHandler
    {
        public TextAreaDefaultInputHandler(TextArea textArea) : base(textArea)
        {
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Copy, (s, e) => Copy(), (s, e) => e.CanExecute = textArea.SelectionLength > 0));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Cut, (s, e) => { Copy(); textArea.ReplaceSelection(string.Empty); }, (s, e) => e.CanExecute = textArea.SelectionLength > 0 && !textArea.IsReadOnly));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, (s, e) => textArea.ReplaceSelection(Clipboard.GetText()), (s, e) => e.CanExecute = !textArea.IsReadOnly && Clipboard.ContainsText()));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.SelectAll, (s, e) => textArea.Select(0, textArea.Document?.TextLength ?? 0)));
        }

        void Copy()
        {
            if (TextArea.SelectionLength > 0)
                Clipboard.SetText(TextArea.SelectedText);
        }
    }
}
