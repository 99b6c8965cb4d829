/*
 * Groups underlying code entries under one product code and one quote type code.
 */
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    public class UnderlyingCodeGroup
    {
        /// <summary>
        /// Starts with an empty list, so a new group can take entries at once.
        /// </summary>
        public UnderlyingCodeGroup()
        {
            UnderlyingCodeArray = new List<UnderlyingCodeInfo>();
        }

        public string ProdCode { get; set; }

        public string HqTypeCode { get; set; }

        public List<UnderlyingCodeInfo> UnderlyingCodeArray { get; set; }
    }
}
