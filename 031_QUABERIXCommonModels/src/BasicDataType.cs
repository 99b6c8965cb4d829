namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 基础数据类型
    /// </summary>
    public enum BasicDataType
    {
        /// <summary>
        /// 本地
        /// </summary>
        LOCAL = 0,

        /// <summary>
        /// 接口
        /// </summary>
        API = 1
    }
}
