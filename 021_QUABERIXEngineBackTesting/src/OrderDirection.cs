/*
 * Holds the two string constants that mark an order's side.
 */
using System;

namespace QUABERIX.Engine.BackTesting
{
    public class OrderDirection
    {
        public const String Buy = "BUY";

        public const String Sell = "SELL";
    }
}
