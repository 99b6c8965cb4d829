/*
 * Strategy record with local and remote ids, name, frequency, capital, time range and code text,
 * all stored as strings. GetParameters turns it into keyed name/value pairs, and LocalId is left
 * out of that set.
 */
using System.Collections.Specialized;

namespace QUABERIX.Common.Models
{
    public class RemoteStrategyModel
    {
        /// <summary>
        /// 本地策略Id
        /// </summary>
        public string LocalId { get; set; }

        /// <summary>
        /// 云端策略Id
        /// </summary>
        public string RemoteId { get; set; }

        public string Name { get; set; }

        public string Frequency { get; set; }

        public string BaseCapital { get; set; }

        public string StartTime { get; set; }

        public string EndTime { get; set; }

        public string Content { get; set; }

        /// <summary>
        /// Builds a new collection on each call, so changes to it do not touch this object. Keys
        /// differ from property names: Name becomes "strategy", BaseCapital "initial" and Content
        /// "code". A property that is unset goes in as a null value.
        /// </summary>
        public NameValueCollection GetParameters()
        {
            return new NameValueCollection
            {
                { "id", RemoteId },
                { "strategy", Name },
                { "frequency", Frequency },
                { "initial", BaseCapital },
                { "start_time", StartTime },
                { "end_time", EndTime },
                { "code", Content }
            };
        }
    }
}
