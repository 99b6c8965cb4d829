/*
 * Builds a Python dict from an object's public properties that carry PyPropertyAttribute, keyed by
 * the attribute's name and converted with ToPython. A name used twice keeps the value of whichever
 * property is visited last.
 */
#region

using QUABERIX.Core.Python;
using Python.Runtime;
using System;
using System.Data;

#endregion

namespace QUABERIX.Core.Python
{
    public static class ISupportPyDictExtension
    {
        public static PyDict ToDict(this ISupportPyDict obj)
        {
            var dict = new PyDict();

            foreach (var prop in obj.GetType().GetProperties())
            {
                var attr = Attribute.GetCustomAttribute(prop, typeof(PyPropertyAttribute));
                var pyattr = attr as PyPropertyAttribute;
                if (pyattr != null)
                {
                    dict[pyattr.PropertyName] = prop.GetValue(obj, null).ToPython();
                }
            }

            return dict;
        }
    }
}
