namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 解析字段类
    /// </summary>
    public class StrtoInt
    {
        /// <summary>
        /// 当前字符串
        /// </summary>
        public string PStrover { get; set; }
        /// <summary>
        /// 剩余字符串
        /// </summary>
        public string PStrNext { get; set; }
        /// <summary>
        /// 解析完成
        /// </summary>
        public bool iGetOver { get; set; }

        /// <summary>
        /// 构造
        /// </summary>
        public StrtoInt()
        {
            // Both strings start empty rather than null, so callers can concatenate or measure
            // them before any parsing step runs.
            this.PStrover = "";
            this.PStrNext = "";
            // Parsing counts as unfinished until a step sets this flag.
            this.iGetOver = false;
        }

    }
}
