/*
 * Equality comparer that treats two CompositionCodeInfo legs as equal when their Code strings
 * match, ignoring all other fields.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Common
{
    public class CpCodeCompare : IEqualityComparer<CompositionCodeInfo>
    {
        /// <summary>
        /// 相等比较
        /// </summary>
        public bool Equals(CompositionCodeInfo x, CompositionCodeInfo y)
        {
            return x.Code == y.Code;          
        }

        public int GetHashCode(CompositionCodeInfo obj)
        {
            // A null Code hashes to 0, which stays consistent with Equals treating two null Codes
            // as equal.
            if (obj.Code == null)
            {
                return 0;
            }
            else
            {
                return obj.Code.GetHashCode();
            }
            
        }
    }
}
