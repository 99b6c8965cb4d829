/*
 * Declares a sealed configuration type that derives from AbstractConfigurationType and adds no
 * members of its own.
 */
using QUABERIX.Common.Config;

namespace QUABERIX.Core
{
    /// <summary>
    /// 用户默认配置
    /// </summary>
    public sealed class UserConfigurationType : AbstractConfigurationType
    {
        public UserConfigurationType()
        {
        }
    }
}
