namespace Prironor.DataModel.Common
{
    public enum VolumeCondition
    {
        /// <summary>
        /// The codes are '1', '3' and '4', so '2' is unnamed.
        /// </summary>
        All = '1', //任何数量
        Any = '3', //最小数量
        Min = '4', //指定数量
    }
}
