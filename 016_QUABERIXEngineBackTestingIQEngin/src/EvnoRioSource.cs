/*
 * Declares an empty public class whose constructor does nothing.
 */
using System.Runtime.CompilerServices;


namespace QUABERIX.Engine.BackTesting.IQEngine
{
    public class EvnoRioSource
    {
        /// <summary>
        /// NoInlining stops the JIT from inlining this constructor into callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EvnoRioSource()
        {
        }
    }
}
