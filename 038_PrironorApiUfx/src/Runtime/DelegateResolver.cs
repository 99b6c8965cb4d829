using System;
using System.Reflection;

namespace Prironor.Api.Ufx.Runtime
{
    internal class DelegateResolver
    {
        internal static Module module;

        static DelegateResolver()
        {
            RuntimeInitializer.Initialize();
            module = typeof(DelegateResolver).Assembly.ManifestModule;
        }

        public DelegateResolver()
        {
            RuntimeInitializer.Initialize();
        }

        /// <summary>
        /// typemdt is a TypeDef row index; 0x2000000 adds the TypeDef token table prefix.
        /// </summary>
        internal static void ResolveDelegates(int typemdt)
        {
            Type t = module.ResolveType(0x2000000 + typemdt);
            Delegate d;
            MethodInfo mi;
            foreach (FieldInfo field in t.GetFields())
            {
                // Each field's row number with the 0x06000000 MethodDef prefix names the method
                // bound into that static field.
                mi = (MethodInfo)module.ResolveMethod(field.MetadataToken + 0x06000000);
                d = Delegate.CreateDelegate(t, mi);
                field.SetValue(null, (MulticastDelegate)d);
            }
        }
        internal delegate void ObjectCallback(object o);
    }
}
