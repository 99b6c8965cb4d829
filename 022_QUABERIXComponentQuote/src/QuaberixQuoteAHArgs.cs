/*
 * Routed event arguments that carry the A-share and H-share QuoteCode of one pair, so a single
 * raised event gives a handler both listings together.
 */
using QUABERIX.Common.Models;
using QUABERIX.Common.Keys;
using System.Windows;
using System.Runtime.CompilerServices;
using HSUCF.WPF.Core;
using QUABERIX.Common.Controls;
using QUABERIX.Core;
using Microsoft.Win32;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Collections.Concurrent;
using HSUCF.WPF.Controls;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteAHArgs : RoutedEventArgs
    {
        public QuoteCode AProduct { get; set; }
        public QuoteCode HProduct { get; set; }

        public QuaberixQuoteAHArgs(QuoteCode aProduct, QuoteCode hProduct, RoutedEvent routedEvent)
        {
            // The routed event comes from the caller, so these args can be raised for any routed
            // event that needs to pass an A/H pair.
            RoutedEvent = routedEvent;
            AProduct = aProduct;
            HProduct = hProduct;
        }
    }
}
