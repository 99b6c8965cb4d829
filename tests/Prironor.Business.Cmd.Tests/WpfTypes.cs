using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Prironor.Business.Cmd.Tests
{
    /// <summary>
    /// Mono has no WPF: PBoxContext (the login's trade date) holds Window-typed settings and a
    /// command (ICmd) a UserControl-typed view, so their classes only load when types of those
    /// names can be found. This hands Mono empty ones when it looks for PresentationFramework; no
    /// WPF code runs on the tested paths.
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
                module.DefineType("System.Windows.Controls.UserControl", TypeAttributes.Public | TypeAttributes.Class).CreateType();
                _framework = asm;
                AppDomain.CurrentDomain.AssemblyResolve += (s, e) => new AssemblyName(e.Name).Name == "PresentationFramework" ? _framework : null;
            }
        }
    }
}
