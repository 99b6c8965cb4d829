/*
 * Carries a message as three string-keyed maps, a header, input parameters and output parameters,
 * which all start empty; Clone copies all three.
 */
using System.Collections.Generic;

namespace QUABERIX.Adapter.Communication
{
    /// <summary>
    /// 请求报文
    /// </summary>
    public class SessionMessage
    {
        private Dictionary<string, object> _header;
        private IDictionary<string, object> _inParams;
        private IDictionary<string, object> _outParams;

        /// <summary>
        /// CTOR
        /// </summary>
        public SessionMessage()
        {
            Header = new Dictionary<string, object>();
            InParams = new Dictionary<string, object>();
            OutParams = new Dictionary<string, object>();
        }

        public Dictionary<string, object> Header
        {
            get { return _header; }
            set { _header = value; }
        }

        public IDictionary<string, object> InParams
        {
            get { return _inParams; }
            set { _inParams = value; }
        }

        public IDictionary<string, object> OutParams
        {
            get { return _outParams; }
            set { _outParams = value; }
        }

        /// <summary>
        /// clone
        /// </summary>
        /// <returns></returns>
        public SessionMessage Clone()
        {
            // The copy gets new maps with the same keys and the same value references. Adding or
            // removing keys in one message leaves the other unchanged, but a mutable object stored
            // as a value is shared. The copy's InParams and OutParams are plain Dictionary
            // instances, whatever type the original held.
            var msg = new SessionMessage();
            foreach (var pair in Header)
            {
                var key = pair.Key;
                msg.Header.Add(key, Header[key]);
            }
            foreach (var pair in InParams)
            {
                var key = pair.Key;
                msg.InParams.Add(key, InParams[key]);
            }
            foreach (var pair in OutParams)
            {
                var key = pair.Key;
                msg.OutParams.Add(key, OutParams[key]);
            }
            return msg;
        }
    }
}
