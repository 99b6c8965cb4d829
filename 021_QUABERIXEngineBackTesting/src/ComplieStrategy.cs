/*
 * Carries a strategy's identifier together with an integer status and a text message; it is a
 * plain property container, and the code defines no status values or rules for when each field is
 * set.
 */
using System.Runtime.CompilerServices;

namespace QUABERIX.Engine.BackTesting
{
    /// <summary>
    /// Each accessor is virtual and marked NoInlining, so it stays a real method call that
    /// subclasses can override.
    /// </summary>
    public class ComplieStrategy
    {
        /// <summary>
        /// 策略ID
        /// </summary>
        public virtual string StrategyId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 编译状态
        /// </summary>
        public virtual int ComplieStatus { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 编译信息
        /// </summary>
        public virtual string ComplieInfo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }
}
