/*
 * Turns Python source into editor error-list entries by sending it to a Python worker process and
 * filtering the lint results that come back. GetDiagnostics pauses briefly and checks
 * cancellation, then calls the private helper, which decodes the worker's Base64 UTF-8 reply into
 * JSON array text. String elements of that array are parsed as results, kept only when their id
 * starts with "E", made zero-based, sorted by line and mapped to ErrorListItem. Initialize and
 * UnInitialize only toggle IsEnabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using App.Messages;
using QUABERIX.Tool.CodeEditor;
using App.Responses;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using App.PythonHost;

namespace QUABERIX.Tool.CodeEditor.Python
{
    public class PythonDiagnosticService : IDiagnosticService
    {
        public  PythonDiagnosticService()
        {
        }

        public override IEnumerable<ErrorListItem> GetDiagnostics(string source, CancellationToken token)
        {
            try
            {
                if (token.IsCancellationRequested)
                    return Enumerable.Empty<ErrorListItem>();
                // The pause gives the token a chance to be cancelled before any request reaches
                // the worker, so the check is repeated right after it.
                Thread.Sleep(500);
                if (token.IsCancellationRequested)
                    return Enumerable.Empty<ErrorListItem>();
                string result = GetPythonDiagnosticInfomation(source, token);
                if (result == null|| token.IsCancellationRequested)
                {
                    return Enumerable.Empty<ErrorListItem>();
                }
                DiagnoseResultRoot diagnoseResult = new DiagnoseResultRoot();
                diagnoseResult.Results = new List<DiagnoseResult>();
                var arr = JArray.Parse(result);
                if(arr == null || arr.Count == 0)
                    return Enumerable.Empty<ErrorListItem>();
                // Value<string> throws if the first element is not a string value; the outer catch
                // then turns that into an empty list.
                diagnoseResult.Module = arr.Children().First().Value<string>();
                foreach (var item in arr)
                {
                    if (item.Type == JTokenType.String)
                    {
                        // Lint messages arrive as Python-style dict text with single quotes;
                        // Json.NET accepts single- and double-quoted strings, so the text is parsed as is.
                        var json = item.Value<string>();
                        DiagnoseResult error = null;
                        try
                        {
                            // A malformed entry leaves error null and is skipped without affecting
                            // the others.
                            error =  JsonConvert.DeserializeObject<DiagnoseResult>(json);
                        }
                        catch
                        {

                        }
                        if(error != null)
                        {
                            // Because only "E" ids are kept, every item mapped below gets Error
                            // severity. A null MessageId would throw here and the outer catch
                            // would drop all results.
                            if (error.MessageId.StartsWith("E"))
                            {
                                //转换索引，从1开始
                                error.Line -= 1;
                                error.MessageDetail = MessageDetail.GetDetail(error.MessageId);
                                diagnoseResult.Results.Add(error);
                            }
                        }
                    }
                }
                // Subtraction orders results by ascending line; List.Sort is unstable, so messages
                // on the same line keep no set order.
                diagnoseResult.Results.Sort((a,b)=> {
                    return a.Line - b.Line;
                });
                return diagnoseResult.Results.Select((a) => new ErrorListItem(a.MessageId.StartsWith("E") ? ErrorSeverity.Error : a.MessageId.StartsWith("W") ? ErrorSeverity.Warning : ErrorSeverity.Info, $"{a.MessageId}:{a.Message}",a.Line+1,a.Column, a.Line, 0));
            }
            catch (Exception e)
            {
                return Enumerable.Empty<ErrorListItem>();
            }
        }

        public override void Initialize(CodeEditor owner)
        {
            this.IsEnabled = true;
        }

        public override void UnInitialize()
        {
            this.IsEnabled = false;
        }

        public override bool Supportlanguage(string language)
        {
            // The match is exact and case-sensitive.
            return language == "Python";
        }

        private string GetPythonDiagnosticInfomation(string source, CancellationToken token)
        {
            try
            {
                ServiceRequest request = new ServiceRequest();
                request.Service = "PythonDiagnoseRequest";
                request.Payload = source;
                ServiceResponse response = PythonWorkerHost.GetOrCreate("Python.Diagnostic.Service").SendRequest(request, token);
                // Any failure, including a missing or non-Base64 payload, yields null, which
                // GetDiagnostics treats as no diagnostics.
                return Encoding.UTF8.GetString(Convert.FromBase64String(response.ResponsePayload));
            }
            catch (Exception e)
            {
                return null;
            }
        }
    }
}
