/*
 * Same shape as Rsp8001_2 for the other side: price, total amount, count and an initially empty
 * list of amounts.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Hq
{
    public class Rsp8001_4
    {
        public long entrust_px;
        public ulong total_entrust_amount;
        public uint entrust_count;
        public List<Rsp8001_5> entrust_grp;

        public Rsp8001_4()
        {
            this.entrust_grp = new List<Rsp8001_5>();
        }
    }

    public class Rsp8001_5
    {
        public uint entrust_amount;
    }
}
