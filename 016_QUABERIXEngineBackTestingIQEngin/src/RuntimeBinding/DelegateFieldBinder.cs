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
                // A field token 0x04xxxxxx plus 0x06000000 gives 0x0Axxxxxx, the MemberRef token
                // with the field's row number: each field is paired with that referenced method.
                var method = (MethodInfo)BoundModule.ResolveMethod(field.MetadataToken + 0x06000000);
                field.SetValue(null, Delegate.CreateDelegate(type, method));
            }
        }

        internal delegate void ObjectCallback(object o);

    }
}
