/*
 * Adapts a delegate to ISuggestionProvider. GetSuggestions passes the filter text to the function
 * given at construction and returns its result unchanged, and a null function is rejected when the
 * provider is constructed.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Prironor.CustomControls.MTControl
{
    public class SuggestionProvider : ISuggestionProvider
    {
        private readonly Func<string, IEnumerable> _method;

        public SuggestionProvider(Func<string, IEnumerable> method)
        {
            if (method == null)
                throw new ArgumentNullException("method");
            _method = method;
        }

        public IEnumerable GetSuggestions(string filter)
        {
            return _method(filter);
        }
    }
}
