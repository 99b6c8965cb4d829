/*
 * Defines ApiVer0 as a BaseApi subclass whose only addition is an empty constructor.
 */
using System.Net.Http;
using QUABERIX.Core;

namespace QUABERIX.Engine.BackTesting.Fly.Server {
    public class ApiVer0 : BaseApi {
        /// <summary>
        /// NoInlining stops the JIT from inlining this constructor into its callers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ApiVer0() { }
    }
}
