/*
 * Serializable pairing of a GilCode string with a SectorId string. The parameterless constructor
 * leaves both null, and the other constructor stores both arguments as given.
 */
using System;

namespace QUABERIX.Common.Models
{
    [Serializable]
    public class IndexMappingSector
    {
        public string GilCode { get; set; }
        public string SectorId { get; set; }

        public IndexMappingSector()
        {
        }

        public IndexMappingSector(string gilCode, string sectorId) 
        {
            this.GilCode = gilCode;
            this.SectorId = sectorId;
        }
    }
}
