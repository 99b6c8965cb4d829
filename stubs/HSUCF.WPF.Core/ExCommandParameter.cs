// Stands in for the HSUCF host framework (HSUCF.WPF.Core): what an event-bound command receives.
using System;

namespace HSUCF.WPF.Core
{
    public partial class ExCommandParameter
    {
        public object Sender { get; set; }

        public EventArgs EventArgs { get; set; }

        public object Parameter { get; set; }
    }
}
