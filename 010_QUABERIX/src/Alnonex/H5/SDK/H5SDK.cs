/*
 * Builds the SDK adapter. It passes optional data and log directories to the native layer, records
 * the auto-release choice in a static property, then returns a new adapter.
 */
using System.Runtime.CompilerServices;

namespace Alnonex.H5.SDK
{
    public static partial class H5SDK
    {
        public static bool AutoRelease { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IH5SdkAdapter CreateH5SdkAdapter(string dataPath = null, string logPath = null, bool autoReleaseMsg = true)
        {
            // Null or empty paths skip the native setter entirely, for either directory.
            if (!string.IsNullOrEmpty(dataPath))
            {
                h5sdkCSharp.CPH5Interface.H5SetH5DataPath(dataPath);
            }
            if (!string.IsNullOrEmpty(logPath))
            {
                h5sdkCSharp.CPH5Interface.H5SetH5LogPath(logPath);
            }
            // Static, so each call replaces the value every reader of H5SDK.AutoRelease sees, not
            // only the adapter returned here.
            AutoRelease = autoReleaseMsg;
            return new H5SdkAdapter();
        }

        public enum ErrorCode
        {
            Successed,
            Disconnected,
            Unauthorized,
            Timeout,
            Unkown
        }
    }
}
