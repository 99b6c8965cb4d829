/*
 * Stores and reads combination contracts by forwarding each call to the SqlQueueService singleton
 * with a numeric selector: 17 for the contracts themselves, 22 for product ordering and 23 for
 * code ordering. Untyped Select results are cast to concrete lists. The sort methods convert
 * between those lists and dictionaries in both directions. Write methods return true once the call
 * has been handed to the queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.Business.Core.Services.Interface;
using Prironor.DataModel.Common;
using Prironor.Persistence.Database.SqlLite;

namespace Prironor.Business.Core.Services.Impl
{
	/// <summary>
	/// 用户组合合约sqllite数据读写
	/// </summary>
	public class UserCombContractSqlLiteDao : IUserCombContractDao
	{
		public List<UserCombContractModel> GetUserCombContractList()
		{
			// Rows are selected for the operator number ClientService holds at call time, so the
			// list follows whoever is current.
			return (List<UserCombContractModel>)SqlQueueService.GetInstance().Select(ClientService.GetInstance().CurOperatorNo, 17, null);
		}

		public bool AddUserCombContract(UserCombContractModel userComb)
		{
			SqlQueueService.GetInstance().AddSync(userComb, "", 17);
			return true;
		}

		public bool DeleteUserCombContract(UserCombContractModel userComb)
		{
			SqlQueueService.GetInstance().Delete(userComb, "", 17);
			return true;
		}

		public bool UpdateUserCombContract(UserCombContractModel userComb)
		{
			SqlQueueService.GetInstance().UpdateSync(userComb, "", 17);
			return true;
		}

		public Dictionary<string, int> GetUserCombProductSort()
		{
            List<ProductIDSortItem> ls = (List<ProductIDSortItem>)SqlQueueService.GetInstance().Select("", 22, null);

            // ToDictionary throws if two rows share a ProductID; otherwise each row maps its
            // ProductID to its Index.
            return ls.ToDictionary(x => x.ProductID, x => x.Index);
		}

        public Dictionary<long, int> GetUserCombCodeSort()
        {
            List<UserCombSortItem> ls = (List<UserCombSortItem>)SqlQueueService.GetInstance().Select("", 23, null);

            return ls.ToDictionary(x => x.LocalID, x => x.Index);
        }

        public bool SetUserCombProductSort(Dictionary<string, int> sort)
        {
            // Each pair becomes one row. For example, {"A":0,"B":1} yields two items written in a
            // single Update call under selector 22.
            List<ProductIDSortItem> ls = new List<ProductIDSortItem>();
            foreach (KeyValuePair<string, int> pair in sort)
            {
                ls.Add(new ProductIDSortItem { ProductID = pair.Key, Index = pair.Value });
            }

            SqlQueueService.GetInstance().Update(ls, string.Empty, 22);

            return true;
        }

        public bool SetUserCombCodeSort(Dictionary<long, int> sort)
        {
            List<UserCombSortItem> ls = new List<UserCombSortItem>();
            foreach (KeyValuePair<long, int> pair in sort)
            {
                ls.Add(new UserCombSortItem { LocalID = pair.Key, Index = pair.Value });
            }

            SqlQueueService.GetInstance().Update(ls, string.Empty, 23);

            return true;
        }
	}
}
