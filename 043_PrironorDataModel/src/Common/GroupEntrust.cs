/*
 * Holds one entrust request addressed to an account group: contract code, exchange, direction,
 * offset, hedge flag, volume and price, the GroupUser whose members receive it, and an IsCmdServer
 * flag.
 */
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Common
{
    public class GroupEntrust
    {

        public bool IsCmdServer { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string Hedge { get; set; }

        public string Exchange { get; set; }

        public GroupUser GroupUser { get; set; }

        public string Code { get; set; }

        public string Direction { get; set; }

        public string Offset { get; set; }

        public int Volume { get; set; }

        public double Price { get; set; }

        public string Weave_type { get; set; }
    }
}
