namespace Prironor.DataModel.Attributes
{
    using System;

    /// <summary>
    /// 标记算法参数的属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AlgoParamAttribute : Attribute
    {

    }
}
