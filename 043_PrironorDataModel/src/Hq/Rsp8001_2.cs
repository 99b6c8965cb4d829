/*
 * One price level: a price, a total amount, a count, and a list of single uint amounts that starts
 * empty.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Hq
{
    public class Rsp8001_2
    {
        public long entrust_px;
        public ulong total_entrust_amount;
        public uint entrust_count;
        public List<Rsp8001_3> entrust_grp;

        public Rsp8001_2()
        {
            this.entrust_grp = new List<Rsp8001_3>();
        }
    }

    public class Rsp8001_3
    {
        public uint entrust_amount;
    }
}
