/*
 * Pairs a month label, kept as an unparsed string, with a double rate; neither value is checked or
 * converted here.
 */
using System.Runtime.CompilerServices;

namespace QUABERIX.Engine.BackTesting
{
    public class MonthReturnInfo
    {
        public virtual string Month { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public virtual double Rate { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }
}
