/*
 * Declares three StdCall imports from a native library, found by a path two directories above the
 * working directory. The file has no managed logic. Callers supply StringBuilder buffers and pass
 * the lengths by reference, so the native side can both read them and update them.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Prironor.Api.TradeApi.Extend
{
    /// <summary>
    /// 恒生获取终端系统特征信息。
    /// 需要将相应平台动态库拷入自己的工作目录（ HsFutuSystemInfo.dll ）。
    /// </summary>
    public class HsFutuSysInfo
    {
        [DllImport("../../HsFutuSystemInfo.dll", CharSet = CharSet.Ansi, EntryPoint = "alnonex_encrypt", CallingConvention = CallingConvention.StdCall)]
        public static extern int alnonex_encrypt(string inData, int inLen, StringBuilder outData, ref int outLen, string key);

        [DllImport("../../HsFutuSystemInfo.dll", CharSet = CharSet.Ansi, EntryPoint = "alnonex_getsysteminfo", CallingConvention = CallingConvention.StdCall)]
        public static extern int alnonex_getsysteminfo(StringBuilder pszSysInfo, ref int iSysInfoLen, StringBuilder pszSysInfoIntegrity, ref int iSysInfoIntegrityLen);


        /// <summary>
        /// Takes the integrity string produced by alnonex_getsysteminfo and writes detail text into
        /// the supplied buffer.
        /// </summary>
        [DllImport("../../HsFutuSystemInfo.dll", CharSet = CharSet.Ansi, EntryPoint = "alnonex_getdetailerror", CallingConvention = CallingConvention.StdCall)]
        public static extern bool alnonex_getdetailerror(string pszSysInfoIntegrity, StringBuilder pszDetailInfo, ref int iDetailInfoLen);
    }
}
