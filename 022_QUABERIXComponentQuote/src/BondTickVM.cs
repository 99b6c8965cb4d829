/*
 * Holds four display strings and a TickInfo, all plain auto-properties set and read by callers.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    public class BondTickVM  : ViewModelBase
    {
        /// <summary>
        /// Auto-property setters run no code, so assignments here raise no change notification.
        /// </summary>
        public string Time { get; set; }
        public string Price { get; set; }
        public string Amount { get; set; }
        public string Balance { get; set; }
        public TickInfo Tick { get; set; }
    }
}
