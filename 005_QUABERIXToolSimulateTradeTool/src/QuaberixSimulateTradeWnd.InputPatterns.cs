using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Core;


namespace QUABERIX.Tool.SimulateTradeTool
{
    public partial class QuaberixSimulateTradeWnd
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static QuaberixSimulateTradeWnd()
        {
			// intRegex accepts an optional leading minus and a dot followed by word characters, so
			// "5.x" passes and is then parsed as 0.
			intRegex = new Regex(@"^([-]|[0-9])[0-9]*(\.\w*)?$");
            // decRegex also matches the empty string. Callers skip empty text before matching.
            decRegex = new Regex(@"^[0-9]*(\.[0-9]+)?$");
        }
    }
}
