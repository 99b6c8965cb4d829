/*
 * Request data holder with a ushort kind, an int value and a list of product and type code pairs,
 * each starting empty.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Hq
{
    public class Req7001
    {
        public ushort SubKind;
        public int MaintainReturnValue;
        public List<Req7001_1> prod_grp;

        public Req7001()
        {
            // An unfilled request carries zero pairs, never a null list.
            this.prod_grp = new List<Req7001_1>();
        }
    }

    public class Req7001_1
    {
        public string prod_code;
        public string hq_type_code;

        public Req7001_1()
        {
            this.prod_code = "";
            this.hq_type_code = "";
        }
    }
}
