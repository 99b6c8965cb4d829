/*
 * Request data holder with product and type codes, a sort field given by both id and name, a sort
 * type byte, a start position and count, and a list of field id and name pairs.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Hq
{
    public class Req8001
    {
        public string prod_code;
        public string hq_type_code;
        public uint sort_field_id;
        public string sort_field_name;
        public long special_marker;
        public List<Req8001_1> field_grp;
        public uint start_pos;
        public uint data_count;
        public byte sort_type;

        public Req8001()
        {
            this.prod_code = "";
            this.hq_type_code = "";
            this.sort_field_name = "";
            // Starts empty, so a request with no extra fields sends an empty list rather than
            // null.
            this.field_grp = new List<Req8001_1>();
        }
    }

    public class Req8001_1
    {
        /// <summary>
        /// The id is unsigned and left at zero unless set.
        /// </summary>
        public uint field_id;
        public string field_name;

        public Req8001_1()
        {
            this.field_name = "";
        }
    }
}
