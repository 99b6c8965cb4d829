/*
 * Links one underlying and its quote type code to a list of option entries.
 */
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    public class UnderlyingInfo
    {
        public string Underlying { get; set; }

        public string UnderlyingHqTypeCode { get; set; }

        /// <summary>
        /// Not initialized here, so it stays null until a caller sets it.
        /// </summary>
        public List<OptionInfo> OptionGroup { get; set; }
    }

    public class OptionInfo
    {
        public int ExerciseDate { get; set; }

        public int OptionIsExrights { get; set; }

        public int RemainDays { get; set; }

        public string OptionHqTypeCode { get; set; }
    }
}
