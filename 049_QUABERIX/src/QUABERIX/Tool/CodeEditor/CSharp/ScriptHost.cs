using System;
using System.Linq;
using System.Reflection;
using Microsoft.CodeAnalysis.Host;
using Microsoft.CodeAnalysis.Host.Mef;

namespace QUABERIX.Tool.CodeEditor.CSharp
{
    /// <summary>
    /// Roslyn host services (the MEF composition of the workspace and editor feature parts) that
    /// the editor workspaces run on. The composition is costly, so it is made once per process.
    /// </summary>
    public class ScriptHost
    {
        private static readonly Lazy<HostServices> hostServices = new Lazy<HostServices>(() =>
            MefHostServices.Create(MefHostServices.DefaultAssemblies
                .Concat(new[] { "Microsoft.CodeAnalysis.Features", "Microsoft.CodeAnalysis.CSharp.Features" }.Select(Assembly.Load))
                .Distinct()));

        public HostServices HostServices
        {
            get { return hostServices.Value; }
        }
    }
}
