/*
 * Holds process-wide Fly server state: the API implementation, chosen once when the class is first
 * used, and the current user's name and id, which any caller can set.
 */
using QUABERIX.Core;

namespace QUABERIX.Engine.BackTesting.Fly.Server
{
    public static class FlyStatic
    {
        static FlyStatic()
        {
            int ver;
            // A missing or non-integer fly:api_ver setting makes TryParse leave ver at 0, which
            // selects ApiVer0; any other number, such as 2 or -1, selects ApiVer1.
            int.TryParse(QUABERIX.Core.QuaberixContext.GetConfig("fly:api_ver"), out ver);
            if (ver == 0)
            {
                Api = new ApiVer0();
            }
            else
            {
                Api = new ApiVer1();
            }
        }

        /// <summary>
        /// Getter-only, so the choice made in the static constructor stays fixed for the life of
        /// the process.
        /// </summary>
        public static BaseApi Api { get; }

        public static string UserName { get; set; }

        public static string UserId { get; set; }
    }
}
