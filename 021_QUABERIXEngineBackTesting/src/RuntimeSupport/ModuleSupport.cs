/*
 * Holds empty hooks; NoInlining keeps each constructor and Initialize a real call instead of being
 * folded into callers.
 */
using System.Runtime.CompilerServices;

namespace RuntimeSupport
{
    internal class ModuleSupport
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ModuleSupport()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ModuleSupport()
        {
        }

        /// <summary>
        /// Calling this first runs the empty static constructor if the type is not yet initialized.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }
    }
}
