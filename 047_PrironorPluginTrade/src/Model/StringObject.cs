/*
 * Wraps a single string so it can be bound and changed with notification, storing it through the
 * base class's expression-keyed GetValue and SetValue.
 */
using HSUCF.WPF.Core;
using System.Linq.Expressions;

namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 可通知变化的字符串对象
    /// </summary>
    public class StringObject : ViewModelBase
    {
        /// <summary>
        /// 字符串值
        /// </summary>
        public string Value
        {
            get
            {
                return GetValue(() => Value);
            }

            set
            {
                SetValue(() => Value, value);
            }
        }
    }
}
