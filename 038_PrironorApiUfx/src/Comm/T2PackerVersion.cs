/*
 * Maps a value that holds either a pack version number or a compression flag character to pack
 * version 1, 2 or 3.
 */
using System;

namespace Prironor.Api.Ufx.Comm
{
    /// <summary>
    /// 通讯包压缩版本常量
    /// </summary>
    public class T2PackerVersion
    {
        /// <summary>
        /// 版本1
        /// </summary>
        public const int PACK_VERSION1 = 1;
        /// <summary>
        /// 版本2
        /// </summary>
        public const int PACK_VERSION2 = 2;
        /// <summary>
        /// 版本3
        /// </summary>
        public const int PACK_VERSION3 = 3;
        /// <summary>
        /// 获取通用包压缩版本号
        /// </summary>
        /// <param name="c">内外压缩标志</param>
        /// <returns>通讯包压缩版本</returns>
        internal static Int32 GetVersion(Int32 c)
        {
            Int32 nVersion = c;
            //若已经为版本号，直接返回
            if (nVersion >= PACK_VERSION1 && nVersion <= PACK_VERSION3)
            {
                return nVersion;
            }

            //若为压缩标志
            if (c == ' ' || (c >= '0' && c <= '?'))
            {
                // For example, c='5' or c=' ' gives version 1, c='#' gives 2 and c='C' gives 3.
                nVersion = T2PackerVersion.PACK_VERSION1;
            }
            else if (c >= '!' && c <= '/')
            {
                nVersion = T2PackerVersion.PACK_VERSION2;
            }
            else if (c >= 'A' && c <= 'O')
            {
                nVersion = T2PackerVersion.PACK_VERSION3;
            }
            // Any other value, such as 0 or 'Z', is returned unchanged instead of being mapped to
            // a version.
            return nVersion;
        }
    }
}
