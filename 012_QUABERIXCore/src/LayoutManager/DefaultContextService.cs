namespace QUABERIX.Core.LayoutManager
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// 布局面板上下文：元素按类型注册服务对象，其它元素按类型取用
    /// </summary>
    public class DefaultContextService
    {
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        /// <summary>
        /// Registers under both the declared and the actual type; a later registration replaces an
        /// earlier one.
        /// </summary>
        public void Register<T>(T symbol)
        {
            if (symbol == null)
            {
                return;
            }
            lock (_services)
            {
                _services[typeof(T)] = symbol;
                _services[symbol.GetType()] = symbol;
            }
        }

        public T GetObject<T>(Type t)
        {
            object symbol;
            lock (_services)
            {
                if (t == null || !_services.TryGetValue(t, out symbol))
                {
                    return default(T);
                }
            }
            return symbol is T ? (T)symbol : default(T);
        }
    }
}
