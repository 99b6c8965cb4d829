/*
 * Caches the public properties of the quote snapshot type in a dictionary keyed by exact property
 * name. Callers can then read snapshot fields by name through reflection.
 */
using System.Collections.Generic;
using System.Reflection;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Plugin.HQ.Model
{
    public class HQPropertyInfo
    {
        public static Dictionary<string, PropertyInfo> _hqPropertyDic;

        public static Dictionary<string, PropertyInfo> HQPropertyDic
        {
            get
            {
                // Built lazily on first read. Calling IniHQPropertyInfo again replaces the
                // dictionary with a new one.
                if (_hqPropertyDic == null)
                {
                    IniHQPropertyInfo();
                }
                return _hqPropertyDic;
            }
        }

        public static void IniHQPropertyInfo()
        {
            PropertyInfo[] properties = typeof(RspQryHQSnapshot).GetProperties();

            if (properties != null)
            {
                _hqPropertyDic = new Dictionary<string, PropertyInfo>();

                foreach (PropertyInfo property in properties)
                {
                    _hqPropertyDic.Add(property.Name, property);
                }
            }
        }
    }
}
