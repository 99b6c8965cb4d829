/*
 * Plain object carrying a single integer zoom level, nothing else.
 */
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    public class ZoomLevelMessage
    {
        public int ZoomLevel { get; set; }
    }
}
