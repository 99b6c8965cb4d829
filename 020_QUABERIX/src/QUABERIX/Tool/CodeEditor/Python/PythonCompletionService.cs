/*
 * Fetches completion items for a Python source position from the shared "python" worker's
 * "completions" service. It turns the reply into CompletionData items for AvalonEdit. Any nonzero
 * response code, and any exception raised inside the try, gives an empty sequence instead of an
 * error.
 */
using App.Messages;
using App.PythonHost;
using App.Responses;
using ICSharpCode.AvalonEdit.CodeCompletion;
using QUABERIX.Tool.CodeEditor;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Runtime.CompilerServices;

namespace QUABERIX.Tool.CodeEditor.Python
{
	public class PythonCompletionService : ICompletionService
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override IEnumerable<ICompletionData> GetCompletions(string source, int line, int column, CancellationToken token)
		{
			try
			{
				// The whole CompletionRequest is serialized, so the payload also carries id 0, an
				// empty config object and an empty path alongside source, line and column.
				string payload = JsonConvert.SerializeObject(new CompletionRequest(source, line, column));
				ServiceRequest request = new ServiceRequest
				{
					Service = "completions",
					Payload = payload
				};
				// The caller's token is passed through. Only an exception thrown here can reach
				// the catch below.
				ServiceResponse response = PythonWorkerHost.GetOrCreate("python").SendRequest(request, token);
				if (response.ResponseCode != 0)
				{
					return Enumerable.Empty<ICompletionData>();
				}
				// Select is deferred, so the CompletionData objects are built only when the caller
				// enumerates the result. A null results list still throws here, before any
				// enumeration, and falls into the catch.
				return JsonConvert.DeserializeObject<CompletionResultRoot>(response.ResponsePayload).results.Select((CompletionResult result) => new CompletionData(result.text, result.description, result.type));
			}
			catch
			{
				return Enumerable.Empty<ICompletionData>();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Initialize(CodeEditor owner)
		{
			base.IsEnabled = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UnInitialize()
		{
			base.IsEnabled = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Supportlanguage(string language)
		{
			return language == "python";
		}
	}
}
