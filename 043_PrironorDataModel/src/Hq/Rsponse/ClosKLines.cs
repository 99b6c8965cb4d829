/*
 * Carries two flags and a plugin reference, which the constructor leaves at false and null.
 */
using HSUCF.WPF.Core;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Hq.Rsponse
{
    public class ClosKLines
    {
        public bool isclose;
        public PluginBase plugin;
        public bool selfclose;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ClosKLines()
        {
        }
    }
}
