using Prironor.DataModel.Common;

namespace Prironor.Adapter
{
    /// <summary>
    /// 期权策略组件的数据接口
    /// </summary>
    /// <remarks>
    /// The option strategy windows hand it to their entrust data centre (SetDataApi), which serves
    /// the account of User.
    /// </remarks>
    public interface IDataApi
    {
        /// <summary>
        /// 数据接口所属用户
        /// </summary>
        UserBase User { get; }
    }
}
