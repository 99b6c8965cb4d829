/*
 * Holds condition orders in a two-level concurrent map. The outer key is the condition type's
 * ToString text and the inner key is the condition ID. Add and Remove derive the outer key the
 * same way. GetByType returns one group, GetByOrderRef scans every group, and Clear empties the
 * whole cache at once.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using Prironor.DataModel.Common;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 按条件类型缓存条件单
    /// </summary>
    internal class ConditionCache
    {
        private ConcurrentDictionary<string, ConcurrentDictionary<string, ConditionInfo>> conditions;

        public ConditionCache()
        {
            conditions = new ConcurrentDictionary<string, ConcurrentDictionary<string, ConditionInfo>>();
        }

        public void Add(ConditionInfo info)
        {
            if (info == null)
            {
                return;
            }
            // Adding an info whose ConditionID already exists in its group replaces the earlier
            // entry rather than storing a duplicate.
            string key = info.CDType.ToString();
            if (!conditions.ContainsKey(key))
            {
                conditions[key] = new ConcurrentDictionary<string, ConditionInfo>();
            }
            conditions[key][info.ConditionID] = info;
        }

        public void Remove(ConditionInfo info)
        {
            string key = info.CDType.ToString();
            ConditionInfo removed;
            if (conditions.ContainsKey(key))
            {
                // An unknown type or ID is ignored, and the removed entry is discarded.
                conditions[key].TryRemove(info.ConditionID, out removed);
            }
        }

        public ConcurrentDictionary<string, ConditionInfo> GetByType(CoditionType type)
        {
            if (conditions.ContainsKey(type.ToString()))
            {
                return conditions[type.ToString()];
            }
            // Returns null, not an empty map, when no condition of that type has been added.
            return null;
        }

        public ConcurrentDictionary<string, ConcurrentDictionary<string, ConditionInfo>> GetAll()
        {
            // Returns the internal map itself, so changes made through it change the cache.
            return conditions;
        }

        public ConditionInfo GetByOrderRef(string orderRef)
        {
            // This is a linear scan over all groups. The first entry whose ConditionOrderRef
            // equals orderRef is returned, and null means no entry matched.
            foreach (KeyValuePair<string, ConcurrentDictionary<string, ConditionInfo>> group in conditions)
            {
                foreach (KeyValuePair<string, ConditionInfo> entry in group.Value)
                {
                    if (entry.Value.ConditionOrderRef == orderRef)
                    {
                        return entry.Value;
                    }
                }
            }
            return null;
        }

        public void Clear()
        {
            conditions.Clear();
        }
    }
}
