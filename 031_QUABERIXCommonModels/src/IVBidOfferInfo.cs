/*
 * Serializable holder for one double value exposed as IV, with no logic.
 */
using System;

namespace QUABERIX.Common.Models
{
    [Serializable]
    public class IVBidOfferInfo
    {
        public double IV { get; set; }
    }
}
