/*
 * Event data that carries the moment on a chart that was clicked; the timestamp can be changed
 * after construction.
 */
using System;

namespace QUABERIX.Component.BackTesting
{
    public class ChartClickEventArgs: EventArgs
    {
        public ChartClickEventArgs(DateTime timestamp)
        {
            this.Timestamp = timestamp;
        }
        public DateTime Timestamp { get; set; }
    }
}
