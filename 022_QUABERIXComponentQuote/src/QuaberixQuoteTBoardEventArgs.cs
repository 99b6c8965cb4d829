/*
 * Carries the data for a routed event raised from a T-shaped option quote board: a call code, a
 * put code and an option type. The four-argument constructor also sets the routed event, so the
 * arguments can be raised without setting it afterwards.
 */
using System.Windows;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteTBoardEventArgs : RoutedEventArgs
    {
        public TOptionType OptionType { get; set; }
        public QuoteCode COptionCode { get; set; }
        public QuoteCode POptionCode { get; set; }

        public QuaberixQuoteTBoardEventArgs() : base()
        {

        }

        /// <summary>
        /// Setting only the three values leaves RoutedEvent unset, so the caller must assign it
        /// before raising the event.
        /// </summary>
        public QuaberixQuoteTBoardEventArgs(QuoteCode cOptionCode, QuoteCode pOptionCode, TOptionType optionType) : base()
        {
            COptionCode = cOptionCode;
            POptionCode = pOptionCode;
            OptionType = optionType;
        }
        public QuaberixQuoteTBoardEventArgs(QuoteCode cOptionCode, QuoteCode pOptionCode, TOptionType optionType, RoutedEvent routedEvent)
            : this(cOptionCode, pOptionCode, optionType)
        {
            this.RoutedEvent = routedEvent;
        }

    }
}
