namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 复权方式
    /// </summary>
    public enum RightRecoveryMode
    {
        /// <summary>
        /// 不复权
        /// </summary>
        Original=0,
        /// <summary>
        /// 向前
        /// </summary>
        Forward=1,
        /// <summary>
        /// 向后
        /// </summary>
        Backward=2
    }
}
