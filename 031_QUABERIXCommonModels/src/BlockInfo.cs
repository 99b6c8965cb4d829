/*
 * Plain string record pairing a block code and name with an HqTypeCode.
 */
namespace QUABERIX.Common.Models
{
    public class BlockInfo
    {
        public string BlockCode { get; set; }

        public string BlockName { get; set; }

        public string HqTypeCode { get; set; }
    }
}
