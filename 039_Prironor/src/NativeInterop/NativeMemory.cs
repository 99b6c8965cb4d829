using System.Runtime.InteropServices;

namespace NativeInterop
{
    /// <summary>
    /// 将指令框架的本地缓冲区复制为托管字节数组
    /// </summary>
    internal static class NativeMemory
    {
        public static unsafe byte[] ReadBytesFromPointer(void* buffer, int length)
        {
            byte[] bytes = new byte[length];
            Marshal.Copy((System.IntPtr)buffer, bytes, 0, length);
            return bytes;
        }
    }

    internal static class NativeBufferReader
    {
        public static unsafe byte[] CopyBytes(void* buffer, int length)
        {
            return NativeMemory.ReadBytesFromPointer(buffer, length);
        }
    }
}
