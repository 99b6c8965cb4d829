using System;
using System.Runtime.InteropServices;

namespace Prironor.Api.TradeApi.Extend
{
    /// <summary>
    /// Turns a record with a sequential layout into the bytes the native trader API reads.
    /// </summary>
    public static class Converter
    {
        public static byte[] StructToBytes(object structure)
        {
            int size = Marshal.SizeOf(structure);
            byte[] bytes = new byte[size];
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.StructureToPtr(structure, buffer, false);
                Marshal.Copy(buffer, bytes, 0, size);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
            return bytes;
        }
    }
}
