/*
 * Wraps one Python completion suggestion for the AvalonEdit completion list: the text that is both
 * shown and inserted, an optional description, and an icon picked from a kind string. The icon is
 * not loaded when the item is built. It is loaded on the first read of Image, which maps the kind
 * to an embedded image through ResourceManager. Complete swaps the typed segment for the text.
 */
using ICSharpCode.AvalonEdit.CodeCompletion;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using System;
using System.Windows.Media;
using System.Runtime.CompilerServices;

namespace QUABERIX.Tool.CodeEditor.Python
{
	public class CompletionData : ICompletionData
	{
		/// <summary>
		/// LoadImage runs only on the first read of Image and its result is reused after that, so
		/// items that are never displayed cost no image load.
		/// </summary>
		private readonly Lazy<ImageSource> image;

		private string type;

		private readonly string text;

		private readonly object description;

		/// <summary>
		/// A constant 0 gives every item the same priority, so no item is ranked above another.
		/// </summary>
		public double Priority
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0.0;
			}
		}

		public string Text
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return text;
			}
		}

		public object Description
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return description;
			}
		}

		/// <summary>
		/// The list displays the same string that Complete inserts.
		/// </summary>
		public object Content
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Text;
			}
		}

		public ImageSource Image
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return image.Value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CompletionData(string text, string description, string type)
		{
			this.text = text;
			// Keywords never carry a description, and an empty description is stored as null. For
			// example, ("def", "doc", "keyword") ends up with a null Description.
			if (type != "keyword" && !string.IsNullOrEmpty(description))
			{
				this.description = description;
			}
			// Setting type after the Lazy is created still works, because LoadImage only reads
			// type when Value is first requested.
			image = new Lazy<ImageSource>(LoadImage);
			this.type = type;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ImageSource LoadImage()
		{
			switch (type)
			{
				case "avd":
					return ResourceManager.GetImage("Python.Resources.Images.Attribute_16x.png");
				case "compiled":
					return ResourceManager.GetImage("Python.Resources.Images.Class_16x.png");
				case "variable":
					return ResourceManager.GetImage("Python.Resources.Images.variable.png");
				case "function":
					return ResourceManager.GetImage("Python.Resources.Images.Document Outline_16x.png");
				case "builtin":
					return ResourceManager.GetImage("Python.Resources.Images.SortMembersHS_16x.png");
				case "keyword":
					return ResourceManager.GetImage("Python.Resources.Images.KeyWord.ico");
				case "param":
					return ResourceManager.GetImage("Python.Resources.Images.BrokenFile_16x.png");
				case "class":
					return ResourceManager.GetImage("Python.Resources.Images.Class_16x.png");
				// An unmatched or null kind gives a null image, so the item appears without an
				// icon.
				default:
					return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Complete(TextArea textArea, ISegment completionSegment, EventArgs insertionRequestEventArgs)
		{
			// The whole completion segment, which holds the partial word already typed, is
			// replaced by Text. The insertion event args are ignored.
			textArea.Document.Replace(completionSegment, Text);
		}
	}
}
