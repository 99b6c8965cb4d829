/*
 * Declares a sealed configuration type that derives from AbstractConfigurationType and adds no
 * members of its own.
 */
using QUABERIX.Common.Config;

namespace QUABERIX.Core
{
    /// <summary>
    /// 组件配置
    /// </summary>
    public sealed class ComponentConfigurationType : AbstractConfigurationType
    {
        public ComponentConfigurationType()
        {
        }
    }
}
