using System;

namespace Prironor.Plugin.OptComb.Model
{
    /// <summary>
    /// 组合类型面板显示对象
    /// </summary>
    public class CombWeaveTypeDisplay
    {
        /// <summary>
        /// 组合类型
        /// </summary>
        public Char WeaveType { get; set; }
        /// <summary>
        /// 组合类型名称
        /// </summary>
        public string CombWeaveName { get; set; }
    }
}
