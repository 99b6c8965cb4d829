namespace QUABERIX.Common.Config
{
    /// <summary>
    /// 配置类型基类，ConfigurationManager按具体类型区分配置提供者
    /// </summary>
    public abstract class AbstractConfigurationType
    {
    }
}
