/*
 * Code-behind type for a XAML resource dictionary; the constructor adds no setup of its own.
 */
using System.Windows;
using System.Windows.Controls;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote.Themes
{
    public partial class QuaberixQuoteSeatInfoBidOffer : ResourceDictionary
    {
        public QuaberixQuoteSeatInfoBidOffer()
        {
        }
    }
}
