/*
 * Keeps custom arbitrage entries in memory twice, as a list and as a dictionary keyed by Code, and
 * queues matching writes through SqlQueueService. Add and remove change both collections together,
 * so the dictionary gives lookup by code and the list keeps the order of entries. ReloadArbitrages
 * and GetArbitrageDictionary hand back the live collections, not copies.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.Log;
using Prironor.Persistence.Database.SqlLite;
using System.Collections.Generic;
using System.Linq;

namespace Prironor.Business.Core.Services.Detail
{
    public class CusArbitrageMgr
    {
        #region Fields

        /// <summary>
        /// 
        /// </summary>
        List<CustomArbitrage> _customArbitrages;
        /// <summary>
        /// 
        /// </summary>
        Dictionary<string, CustomArbitrage> _couCustomArbitrages;

        #endregion

        /// <summary>
        /// 
        /// </summary>
        public CusArbitrageMgr()
        {
            // Holds the same objects as the dictionary, in the order they were added; an updated
            // entry moves to the end.
            _customArbitrages = new List<CustomArbitrage>();
            _couCustomArbitrages = new Dictionary<string, CustomArbitrage>();
        }
        /// <summary>
        /// 
        /// </summary>
        private void InitConfig()
        {
            // Reads the rows stored for the current operator in the custom arbitrage table.
            var lst = SqlQueueService.GetInstance().Select(ClientService.GetInstance().CurOperatorNo, (int)RequestTable.Table_T_CustomArbitrage);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="custom"></param>
        /// <param name="isUpdate"></param>
        /// <returns></returns>
        internal bool AddCusArbitrage(CustomArbitrage custom, bool isUpdate = false, bool noWrite = false)
        {
            var success = false;
            // Null entries and blank codes are rejected because Code is the dictionary key.
            if (custom == null || string.IsNullOrWhiteSpace(custom.Code))
                return success;
            if (!_couCustomArbitrages.ContainsKey(custom.Code))
            {
                _couCustomArbitrages[custom.Code] = custom;
                _customArbitrages.Add(custom);
                success = true;
            }
            else
            {
                // A code that is already present is replaced only when isUpdate is set; otherwise
                // the call returns false and nothing is written.
                if (isUpdate)
                {
                    var value = _couCustomArbitrages[custom.Code];
                    _couCustomArbitrages[custom.Code] = custom;
                    // The old object is taken out of the list so that the list and the dictionary
                    // keep one entry per code.
                    _customArbitrages.Remove(value);
                    _customArbitrages.Add(custom);
                    success = true;
                }
            }
            // With noWrite the change stays in memory only and no database write is queued.
            if (success && !noWrite)
            {
                SqlQueueService.GetInstance().Add(custom, requestTable: (int)RequestTable.Table_T_CustomArbitrage);
            }
            return success;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        internal bool RemoveArbitrage(string code)
        {
            if (string.IsNullOrWhiteSpace(code))
                return false;
            if (_couCustomArbitrages.ContainsKey(code))
            {
                var arbitrage = _couCustomArbitrages[code];
                _customArbitrages.Remove(arbitrage);
                _couCustomArbitrages.Remove(arbitrage.Code);
                // The delete is queued only for a code that was found; an unknown code returns
                // false and writes nothing.
                SqlQueueService.GetInstance().Delete(arbitrage, requestTable: (int)RequestTable.Table_T_CustomArbitrage);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        internal CustomArbitrage FindArbitrage(string code)
        {
            if (string.IsNullOrWhiteSpace(code) || !_couCustomArbitrages.ContainsKey(code))
            {
                return null;
            }
            return _couCustomArbitrages[code];
        }
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        internal List<CustomArbitrage> ReloadArbitrages()
        {
            // Both the list and the dictionary are cleared, so they stay in step.
            _customArbitrages.Clear();
            _couCustomArbitrages.Clear();
            InitConfig();
            // Returns the manager's own list, so later adds and removes show through it.
            return _customArbitrages;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        internal Dictionary<string, CustomArbitrage> GetArbitrageDictionary()
        {
            // This is the live dictionary: changing it directly bypasses the list and the database
            // queue.
            return _couCustomArbitrages;
        }
    }
}
