using Prironor.DataModel.Common;

namespace Prironor.Common.Config
{
    /// <summary>
    /// 本地指令配置 as the server list holds it.
    /// </summary>
    public class LocalCmd : LocalCmdConfig
    {
    }
}
