/*
 * Carries the revision ids chosen for sticking together with the id of the group they belong to.
 */
using System.Collections.Generic;

namespace QUABERIX.Component.BackTesting
{
    public class StrategyStickMessage
    {
        public StrategyStickMessage(IEnumerable<string> revisons, int groupId)
        {
            Revisons = revisons;
            GroupId = groupId;
        }
        public int GroupId { get; set; }
        public IEnumerable<string> Revisons { get; set; }
    }
}
