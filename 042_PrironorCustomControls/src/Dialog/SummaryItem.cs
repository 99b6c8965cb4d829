using System.Reflection.Emit;

namespace Prironor.CustomControls.Dialog
{
    /// <summary>
    /// Sum is an int, so fractional amounts cannot be stored.
    /// </summary>
    public class SummaryItem
    {
        /// <summary>
        /// 产品代码
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 申购额
        /// </summary>
        public int Sum { get; set; }
    }
}
