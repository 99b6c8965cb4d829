/*
 * Runs one helper process per key and exchanges JSON requests and replies with it over redirected
 * standard input and output. GetOrCreate keeps hosts in a static dictionary and starts the process
 * the first time a key is seen, so later calls with that key reuse the same process. SendRequest
 * serializes a request to JSON, Base64-encodes its UTF-8 bytes, writes it as a single line, then
 * reads one line back as the reply. A lock keeps each write paired with its own reply line, and
 * failures come back as responses with negative codes instead of exceptions.
 */
using App.Messages;
using App.Responses;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
namespace App.PythonHost {
    internal class PythonWorkerHost {
        /// <summary>
        /// Maps each key to its started host. The static constructor creates this map before first
        /// use.
        /// </summary>
        private static readonly Dictionary<string, PythonWorkerHost> s_Hosts;
        public string GetKey() => m_Key;
        /// <summary>
        /// Reports only whether StartProcess has assigned a process, not whether that process is
        /// still alive.
        /// </summary>
        public bool IsRunning() => m_Process != null;
        private Process m_Process;
        /// <summary>
        /// Serializes SendRequest calls so that each caller reads the reply line belonging to the
        /// request it just wrote.
        /// </summary>
        private readonly object m_Lock;
        private readonly string m_Key;

        public static PythonWorkerHost GetOrCreate(string key) {
            if (!s_Hosts.ContainsKey(key)) {
                var excuter = new PythonWorkerHost(key);
                excuter.StartProcess();
                s_Hosts[key] = excuter;
            }
            return s_Hosts[key];
        }

        public PythonWorkerHost(string key) {
            m_Lock = new object();
            m_Key = key;
        }
        public void StartProcess() {
            var startInfo = new ProcessStartInfo();
            startInfo.FileName = Path.Combine(Python.Runtime.PythonEngine.PythonHome, "XDeDdNCUj1yBQoXlwK");
            startInfo.WorkingDirectory = Python.Runtime.PythonEngine.PythonHome;
            // The format string receives two values: the path formed from the Python home, and the
            // current process id.
            startInfo.Arguments = string.Format("DfUDTrjRisoplhQez4", Path.Combine(Python.Runtime.PythonEngine.PythonHome, "I83DuDYQa7iM9AOZpg"), Process.GetCurrentProcess().Id);
            startInfo.RedirectStandardInput = true;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            // Redirecting the standard streams is only allowed when the process is not started
            // through the shell.
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            m_Process = Process.Start(startInfo);
            // Standard error is drained in the background so the helper never blocks on it.
            m_Process.ErrorDataReceived += (sender, e) => { };
            m_Process.BeginErrorReadLine();
        }

        public ServiceResponse SendRequest(ServiceRequest input, CancellationToken token) {
            lock (m_Lock) {
                try {
                    // A request already cancelled when the lock is taken gets code -3 and never
                    // reaches the process. Cancellation is not checked again during the read.
                    if (token.IsCancellationRequested) {
                        return new ServiceResponse {
                            ResponseCode = -3,
                            ResponseError = "F3SD20XR8X",
                            ResponsePayload = string.Empty
                        };
                    }

                    var str = JsonConvert.SerializeObject(input);
                    // Base64 keeps the whole JSON on one line, so newlines inside the payload
                    // cannot split the message that WriteLine sends.
                    str = Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
                    m_Process.StandardInput.WriteLine(str);
                    // Pushes the buffered line to the process before blocking on ReadLine. Without
                    // this, the read could wait for a reply to a request that was never delivered.
                    m_Process.StandardInput.Flush();
                    // The reply line is parsed as plain JSON, not Base64.
                    str = m_Process.StandardOutput.ReadLine();
                    return JsonConvert.DeserializeObject<ServiceResponse>(str);
                } catch (Exception exp) {
                    return new ServiceResponse {
                        ResponseCode = -2,
                        ResponseError = exp.ToString(),
                        ResponsePayload = string.Empty
                    };
                }
            }
        }

        static PythonWorkerHost() {
            s_Hosts = new Dictionary<string, PythonWorkerHost>();
        }
    }
}
namespace App.Messages {
    internal class ServiceRequest {
        /// <summary>
        /// JsonProperty fixes the keys on the wire as "service" and "data", independent of the C#
        /// property names.
        /// </summary>
        [JsonProperty("service")]
        public string Service { get; set; }
        
        [JsonProperty("data")]
        public string Payload { get; set; }
    }
}
namespace App.Responses {
    /// <summary>
    /// Parsed from the worker's reply line. SendRequest also builds codes -2 and -3 locally.
    /// </summary>
    internal class ServiceResponse {
        [JsonProperty("code")]
        public int ResponseCode { get; set; }

        [JsonProperty("exception")]
        public string ResponseError { get; set; }
        
        [JsonProperty("data")]
        public string ResponsePayload { get; set; }
    }
}
