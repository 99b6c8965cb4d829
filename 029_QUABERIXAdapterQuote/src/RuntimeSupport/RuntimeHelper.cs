/*
 * Holds an internal class whose static constructor, instance constructor and Initialize method are
 * all empty and marked never to be inlined.
 */
namespace RuntimeSupport
{
    using System.Runtime.CompilerServices;

    internal class RuntimeHelper
    {
        private static bool initialized;

        /// <summary>
        /// Calling Initialize first triggers the explicit static constructor, which the runtime
        /// runs before any static member is accessed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuntimeHelper()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static RuntimeHelper()
        {
        }
    }
}
