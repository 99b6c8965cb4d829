namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 自定义组合更新
    /// </summary>
    public class CustomArbUpdate
    {
        public CustomArbitrage CusArbData { get; set; }
        /// <summary>
        ///  强制刷新列表
        /// </summary>
        public bool IsForceRefresh { get; set; }
        /// <summary>
        /// 操作类型
        /// </summary>
        public CombOpType OpType;

        /// <summary>
        /// 构造函数
        /// </summary>
        public CustomArbUpdate()
        {
            
        }
    }
}
