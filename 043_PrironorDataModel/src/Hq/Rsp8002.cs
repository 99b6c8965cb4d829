/*
 * Holds a request with product and type codes, and a response that repeats those codes and adds a
 * list of product entries. All strings start empty, and the response list starts empty.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Hq
{
    public class Req8002
    {
        public string prod_code;
        public string hq_type_code;

        /// <summary>
        /// Both codes default to empty, so an unset request carries empty strings instead of null.
        /// </summary>
        public Req8002()
        {
            this.prod_code = "";
            this.hq_type_code = "";
        }
    }

    public class Rsp8002
    {
        public string prod_code;
        public string hq_type_code;
        public List<Rsp8002_1> prod_grp;

        public Rsp8002()
        {
            this.prod_code = "";
            this.hq_type_code = "";
            // Starts empty, so a response with no matches reads as zero entries.
            this.prod_grp = new List<Rsp8002_1>();
        }
    }

    public class Rsp8002_1
    {
        public string prod_code;
        public string prod_name;
        public string hq_type_code;

        public Rsp8002_1()
        {
            this.prod_code = "";
            this.prod_name = "";
            this.hq_type_code = "";
        }
    }
}
