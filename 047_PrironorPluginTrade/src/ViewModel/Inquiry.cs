/*
 * Carries two settable values with no logic: a single char No and a string Type.
 */
using System;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class Inquiry
    {
        public char No { get; set; }

        public string Type { get; set; }
    }
}
