/*
 * Records a named event with any number of key-value details.
 */
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    public interface IBehaviorAnalysis
    {
        void ReocrdBehavior(string eventName, params KeyValuePair<string, object>[] behaviors);
    }
}
