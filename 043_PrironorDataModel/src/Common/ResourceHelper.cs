/*
 * Looks up keys in the running WPF application's resources and returns either the found resource's
 * string form or the resource cast to a requested type.
 */
using System.Windows;

namespace Prironor.DataModel.Common
{
    public class ResourceHelper
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string LoadString(string key)
        {
            object v = Application.Current.TryFindResource(key);
            if (v != null)
            {
                return v.ToString();
            }

            return string.Empty;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static T LoadResource<T>(string key)
        {
            object v = Application.Current.TryFindResource(key);
            if (v != null)
            {
                // A resource of another type throws InvalidCastException here; missing keys fall
                // through to the type's default below.
                return (T)v;
            }

            return default(T);
        }
    }
}
