/*
 * Wraps a native K-line source so callers get Kline objects and lists instead of native records.
 * GetKLines first calls GetKLine with the stored period, direction 0 and offset 0 only to learn
 * the line count. It then pulls each line by index through GetKLineByIndex. Every Kline returned
 * is a new wrapper, and a native null becomes null.
 */
using System.Collections.Generic;
using h5apiCharp;

namespace Alnonex.Framework.Communication
{
    internal class KInfo: IKInfo
    {
        private CH5IKInfo mgrKInfo = null;
        /// <summary>
        /// Period used only by GetKLines; GetKLine takes its period as an argument instead.
        /// </summary>
        private KType _kType;
        internal KInfo(CH5IKInfo kInfo, KType kType)
        {
            this.mgrKInfo = kInfo;
            this._kType = kType;
        }
         /// <summary>
        /// 获取周期K线信息（不带Index信息）
        /// </summary>
        /// <param name="kType"></param>
        /// <param name="deriction"></param>
        /// <param name="offset"></param>
        /// <param name="number"></param>
        /// <returns></returns>
        public Kline GetKLine(KType kType, int deriction, int offset, ref int number)
        {
            // The count goes through a local because a local can be addressed with & without
            // pinning, which a ref parameter cannot. number is written back even when the native
            // call returns null.
            int tempintKnum = number;
            unsafe
            {
                CH5KInfo kLine = this.mgrKInfo.GetKInfo((int)kType, deriction, offset, &tempintKnum);
                number = tempintKnum;
                if(kLine != null)
                    return new Kline(kLine);
                else
                    return null;
            }
        }
        /// <summary>
        /// 获取周期K线信息(带Index信息)
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Kline GetKLineByIndex(int index)
        {
            CH5KInfo kLine = this.mgrKInfo.GetKInfoByIndex(index);
            if (kLine != null)
                return new Kline(kLine);
            else
                return null;
        }
        /// <summary>
        /// 获取周期K线信息(带长度信息)
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public List<Kline> GetKLines(ref int number)
        {
            // The returned line is discarded; only the count written back into number is used.
            GetKLine(this._kType, 0, 0, ref number);
            if (number < 1)
                return null;
            List<Kline> klines = new List<Kline>(number);
            for (int ii = 0; ii < number; ++ii)
            {
                Kline kline = GetKLineByIndex(ii);
                if (kline != null)
                    klines.Add(kline);
                else
                {
                    // Stops at the first missing index and shrinks number to what was collected.
                    // For example, a count of 5 with index 3 missing returns 3 lines and sets
                    // number to 3.
                    number = ii;
                    return klines;
                }
            }
            return klines;
        }
    }
}
