using System;
using System.Runtime.InteropServices;
using System.IO;
using Prironor.Log;

namespace Prironor.Api.TradeApi.Extend
{
    /// <summary>
    /// CTP获取终端系统特征信息。
    /// 需要将相应平台动态库拷入自己的工作目录（ WinDataCollect.dll ）。
    /// </summary>
    public class CtpFutuSysInfo
    {
        /// <summary>
        /// The entry point is the C++ decorated name, so it must match the library's export
        /// exactly. Cdecl calling convention is used here, unlike the StdCall Alnonex imports.
        /// </summary>
        [DllImport("../../WinDataCollect.dll", CharSet = CharSet.Ansi, EntryPoint = "?CTP_GetSystemInfo@@YAHPADAAH@Z", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CTP_GetSystemInfo(IntPtr pSystemInfo, ref int nLen);

        /// <summary>
        /// base64 编码的系统信息
        /// </summary>
        public static string GetCtpSysInfo()
        {
            string strSysInfo = "";
            int nlen = 0;
            // A fixed 1024-byte buffer is passed without telling the native side its size.
            IntPtr mPStrBuf = Marshal.AllocHGlobal(1024);
            try
            {
                CTP_GetSystemInfo(mPStrBuf, ref nlen);
                // Only nlen bytes are copied, since the buffer contents past that point are
                // undefined.
                if (nlen > 0)
                {
                    byte[] bytes = new byte[nlen];
                    Marshal.Copy(mPStrBuf, bytes, 0, nlen);
                    // Base64 keeps raw binary bytes intact in the returned string.
                    strSysInfo = Convert.ToBase64String(bytes);
                    NLogger.LogSysInfo("GetCtpSysInfo后台获取的终端系统信息:" + strSysInfo, "");
                }
            }
            catch (Exception e)
            {
                NLogger.LogSysError(e, "GetCtpSysInfo调用获取系统信息时内部函数出现异常");
            }
            // Runs after the try/catch on both the success and the exception path, so the buffer
            // is always released.
            Marshal.FreeHGlobal(mPStrBuf);
            return strSysInfo;
        }

        /// <summary>
        /// FileMode.Create truncates an existing file, so no old tail bytes remain after writing.
        /// Errors are logged, not thrown.
        /// </summary>
        public static void SaveToFile(string filepath, byte[] data)
        {
            FileStream fs = null;
            try
            {
                fs = new FileStream(filepath, FileMode.Create);
                fs.Write(data, 0, data.Length);
            }
            catch (Exception e)
            {
                NLogger.LogSysError(e, "");
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }

        }
    }
}
