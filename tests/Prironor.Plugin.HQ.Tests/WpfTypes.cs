using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Prironor.Plugin.HQ.Tests
{
    /// <summary>
    /// Mono has no WPF: PBoxContext (the login's trade date) holds Window-typed settings, so its
    /// class only loads when a type named System.Windows.Window can be found. This hands Mono an
    /// empty one when it looks for PresentationFramework; no WPF code runs on the tested paths.
    /// </summary>
    internal static class WpfTypes
    {
        private static Assembly _framework;

        public static void Install()
        {
            lock (typeof(WpfTypes))
            {
                if (_framework != null)
                {
                    return;
                }
                AssemblyBuilder asm = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("PresentationFramework"), AssemblyBuilderAccess.Run);
                ModuleBuilder module = asm.DefineDynamicModule("PresentationFramework");
                module.DefineType("System.Windows.Window", TypeAttributes.Public | TypeAttributes.Class).CreateType();
                _framework = asm;
                AppDomain.CurrentDomain.AssemblyResolve += (s, e) => new AssemblyName(e.Name).Name == "PresentationFramework" ? _framework : null;
            }
        }
    }
}
