using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace System.Runtime.CompilerServices
{
    /// <summary>Marks the method the compiler calls when this test assembly is first used (net48 lacks the type).</summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace Prironor.Plugin.Trade.Tests
{
    /// <summary>
    /// Mono has no WPF: the conditions and the order pads keep Visibility fields (PresentationCore), so
    /// their classes only load when a type of that name can be found. This hands Mono the Visibility
    /// values as soon as the test assembly is used, before any test starts the client's background
    /// threads (a class that one of them meets first would stay unloadable); the PresentationFramework
    /// types (the application) come from the test stand-in beside the tests.
    /// </summary>
    internal static class WpfTypes
    {
        private static Assembly _core;

        [ModuleInitializer]
        internal static void Install()
        {
            AssemblyBuilder core = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("PresentationCore"), AssemblyBuilderAccess.Run);
            EnumBuilder visibility = core.DefineDynamicModule("PresentationCore").DefineEnum("System.Windows.Visibility", TypeAttributes.Public, typeof(int));
            visibility.DefineLiteral("Visible", 0);
            visibility.DefineLiteral("Hidden", 1);
            visibility.DefineLiteral("Collapsed", 2);
            visibility.CreateType();
            _core = core;
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) => new AssemblyName(e.Name).Name == "PresentationCore" ? _core : null;
            // The engine, the conditions and the pads read their texts from the application's resources.
            if (System.Windows.Application.Current == null)
            {
                new System.Windows.Application();
            }
        }
    }
}
