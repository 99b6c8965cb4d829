/*
 * Checks whether a price string is at or above the fair value that QryHQVM holds statically.
 */
using System.Windows.Data;

namespace Prironor.Plugin.HQ.ViewModel
{
    /// <summary>
    /// 公允价比较
    /// </summary>
    [ValueConversion(typeof(object), typeof(object))]
    public class FarPric
    {
        /// <summary>
        ///  与公允值对比大小
        /// </summary>
        /// <param name="str"> 价格</param>
        /// <returns>不小于公允值时返回 true</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool SizeComparison(string str)
        {
            // Parsing uses the current culture and throws on non-numeric text; equal values count
            // as true, so "10" against a fair value of 10 returns true.
            if (global::System.Convert.ToDouble(str) >= global::Prironor.Plugin.HQ.ViewModel.QryHQVM.FairValuePric)
            { return true; }
            return false;
        }
    }
}
