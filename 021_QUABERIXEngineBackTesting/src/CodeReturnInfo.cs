/*
 * Holds one string key, two integer counters and two double amounts as settable properties; the
 * code here sets no defaults and does no calculation or validation, so callers must fill and
 * interpret every value.
 */
using System.Runtime.CompilerServices;

namespace QUABERIX.Engine.BackTesting
{
    public class CodeReturnInfo
    {
        public virtual string Code { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// These two counters are plain ints, and nothing here ties them to each other or to the
        /// amounts below.
        /// </summary>
        public virtual int WinTime { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public virtual int LossTime { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public virtual double Profit { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public virtual double Loss { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }
}
