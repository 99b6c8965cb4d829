/*
 * Holds the data passed between the editor and the Python worker's "completions" service.
 * PythonCompletionService serializes a CompletionRequest into the request payload and deserializes
 * the reply into a CompletionResultRoot holding CompletionResult items. The properties are
 * lowercase so that Newtonsoft's default naming writes and reads keys such as "source", "line",
 * "column" and "results" exactly as spelled here.
 */
using System.Runtime.CompilerServices;

namespace QUABERIX.Tool.CodeEditor.Python
{
	public class CompletionRequest
	{
		private int requestId;
		private RequestConfig requestConfig;
		private string filePath;
		private string sourceText;
		private int lineNumber;
		private int columnNumber;

		/// <summary>
		/// Defaults: id is 0, config is a fresh empty RequestConfig, and path is an empty string.
		/// source stays null and line and column stay 0 until they are set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CompletionRequest()
		{
			id = 0;
			config = new RequestConfig();
			path = string.Empty;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CompletionRequest(string source, int line, int column)
			: this()
		{
			this.source = source;
			this.line = line;
			this.column = column;
		}

		/// <summary>
		/// Serialized under the key "id". Nothing shown here sets it to anything but 0.
		/// </summary>
		public int id
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return requestId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				requestId = value;
			}
		}

		public RequestConfig config
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return requestConfig;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				requestConfig = value;
			}
		}

		public string path
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return filePath;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				filePath = value;
			}
		}

		public string source
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return sourceText;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				sourceText = value;
			}
		}

		public int line
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return lineNumber;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				lineNumber = value;
			}
		}

		public int column
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return columnNumber;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				columnNumber = value;
			}
		}
	}
	/// <summary>
	/// Has no members, so it serializes as an empty JSON object {} under "config".
	/// </summary>
	public class RequestConfig
	{
	}
	/// <summary>
	/// One suggestion from the worker. The text, type and description fields become a
	/// CompletionData, where type picks the icon and a type of "keyword" drops the description.
	/// </summary>
	public class CompletionResult
	{
		private string completionText;

		private string label;

		private string kind;

		private string details;

		public string text
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return completionText;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				completionText = value;
			}
		}

		public string rightLabel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return label;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				label = value;
			}
		}

		public string type
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return kind;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				kind = value;
			}
		}

		public string description
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return details;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				details = value;
			}
		}
	}
	/// <summary>
	/// The top-level completion reply. If "results" is absent, results is null, and the Select in
	/// GetCompletions then throws; the service's catch turns that into an empty list.
	/// </summary>
	public class CompletionResultRoot
	{
		private int rootId;

		private System.Collections.Generic.List<CompletionResult> resultList;

		public int id
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return rootId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				rootId = value;
			}
		}

		public System.Collections.Generic.List<CompletionResult> results
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return resultList;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				resultList = value;
			}
		}
	}
}
