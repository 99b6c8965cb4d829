using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using App.Messages;
using App.PythonHost;
using Newtonsoft.Json;
using Python.Runtime;
using Xunit;

namespace QUABERIX.Tool.CodeEditor.Python.Tests
{
    public class PythonWorkerHostTests
    {
        static PythonWorkerHostTests()
        {
            // pythonnet finds the Python library through PYTHONNET_PYDLL, else through the setting.
            Runtime.PythonDLL = Environment.GetEnvironmentVariable("PYTHONNET_PYDLL") ?? ConfigurationManager.AppSettings["PythonDll"];
            // As QuaberixContext.SetPythonHome does: pythonnet 3 reads PythonHome only from a
            // running engine.
            PythonEngine.Initialize();
            PythonEngine.BeginAllowThreads();
            // A Python home holding the worker program under the name the host starts; it runs the
            // shipped editor worker with the python3 on PATH.
            var home = Path.Combine(Path.GetTempPath(), "quaberix-python-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            var worker = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Python", "editor_worker.py");
            var program = Path.Combine(home, "XDeDdNCUj1yBQoXlwK");
            File.WriteAllText(program, "#!/bin/sh\nexec python3 \"" + worker + "\"\n");
            Process.Start("chmod", "+x \"" + program + "\"").WaitForExit();
            PythonEngine.PythonHome = home;
        }

        private static ServiceRequest CompletionRequest(string source, int line, int column)
        {
            // The request PythonCompletionService sends.
            return new ServiceRequest { Service = "completions", Payload = JsonConvert.SerializeObject(new CompletionRequest(source, line, column)) };
        }

        [Fact]
        public void Completion_OfModuleMember_ComesFromTheWorker()
        {
            var response = PythonWorkerHost.GetOrCreate("python").SendRequest(CompletionRequest("import os\nos.pa", 1, 5), CancellationToken.None);

            Assert.Equal(0, response.ResponseCode);
            var root = JsonConvert.DeserializeObject<CompletionResultRoot>(response.ResponsePayload);
            Assert.Contains(root.results, r => r.text == "path");
        }

        [Fact]
        public void Completion_FromAWorkerWritingMuchToStandardError_StillComes()
        {
            // A worker that first writes more to standard error than a pipe holds.
            var home = Path.Combine(Path.GetTempPath(), "quaberix-python-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            var worker = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Python", "editor_worker.py");
            var program = Path.Combine(home, "XDeDdNCUj1yBQoXlwK");
            File.WriteAllText(program, "#!/bin/sh\npython3 -c \"import sys; sys.stderr.write('x' * 1000000)\"\nexec python3 \"" + worker + "\"\n");
            Process.Start("chmod", "+x \"" + program + "\"").WaitForExit();
            var shared = PythonEngine.PythonHome;
            PythonEngine.PythonHome = home;
            try
            {
                var request = Task.Run(() => PythonWorkerHost.GetOrCreate("stderr").SendRequest(CompletionRequest("import os\nos.pa", 1, 5), CancellationToken.None));

                Assert.True(request.Wait(30000));
                Assert.Equal(0, request.Result.ResponseCode);
            }
            finally
            {
                PythonEngine.PythonHome = shared;
            }
        }

        [Fact]
        public void CancelledRequest_IsNotSent()
        {
            var response = PythonWorkerHost.GetOrCreate("python").SendRequest(CompletionRequest("x", 0, 1), new CancellationToken(true));

            Assert.Equal(-3, response.ResponseCode);
        }
    }
}
