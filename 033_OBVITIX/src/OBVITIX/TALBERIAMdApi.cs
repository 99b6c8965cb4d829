using System.Runtime.InteropServices;

namespace OBVITIX
{
    /// <summary>
    /// Managed face of the vendor market data API.
    /// </summary>
    public partial class TALBERIAMdApi
    {
        /// <summary>
        /// Releases the native API object (first slot of its virtual table) and the callback
        /// object with the handle of its managed callbacks at offset 4.
        /// </summary>
        private unsafe void ReleaseResources()
        {
            if (mdContext != null)
            {
                ((delegate* unmanaged[Thiscall]<NativeInterop.MdContext*, void>)(*(void***)mdContext)[0])(mdContext);
                mdContext = null;
            }
            if (mdSession != null)
            {
                global::Module1.FreeNativeHandle((NativeInterop.NativeGcHandleSlot*)((byte*)mdSession + 4));
                Marshal.FreeHGlobal((System.IntPtr)mdSession);
                mdSession = null;
            }
        }
    }
}
