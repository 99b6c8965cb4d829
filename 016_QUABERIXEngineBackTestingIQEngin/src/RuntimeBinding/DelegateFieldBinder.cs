using System;
using System.Reflection;
using System.Reflection.Emit;

namespace RuntimeBinding
{
    internal class DelegateFieldBinder
    {

        internal static Module BoundModule;

        static DelegateFieldBinder()
        {
            BoundModule = typeof(DelegateFieldBinder).Assembly.ManifestModule;
        }

        internal static void BindDelegateFields(int typemdt)
        {
            // Adds the TypeDef table tag to the row number to form a full metadata token.
            var type = BoundModule.ResolveType(0x02000000 + typemdt);
            foreach (var field in type.GetFields())
            {
                // Each field is paired with the method whose MethodDef row equals the field's row
                // number.
                var method = (MethodInfo)BoundModule.ResolveMethod(field.MetadataToken + 0x06000000);
                field.SetValue(null, Delegate.CreateDelegate(type, method));
            }
        }

        internal delegate void ObjectCallback(object o);

    }
}
