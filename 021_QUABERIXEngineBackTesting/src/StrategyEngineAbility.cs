/*
 * Bit flags for what a strategy engine supports, combined with bitwise OR; Parameter at 0x8000 is
 * the highest bit.
 */
using System;

namespace QUABERIX.Engine.BackTesting
{
    [Flags]
    public enum StrategyEngineAbility
    {
        /// <summary>
        /// None is 1, not 0, so it is a real bit: None | SupportDebug is 5, and (x &amp; None) != 0
        /// holds only when that bit is set.
        /// </summary>
        None = 1,
        SupportProfiler = 2,
        SupportDebug = 4,
        SupportBizType = 8,
        SupportRecord = 0x10,
        SupportRemote = 0x20,
        SupportDownload = 0x40,
        SupportMultiAccount = 0x80,
        SupportQFormula = 0x100,
        SupportAPIKLine = 0x200,
        SupportUserLock = 0x400,
        HistoricIntegral = 0x800,
        HistoricTransaction = 0x1000,
        HistoricModelDetail = 0x2000,
        AllowMulitBizTypeStrategy = 0x4000,
        Parameter = 0x8000,
        /// <summary>
        /// These aliases reuse existing bits, so QFormula and SupportQFormula, for example, are
        /// both 0x100.
        /// </summary>
        QFormula = SupportQFormula,
        LockStatus = SupportUserLock,
        MutiAccount = SupportMultiAccount,
        BusinessType = SupportBizType
    }
}
