/*
 * Wraps one Roslyn completion item for AvalonEdit's drop-down. The display text is both what is
 * shown and what gets inserted. The description and the icon are each built on first access and
 * then cached by Lazy. The description comes from a supplied async function, and the icon is
 * chosen from the item's first tag.
 */
using ICSharpCode.AvalonEdit.CodeCompletion;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using Microsoft.CodeAnalysis;
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media;
namespace QUABERIX.Tool.CodeEditor.CSharp
{
    /// <summary>
    /// Implements AvalonEdit ICompletionData interface to provide the entries in the completion drop down.
    /// </summary>
    public class CodeCompletionData : ICompletionData
    {
        private readonly Lazy<object> _description;
        private readonly Func<Task<ImmutableArray<TaggedText>>> _getDescriptionFunc;
        private readonly ImmutableArray<string> _tags;
        private readonly Lazy<ImageSource> _image;

        public CodeCompletionData(string text, Func<Task<ImmutableArray<TaggedText>>> getDescriptionFunc, ImmutableArray<string> tags)
        {
            Text = text;
            // The lambda reads _getDescriptionFunc only when Description is first read, so
            // assigning that field on the next line is early enough. The async description lookup
            // starts at that first read, not at construction.
            _description = new Lazy<object>(() => new CodeCompletionDescription(_getDescriptionFunc()));
            _getDescriptionFunc = getDescriptionFunc;
            _tags = tags;
            _image = new Lazy<ImageSource>(() =>
            {
                // Only the first tag decides the icon. For example, tags starting with "Keyword"
                // map to Icon.Keyword.png, while an empty tag list or an unlisted first tag gives
                // null, so the entry shows no image.
                var tag = _tags.FirstOrDefault();
                if (tag == null) return null;
                switch (tag)
                {
                    case "Namespace": return ResourceManager.GetImage("Icon.NameSpace.png");
                    case "Method": return ResourceManager.GetImage("Icon.MethodAlternative.png");
                    case "Class": return ResourceManager.GetImage("Icon.Class.png");
                    case "Constant": return ResourceManager.GetImage("Icon.Constant.png") ;
                    case "Enum": return ResourceManager.GetImage("Icon.Enum.png");
                    case "EnumMember": return ResourceManager.GetImage("Icon.Element.png");
                    case "Event": return ResourceManager.GetImage("Icon.Event.png");
                    case "ExtensionMethod": return ResourceManager.GetImage("Icon.ExtensionMethod.png");
                    case "Field": return ResourceManager.GetImage("Icon.Field.png");
                    case "Property": return ResourceManager.GetImage("Icon.property.png") ;
                    case "Keyword": return ResourceManager.GetImage("Icon.Keyword.png");
                    case "Delegate": return ResourceManager.GetImage("Icon.Delegate.png");
                    case "Struct": return ResourceManager.GetImage("Icon.Structure.png");
                    case "Interface": return ResourceManager.GetImage("Icon.Interface.png");
                }
                return null;
            });
        }
        /// <summary>
        /// Gets completion priority.
        /// </summary>
        public double Priority => 0;
        /// <summary>
        /// Gets text to insert into editor.
        /// </summary>
        public string Text { get; }
        /// <summary>
        /// Gets description.
        /// </summary>
        public object Description => _description.Value;
        /// <summary>
        /// Gets content.
        /// </summary>
        public object Content => Text;
        /// <summary>
        /// Gets image to show on completion window.
        /// </summary>
        public ImageSource Image => _image.Value;
        /// <summary>
        /// Called when user selects this item to be inserted into the document. We handle insertion ourselves.
        /// </summary>
        public void Complete(TextArea textArea, ISegment completionSegment, EventArgs insertionRequestEventArgs)
        {
            // Replaces the whole completion segment, including any prefix already typed, so a
            // typed "Con" becomes "Console".
            textArea.Document.Replace(completionSegment, Text);
        }
    }
}
