using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Prironor.Business.Cmd.Tests
{
    /// <summary>
    /// Mono has no WPF: PBoxContext (the login's trade date) holds Window-typed settings and a
    /// command (ICmd) a UserControl-typed view, so their classes only load when types of those
    /// names can be found; the local store's queue names a condition, which keeps a Visibility
    /// field (PresentationCore). This hands Mono empty ones when it looks for PresentationFramework,
    /// and the Visibility values for PresentationCore; no WPF code runs on the tested paths.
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
                AssemblyBuilder core = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("PresentationCore"), AssemblyBuilderAccess.Run);
                EnumBuilder visibility = core.DefineDynamicModule("PresentationCore").DefineEnum("System.Windows.Visibility", TypeAttributes.Public, typeof(int));
                visibility.DefineLiteral("Visible", 0);
                visibility.DefineLiteral("Collapsed", 2);
                visibility.CreateType();
                AppDomain.CurrentDomain.AssemblyResolve += (s, e) => new AssemblyName(e.Name).Name == "PresentationFramework" ? _framework : new AssemblyName(e.Name).Name == "PresentationCore" ? core : null;
            }
        }
    }
}
