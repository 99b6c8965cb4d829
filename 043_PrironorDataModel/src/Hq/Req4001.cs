/*
 * Request data holder: a level byte, a subtype number and a list of product and type code pairs,
 * whose strings start empty.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Hq
{
    public class Req4001
    {
        public byte hq_level;
        public List<Req4001_1> prod_grp;
        public uint sub_type;

        public Req4001()
        {
            // The list starts empty rather than null, so callers can add pairs at once.
            this.prod_grp = new List<Req4001_1>();
        }
    }

    public class Req4001_1
    {
        public string hq_type_code;
        public string prod_code;

        public Req4001_1()
        {
            this.hq_type_code = "";
            this.prod_code = "";
        }
    }
}
