/*
 * Maps the JSON diagnostics a Python checker produces into objects. Each DiagnoseResult is one
 * finding at a path, line and column. Most of its properties carry JsonProperty names so that keys
 * such as "msg_id" and "msg" bind to PascalCase properties. DiagnoseResultRoot groups the findings
 * under a module name. Properties without attributes match keys by their own names, which
 * Newtonsoft compares without regard to case when reading.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace QUABERIX.Tool.CodeEditor.Python
{
	public class DiagnoseResult
	{
		private string path;

		private int line;

		private int column;

		private string messageId;

		private string symbol;

		private string obj;

		private string message;

		private string messageDetail;

		[JsonProperty("path")]
		public string Path
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return path;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				path = value;
			}
		}

		[JsonProperty("line")]
		public int Line
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return line;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				line = value;
			}
		}

		[JsonProperty("column")]
		public int Column
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return column;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				column = value;
			}
		}

		/// <summary>
		/// An explicit name is needed here because "msg_id" contains an underscore that name
		/// matching alone would not bridge.
		/// </summary>
		[JsonProperty("msg_id")]
		public string MessageId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return messageId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				messageId = value;
			}
		}

		[JsonProperty("symbol")]
		public string Symbol
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return symbol;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				symbol = value;
			}
		}

		[JsonProperty("obj")]
		public string Obj
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return obj;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				obj = value;
			}
		}

		/// <summary>
		/// Binds from the short key "msg" rather than "message".
		/// </summary>
		[JsonProperty("msg")]
		public string Message
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return message;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				message = value;
			}
		}

		/// <summary>
		/// Has no attribute, so it binds only from a key named MessageDetail, in any case, and is
		/// also written under that name.
		/// </summary>
		public string MessageDetail
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return messageDetail;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				messageDetail = value;
			}
		}
	}
	/// <summary>
	/// Module and Results bind by name ("module", "results"). Results stays null when the key is
	/// missing, so callers must check it before iterating.
	/// </summary>
	public class DiagnoseResultRoot
	{
		private string module;

		private List<DiagnoseResult> results;

		public string Module
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return module;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				module = value;
			}
		}

		public List<DiagnoseResult> Results
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return results;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				results = value;
			}
		}
	}
}
