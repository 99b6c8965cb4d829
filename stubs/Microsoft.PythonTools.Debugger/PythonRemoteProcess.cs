// Stands in for the Python Tools debugger (Microsoft.PythonTools.Debugger): attaching to a remote Python process.
using System;
using System.Net.Sockets;

namespace Microsoft.PythonTools.Debugger.Remote
{
    public class PythonRemoteProcess : PythonProcess
    {
        PythonRemoteProcess(TcpClient client, string secret) : base(client, secret)
        {
        }

        /// <summary>
        /// Connects to the agent at an address like tcp://secret@host:port (the user part is the secret);
        /// throws when nothing listens there.
        /// </summary>
        public static PythonProcess Attach(Uri uri, bool warnAboutAuthenticationErrors)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));
            if (uri.Scheme != "tcp" || uri.Port <= 0)
                throw new ArgumentException("Expected an address like tcp://secret@host:port", nameof(uri));
            var client = new TcpClient();
            try
            {
                client.Connect(uri.Host, uri.Port);
                return new PythonRemoteProcess(client, Uri.UnescapeDataString(uri.UserInfo));
            }
            catch
            {
                client.Close();
                throw;
            }
        }
    }
}
