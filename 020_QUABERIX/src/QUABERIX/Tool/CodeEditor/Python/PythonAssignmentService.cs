/*
 * Asks the shared "python" worker's "definition" service where the symbol at a given source
 * position is defined. It returns the deserialized AssignmentPosition, or null for any failure.
 * Initialize and UnInitialize only switch IsEnabled, and only "python" is supported.
 */
using App.Messages;
using App.PythonHost;
using App.Responses;
using QUABERIX.Tool.CodeEditor;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace QUABERIX.Tool.CodeEditor.Python
{
	public class PythonAssignmentService : IAssignmentService
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override AssignmentPosition GetAssignmentPosition(string source, int line, int column)
		{
			try
			{
				CompletionRequest completionRequest = new CompletionRequest(source, line, column);
				// The payload is built by hand with just three keys, source, line and column,
				// unlike the full CompletionRequest that completions send.
				JObject jObject = new JObject();
				jObject.Add("source", source);
				jObject.Add("line", line);
				jObject.Add("column", column);
				string payload = JsonConvert.SerializeObject(jObject);
				ServiceRequest request = new ServiceRequest
				{
					Service = "definition",
					Payload = payload
				};
				ServiceResponse response = PythonWorkerHost.GetOrCreate("python").SendRequest(request, CancellationToken.None);
				// A nonzero response code means the worker did not produce a position.
				if (response.ResponseCode != 0)
				{
					return null;
				}
				return JsonConvert.DeserializeObject<AssignmentPosition>(response.ResponsePayload);
			}
			catch
			{
				// Any exception, from the host call or from JSON parsing, becomes null, so callers
				// must null-check the result.
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Initialize(CodeEditor owner)
		{
			base.IsEnabled = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Supportlanguage(string language)
		{
			return language == "python";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UnInitialize()
		{
			base.IsEnabled = false;
		}
	}
}
