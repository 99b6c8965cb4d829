using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Prironor.Plugin.TradeCmd.Tests
{
    /// <summary>
    /// Mono has no WPF: PBoxContext (the trade date) holds Window-typed settings, a command (ICmd)
    /// a UserControl-typed view, and the instruction view models name Application, so their
    /// classes only load when PresentationFramework offers those types. This hands Mono an empty
    /// Window and UserControl and an Application with no current instance; no WPF code runs on
    /// the tested paths.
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
                AppDomain.CurrentDomain.AssemblyResolve += (s, e) => new AssemblyName(e.Name).Name == "PresentationFramework" ? _framework : null;
            }
        }
    }
}
