/*
 * Marks Initialize and both constructors NoInlining, so the JIT keeps each as its own call instead
 * of merging its body into the caller.
 */
using System.Runtime.CompilerServices;

namespace QUABERIX.Component.Quote.Internal
{
	internal class ModuleInitializer
	{
		private static bool initialized;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ModuleInitializer()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static ModuleInitializer()
		{
		}
	}
}
