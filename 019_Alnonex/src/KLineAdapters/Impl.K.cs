/*
 * Adapts an h5apiCharp K-line container to IKInfo and returns each bar as a Kline wrapper.
 * GetKLine asks the container for bars by type, date and time and passes a count through by
 * reference. GetKLineByIndex fetches one bar by position. GetKLines combines the two: it first
 * calls GetKLine with the stored type to learn the count, then walks the indices from zero.
 */
using System;
using System.Collections.Generic;
using Alnonex.Framework.Communication;

namespace KLineAdapters
{
    /// <summary>
    /// K线图数据（也包括K线图，走势图）
    /// </summary>
    internal class KLineProvider : IKInfo
    {
        private h5apiCharp.CH5IKInfo info;
        /// <summary>
        /// Set at construction. Only GetKLines uses it, while GetKLine takes its own type argument.
        /// </summary>
        private KType type;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="info"></param>
        /// <param name="ktype"></param>
        internal KLineProvider(h5apiCharp.CH5IKInfo info, KType ktype)
        {
            this.info = info;
            this.type = ktype;
        }

        /// <summary>
        /// 根据时间获取k线对象
        /// </summary>
        /// <param name="ktype"></param>
        /// <param name="date"></param>
        /// <param name="time"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public Kline GetKLine(KType ktype, int date, int time, ref int count)
        {
            // The caller's count is passed in as is, and the container's updated value is written
            // back before the null check. Count therefore changes even when no Kline is returned.
            int kcount = count;
            h5apiCharp.CH5KInfo kinfo = info.GetKInfo(ktype, date, time, ref kcount);
            count = kcount;
            if (kinfo != null)
            {
                return new Kline(kinfo);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 根据索引获取k线对象
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        public Kline GetKLineByIndex(int Index)
        {
            h5apiCharp.CH5KInfo kinfo = info.GetKInfoByIndex(Index);
            if (kinfo != null)
            {
                return new Kline(kinfo);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取全部
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public List<Kline> GetKLines(ref int count)
        {
            // Called only for its effect on count, and the returned bar is discarded.
            GetKLine(type, 0, 0, ref count);
            // When there are no bars, the result is null, not an empty list.
            if (count < 1) return null;
            List<Kline> list = new List<Kline>(count);
            for (int i = 0; i < count; i++)
            {
                Kline i_kline = GetKLineByIndex(i);
                if (i_kline != null)
                    list.Add(i_kline);
                else
                {
                    // Stops at the first missing bar and shrinks count to the number of bars
                    // actually read. With count 5 and index 3 returning null, the list holds 3
                    // bars and count becomes 3.
                    count = i;
                    return list;
                }
            }
            return list;
        }
    }
}
