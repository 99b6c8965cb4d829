/*
 * Process-wide static settings for order handling, several of which ConfigLoader overwrites from
 * the BizConfig file at startup; AutoWithdrawal is not a copy but reads ConfigManager's value on
 * every access. PubStrategyNo hands out integer keys from one shared counter, which StrategyCmd
 * uses to number its instances.
 */
using System;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.Log;
using System.Runtime.CompilerServices;

namespace Prironor.Business.Command
{
    //------------------------------------------------------------------------------------------
    /// <summary>
    /// 杂项(Misc)，可以暂时用于存放一些临时添加的类及方法
    /// </summary>
    public static class Misc
    {
        /// <summary>
        ///自动撤单的总开关
        /// </summary>
        public static bool AutoWithdrawal
        {
            // Goes to ConfigManager on each read, so a change to BizConfig.IsAutoWithDraw is seen
            // at once without reloading Misc.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ConfigManager.GetInstance().BizConfig.IsAutoWithDraw; }
        }

        /// <summary>
        /// 自动撤单间隔时间，默认3秒
        /// </summary>
        public static int WithdrawInterval = 3000;

        /// <summary>
        /// 循环查询扫描时间
        /// </summary>
        public static int SLEEPTIME = 1;

        //字符间隔符
        public const char ENTRUST = '0';

        /// <summary>
        /// 是否组合查询
        /// </summary>
        public static bool isCombin = true;

        /// <summary>
        /// 是否启动发令线程
        /// </summary>
        public static bool isRun = true;

        /// <summary>
        /// 标记是否需要套利
        /// </summary>
        public static char ARBFLAG = '&';

        /// <summary>
        /// 循环查询最大时间。
        /// </summary>
        public static int MaxPollingNum = 90000;

        /// <summary>
        /// 公共Key自动生成器
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static Misc()
        {
            // Seeds the counter with whole seconds since local midnight: at 09:30:00.7 the span is
            // 34200.7 s, the cast truncates to 34200, and the first PubStrategyNo read returns
            // 34201.
            DateTime time = DateTime.Now;
            intKey = (int)time.Subtract(DateTime.Now.Date).TotalSeconds;
        }
        /// <summary>
        /// Although it appears after the static constructor, C# runs static field initializers
        /// before the static constructor body, so the 0 set here is overwritten by the seed above
        /// rather than the other way round.
        /// </summary>
        static int intKey = 0;
        /// <summary>
        /// 返回公共key
        /// 区别对象，key必须一次又一次不同
        /// 初始值取自当天已过的秒数，每次获取自增1。
        /// </summary>
        public static int PubStrategyNo { [MethodImpl(MethodImplOptions.NoInlining)] get { intKey++; return intKey; } }
    }
}
