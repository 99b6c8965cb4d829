/*
 * Declares a per-code contract: a boolean query plus paired increment and decrement
 * reference-count operations.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Threading;
using Prironor.DataModel.Common;

internal interface ICombTradeTracker
{
    bool IsCombTrade(string code);

    void IncCombTradeRef(string code);

    void DecCombTradeRef(string code);
}
