/*
 * Declares an internal startup class whose static method and both constructors have empty bodies.
 */
namespace Startup
{
    internal class StartupScript
    {
		private static bool initialized;
		/// <summary>
		/// NoInlining makes the JIT keep each call to these empty methods as a real call.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void Initialize() {
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public StartupScript() {
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static StartupScript() {
		}
	}
}
