using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Prironor.Business.Command.Tests
{
    /// <summary>
    /// Mono has no WPF: PBoxContext (the trade date) holds Window-typed settings, and
    /// SubInstruction's constructor names Application for its error text, so their classes only
    /// load when PresentationFramework offers those types; the local store's queue names a
    /// condition, which keeps a Visibility field (PresentationCore). This hands Mono an empty
    /// Window, an Application with no current instance and the Visibility values; no WPF code runs
    /// on the tested paths.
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
                TypeBuilder app = module.DefineType("System.Windows.Application", TypeAttributes.Public | TypeAttributes.Class);
                MethodBuilder current = app.DefineMethod("get_Current", MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.SpecialName, app, Type.EmptyTypes);
                ILGenerator il = current.GetILGenerator();
                il.Emit(OpCodes.Ldnull);
                il.Emit(OpCodes.Ret);
                app.DefineProperty("Current", PropertyAttributes.None, app, Type.EmptyTypes).SetGetMethod(current);
                il = app.DefineMethod("FindResource", MethodAttributes.Public, typeof(object), new[] { typeof(object) }).GetILGenerator();
                il.Emit(OpCodes.Ldnull);
                il.Emit(OpCodes.Ret);
                app.CreateType();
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
