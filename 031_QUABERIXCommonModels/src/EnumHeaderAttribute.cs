/*
 * Defines an attribute that can be placed at most once on a field, is not inherited, and carries a
 * settable Header string.
 */
using System;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 枚举字符
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public class EnumHeaderAttribute : Attribute
    {
        public EnumHeaderAttribute()
        {
            // Starting empty means that reading Header before any assignment returns an empty
            // string, not null.
            m_Header = string.Empty;
        }
        private string m_Header;
        public string Header
        {
            get
            {
                return m_Header;
            }

            set
            {
                m_Header = value;
            }
        }
    }
}
