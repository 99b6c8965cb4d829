using System;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 模型依赖
    /// </summary>
    public class ModelDependence
    {
        /// <summary>
        /// 模型类型
        /// </summary>
        public ModelType Type;

        /// <summary>
        /// 依赖模型代码
        /// </summary>
        public string ModelCode;
    }
}
