using Prironor.DataModel.Common;
using System.Collections.Generic;

namespace Prironor.Business.Core.Services.Interface
{
    /// <summary>
    /// Stores a user's custom combination contracts and two sort maps: one keyed by product string,
    /// one keyed by long contract code. The bool results report whether each write succeeded.
    /// </summary>
    public interface IUserCombContractDao
    {
        /// <summary>
        /// 获取自定义组合合约列表
        /// </summary>
        List<UserCombContractModel> GetUserCombContractList();

        /// <summary>
        /// 添加组合合约
        /// </summary>
        bool AddUserCombContract(UserCombContractModel userComb);

        /// <summary>
        /// 修改组合合约
        /// </summary>
        bool UpdateUserCombContract(UserCombContractModel userComb);

        /// <summary>
        /// 删除组合合约
        /// </summary>
        bool DeleteUserCombContract(UserCombContractModel userComb);

        /// <summary>
        /// 获取自定义合约品种排序字典
        /// </summary>
        Dictionary<string, int> GetUserCombProductSort();

        /// <summary>
        /// 设置自定义合约品种排序字典
        /// </summary>
        bool SetUserCombProductSort(Dictionary<string, int> sort);

        /// <summary>
        /// 获取自定义合约合约排序字典
        /// </summary>
        Dictionary<long, int> GetUserCombCodeSort();

        /// <summary>
        /// 设置自定义合约合约排序字典
        /// </summary>
        bool SetUserCombCodeSort(Dictionary<long, int> sort);
    }
}
