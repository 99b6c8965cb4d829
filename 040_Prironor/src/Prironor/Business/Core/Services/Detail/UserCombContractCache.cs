/*
 * Indexes user-defined combination contracts by CombCode and by LocalID, and also by leg. For each
 * leg's Contract it keeps the market-data objects of every combination that uses that leg, so
 * those combinations can be found from the contract. Adding builds the market-data object,
 * registers the model in both maps and appends the object under each leg; deleting undoes all
 * three. Only the per-leg map is locked; the two model maps are plain Dictionary instances.
 */
using Prironor.DataModel.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Prironor.Business.Core.Services.Detail
{
    public class UserCombContractCache
    {
        //CombCode<->So
        private Dictionary<String, UserCombContractModel> _userCombContractCahce;

        private Dictionary<long, UserCombContractModel> _userCombContractLocalCache;

        //根据合约代码保存所有的合成合约行情列表
        private Dictionary<string, List<Prironor.DataModel.UserComb.UserCombContractMarketData>> _allUserCombContractMarketListCache;

        public UserCombContractCache()
        {
            _allUserCombContractMarketListCache = new Dictionary<string, List<Prironor.DataModel.UserComb.UserCombContractMarketData>>();
            _userCombContractCahce = new Dictionary<string, UserCombContractModel>();
            _userCombContractLocalCache = new Dictionary<long, UserCombContractModel>();
        }


        public DataModel.UserComb.UserCombContractMarketData AddUserCombContract(UserCombContractModel userComb,bool bCheckFormulaValidity)
        {
            // A null result signals that the CombCode is already cached, and nothing is added.
            if (_userCombContractCahce.ContainsKey(userComb.CombCode))
                return null;

            return AddUserCombContractMarketData(userComb,bCheckFormulaValidity);
        }

        private DataModel.UserComb.UserCombContractMarketData AddUserCombContractMarketData(UserCombContractModel userComb,bool bCheckFormulaValidity)
        {
            DataModel.UserComb.UserCombContractMarketData combMd = new DataModel.UserComb.UserCombContractMarketData();
            AddCombMarketData(combMd, userComb,bCheckFormulaValidity);
            return combMd;
        }

        public void AddCombMarketData(DataModel.UserComb.UserCombContractMarketData combMd, UserCombContractModel userComb, bool bCheckFormulaValidity)
        {
            // Dictionary.Add throws on an existing key, so calling this directly with a known
            // CombCode or LocalID fails before any market data is touched.
            _userCombContractCahce.Add(userComb.CombCode, userComb);
            _userCombContractLocalCache.Add(userComb.LocalID, userComb);

            // The market-data object receives the model and the validity flag before it is listed
            // under any leg.
            combMd.UserCombContractUpdated(userComb, bCheckFormulaValidity);

            lock (_allUserCombContractMarketListCache)
            {
                var lgss = userComb.GetUserCombLegList();
                foreach (var it in lgss)
                {
                    List<Prironor.DataModel.UserComb.UserCombContractMarketData> lst = null;
                    // A leg's list is created on first use. A combination whose legs repeat a
                    // contract is appended to that list once per occurrence.
                    if (!_allUserCombContractMarketListCache.ContainsKey(it.Contract))
                    {
                        lst = new List<DataModel.UserComb.UserCombContractMarketData>();
                        _allUserCombContractMarketListCache[it.Contract] = lst;
                    }
                    else
                    {
                        lst = _allUserCombContractMarketListCache[it.Contract];
                    }

                    lst.Add(combMd);
                }
            }
        }

        public bool DeleteUserCombContract(String userCombName)
        {
            if (!_userCombContractCahce.ContainsKey(userCombName))
                return false;

            var ucc = _userCombContractCahce[userCombName];

            // The model leaves both key maps before the per-leg lists are cleaned.
            _userCombContractCahce.Remove(userCombName);

            _userCombContractLocalCache.Remove(ucc.LocalID);

            //清理_allUserCombContractMarketListCache
            DeleteCombContractMarketListCache(ucc);
            return true;
        }

        private void DeleteCombContractMarketListCache(UserCombContractModel userComb)
        {
            lock (_allUserCombContractMarketListCache)
            {
                var lgss = userComb.GetUserCombLegList();
                foreach (var it in lgss)
                {
                    // For each leg, the first entry whose Code equals the combination's CombCode
                    // is removed. Stopping after one match keeps RemoveAt from shifting the loop
                    // index, and a contract repeated across legs is removed once per occurrence,
                    // matching how it was added.
                    var  lstSnapshot = _allUserCombContractMarketListCache[it.Contract];
                    for (int i = 0; i < lstSnapshot.Count(); i++)
                    {
                        if (lstSnapshot[i].Code.CompareTo(userComb.CombCode) == 0)
                        {
                            lstSnapshot.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
        }

        public UserCombContractModel GetUserCombContract(String name)
        {
            if (!_userCombContractCahce.ContainsKey(name))
                return null;

            return _userCombContractCahce[name];
        }

        public UserCombContractModel GetUserCombContract(long localID)
        {
            if (!_userCombContractLocalCache.ContainsKey(localID))
                return null;

            return _userCombContractLocalCache[localID];
        }

        public List<UserCombContractModel> GetUserCombContractList()
        {
            // Returns a new list, so callers can iterate it while the cache changes.
            return _userCombContractCahce.Values.ToList<UserCombContractModel>();
        }
    }
}
