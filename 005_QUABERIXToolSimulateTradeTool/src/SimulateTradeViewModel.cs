using QUABERIX.Common.Models;

namespace QUABERIX.Tool.SimulateTradeTool
{
    /// <summary>
    /// One replay row: the snapshot to push and the delay (ms) after it.
    /// </summary>
    public class SimulateTradeViewModel
    {
        public QuoteSnapshot SnapShot { get; set; }

        public int Interval { get; set; }
    }
}
