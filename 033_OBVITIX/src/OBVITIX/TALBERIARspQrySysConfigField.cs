namespace OBVITIX
{
    /// <summary>
    /// One setting: a numeric key, held as a double, and a string value.
    /// </summary>
    public class TALBERIARspQrySysConfigField
    {
        /// <summary>
        /// 参数编号
        /// </summary>
        public double ConfigNo { get; set; }

        /// <summary>
        /// 属性值
        /// </summary>
        public string ConfigValue { get; set; }
    }
}
