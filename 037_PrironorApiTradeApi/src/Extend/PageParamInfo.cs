/*
 * Groups an owner object, a reflected MethodBase and its argument array so they can be passed
 * together as one value.
 */
using System.Reflection;

namespace Prironor.Api.TradeApi.Extend
{
    public class PageParamInfo
    {
        private object _wnd;
        private MethodBase _method;
        private object[] _param;

        public object owner { get => _wnd; set => _wnd = value; }
        public MethodBase method { get => _method; set => _method = value; }
        public object[] param { get => _param; set => _param = value; }
    }
}
