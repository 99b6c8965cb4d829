using System.Net.Http;
using System.Web.Http;
using QUABERIX.Core;
using QUABERIX.Engine.BackTesting.Data;
using QUABERIX.Engine.BackTesting.Fly.Client.Models;
using QUABERIX.Engine.BackTesting.Fly.Models;
using QUABERIX.Engine.BackTesting.Fly.Server.Database;
using QUABERIX.Engine.BackTesting.Fly.Server.Handler;
using QUABERIX.Engine.BackTesting.Messaging;

namespace QUABERIX.Engine.BackTesting.Fly.Server {
    /// <summary>
    /// Adds no members of its own, so every action this controller exposes comes from BaseApi.
    /// </summary>
    public class ApiVer0 : BaseApi {
        /// <summary>
        /// NoInlining keeps this constructor as its own call instead of folding it into callers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ApiVer0() { }
    }
}
