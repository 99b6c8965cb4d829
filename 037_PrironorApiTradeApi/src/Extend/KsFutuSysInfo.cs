/*
 * Calls a Cdecl native export to fill a 1024-byte unmanaged buffer, copies the reported number of
 * bytes, and decodes them as text.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Prironor.Api.TradeApi.Extend
{
    /// <summary>
    /// 金仕达获取终端系统特征信息。
    /// 需要将相应平台动态库拷入自己的工作目录（ KCC_API.dll ）。
    /// </summary>
    public class KsFutuSysInfo
    {
        [DllImport("../../KCC_API.dll", CharSet = CharSet.Ansi, EntryPoint = "KingStar_GetSystemInfo", CallingConvention = CallingConvention.Cdecl)]
        public static extern int KingStar_GetSystemInfo(IntPtr pSystemInfo, ref int nLen);

        public static string GetKsSysInfo()
        {
            string strSysInfo = "";
            // Starts at zero, so if the call leaves it unset the result stays an empty string.
            int nlen = 0;
            IntPtr mPStrBuf = Marshal.AllocHGlobal(1024);
            try
            {
                KingStar_GetSystemInfo(mPStrBuf, ref nlen);
                if (nlen > 0)
                {
                    byte[] bytes = new byte[nlen];
                    Marshal.Copy(mPStrBuf, bytes, 0, nlen);
                    // Decoded with Encoding.Default, so the text depends on the machine's default
                    // code page.
                    strSysInfo = Encoding.Default.GetString(bytes);
                    Prironor.Log.NLogger.LogSysInfo("GetKsSysInfo后台获取的终端系统信息:" + strSysInfo, "");
                }
            }
            catch (Exception e)
            {
                Prironor.Log.NLogger.LogSysError(e, "GetKsSysInfo调用获取系统信息时内部函数出现异常");
            }
            // Placed after the catch, so the buffer is freed on both success and logged failure.
            Marshal.FreeHGlobal(mPStrBuf);
            return strSysInfo;
        }
    }
}
