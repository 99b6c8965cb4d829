/*
 * Pairs a single-character money type code, TypeNo, with its display name.
 */
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Common
{
    public class MoneyType
    {

        public char TypeNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string TypeName { get; set; }
    }
}
