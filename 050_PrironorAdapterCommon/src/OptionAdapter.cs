using Prironor.DataModel.Common;

namespace Prironor.Adapter
{
    /// <summary>
    /// 期权策略组件的数据接口实现，每个窗口为当前登录用户创建一个
    /// </summary>
    public class OptionAdapter : IDataApi
    {
        public OptionAdapter(UserBase user)
        {
            User = user;
        }

        public UserBase User { get; }
    }
}
