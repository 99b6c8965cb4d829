/*
 * Converts Python values reached through pythonnet into CLR values. ToClr picks a conversion from
 * the Python value's own type and hands dicts to Deserialize. Deserialize creates the target with
 * its parameterless constructor and fills each PyProperty-tagged property by key. Further
 * attributes send a property to list, DataFrame or date parsing, which call back into ToArray and
 * ToClr, so nested dicts are converted recursively. Missing keys leave properties at their
 * defaults.
 */
using Python.Runtime;
using System;
using System.Globalization;
using System.Linq;

namespace QUABERIX.Core.Python {
    public static class PythonExtension {
        public static int ToInt(this PyObject obj) {
            if (PyInt.IsIntType(obj)) {
                return new PyInt(obj).ToInt32();
            }

            return 0;
        }

        public static double ToDouble(this PyObject obj) {
            if (PyFloat.IsFloatType(obj)) {
                var floatValue = obj.AsManagedObject(typeof(double));
                return (double)floatValue;
            }

            return 0.0;
        }

        /// <summary>
        /// Parses the value's string form with the exact format under the invariant culture. Any
        /// mismatch gives DateTime.MinValue rather than an exception.
        /// </summary>
        public static DateTime ToDateTime(this PyObject obj, String format) {
            var date = DateTime.MinValue;
            if (DateTime.TryParseExact(obj.ToString(), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)) {
                return date;
            }

            return DateTime.MinValue;
        }

        public static PyDict ToDict(this PyObject obj) {
            return new PyDict(obj);
        }
        public static PyTuple ToTuple(this PyObject obj) {
            return new PyTuple(obj);
        }

        /// <summary>
        /// For None, bool, str, int and float the result type follows the Python value, not the
        /// type argument, so Python 3.0 requested as int still comes back as a double. type is used
        /// only for dicts, the string fallback and AsManagedObject, whose failure yields null.
        /// </summary>
        public static Object ToClr(this PyObject obj, Type type) {
            if (obj.IsNone()) {
                return null;
            }

            // bool is tested before int because Python bools are ints, and the int branch would
            // otherwise turn True into 1.
            if (obj.GetPythonType().Name == "bool" && obj.IsTrue()) {
                return true;
            }

            if (obj.GetPythonType().Name == "bool") {
                return false;
            }

            if (PyString.IsStringType(obj)) {
                return new PyString(obj).ToString();
            }
            if (PyInt.IsIntType(obj)) {
                return new PyInt(obj).ToInt32();
            }
            if (PyFloat.IsFloatType(obj)) {
                var floatValue = obj.AsManagedObject(typeof(double));
                return (double)floatValue;
            }
            if (PyDict.IsDictType(obj)) {
                return new PyDict(obj).Deserialize(type);
            }
            if (obj.GetPythonType().ToString() == "dataclasses.datetime") {
                return DateTime.Parse(obj.InvokeMethod("timestamp").InvokeMethod("__str__", new PyString("")).ToString());
            }

            if (type == typeof(string)) {
                return obj.ToString();
            }

            try {
                return obj.AsManagedObject(type);
            }
            catch {
                return null;
            }
        }

        /// <summary>
        /// Deserializes each dict element into the given type at the same index. Elements that are
        /// not dicts leave their slot at its default, which is null for reference types.
        /// </summary>
        public static Array ToArray(this PyList list, Type type) {
            Array array = Array.CreateInstance(type, list.Length());
            for (int index = 0; index < list.Length(); ++index) {
                if (PyDict.IsDictType(list[index])) {
                    PyDict dictVal = list[index].ToDict();
                    array.SetValue(dictVal.Deserialize(type), index);
                }
            }

            return array;
        }

        /// <summary>
        /// to_dict("index") yields {row label: {column: value}}, so each row becomes one item. The
        /// property marked PyIndexAttribute, if any, gets the row label. Example: rows "a" and "b"
        /// with column x give two items whose index properties are "a" and "b".
        /// </summary>
        public static Array ToArray(this PyDataFrame df, Type type) {
            PyDict dfDict = new PyDict(df.InvokeMethod("to_dict", new PyString("index")));
            Array array = Array.CreateInstance(type, dfDict.Length());
            int index = 0;
            foreach (PyObject key in dfDict.Keys()) {
                Object item = new PyDict(dfDict[key]).Deserialize(type);
                var indexProp = type.GetProperties().FirstOrDefault(p => Attribute.GetCustomAttribute(p, typeof(PyIndexAttribute)) != null);
                if (indexProp != null) {
                    indexProp.SetValue(item, key.ToClr(indexProp.PropertyType), null);
                }
                array.SetValue(item, index);
                index++;
            }

            return array;
        }

        /// <summary>
        /// Converts only the first row, setting its label on the PyIndex property when one exists.
        /// An empty frame returns null.
        /// </summary>
        public static Object ToClr(this PyDataFrame df, Type type) {
            PyDict dfDict = new PyDict(df.InvokeMethod("to_dict", new PyString("index")));
            Object item = null;
            foreach (PyObject key in dfDict.Keys()) {
                item = new PyDict(dfDict[key]).Deserialize(type);
                var indexProp = type.GetProperties().FirstOrDefault(p => Attribute.GetCustomAttribute(p, typeof(PyIndexAttribute)) != null);
                if (indexProp == null) {
                    break;
                }

                indexProp.SetValue(item, key.ToClr(indexProp.PropertyType), null);
                break;
            }

            return item;
        }

        /// <summary>
        /// Fills a property when the object has an attribute of its PyProperty name, reading the
        /// value by item lookup. A PyDateTime property parses the value's string under the current
        /// culture, and a failed parse leaves it untouched. The target type needs a public
        /// parameterless constructor.
        /// </summary>
        public static Object Deserialize(this PyObject obj, Type type) {
            Object item = Activator.CreateInstance(type);

            foreach (var prop in type.GetProperties()) {
                Type propType = prop.PropertyType;
                var attr_prop = Attribute.GetCustomAttribute(prop, typeof(PyPropertyAttribute));
                var pyattr = attr_prop as PyPropertyAttribute;
                if (pyattr != null && obj.HasAttr(pyattr.PropertyName)) {
                    var attr_type = Attribute.GetCustomAttribute(prop, typeof(PyTypeAttribute));
                    var pytype = attr_type as PyTypeAttribute;
                    if (pytype != null) {
                        propType = pytype.PropertyType;
                    }

                    var attr_dateTime = Attribute.GetCustomAttribute(prop, typeof(PyDateTimeAttribute));
                    var pyDateTime = attr_dateTime as PyDateTimeAttribute;
                    if (pyDateTime != null) {
                        var date = DateTime.MinValue;
                        if (DateTime.TryParseExact(obj.GetItem(pyattr.PropertyName).ToClr(typeof(String)) as String, pyDateTime.Format, CultureInfo.CurrentCulture, DateTimeStyles.None, out date)) {
                            prop.SetValue(item, date, null);
                        }
                    } else {
                        prop.SetValue(item, obj.GetItem(pyattr.PropertyName).ToClr(propType), null);
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Checks run in a fixed order: PyArray, then PyDataFrame, then PyDateTime, then plain
        /// ToClr, and the first that applies wins. PyType replaces the target type, including a
        /// PyArray property's element type, so Foo[] reads its elements as Foo unless PyType names
        /// another type.
        /// </summary>
        public static Object Deserialize(this PyDict dict, Type type) {
            Object item = Activator.CreateInstance(type);

            foreach (var prop in type.GetProperties()) {
                Type propType = prop.PropertyType;
                Type newType = propType;
                var attr_prop = Attribute.GetCustomAttribute(prop, typeof(PyPropertyAttribute));
                var pyattr = attr_prop as PyPropertyAttribute;
                if (pyattr != null && dict.HasKey(pyattr.PropertyName)) {
                    var attr_type = Attribute.GetCustomAttribute(prop, typeof(PyTypeAttribute));
                    var pytype = attr_type as PyTypeAttribute;
                    if (pytype != null) {
                        newType = pytype.PropertyType;
                    }

                    var attr_array = Attribute.GetCustomAttribute(prop, typeof(PyArrayAttribute));
                    var pyArray = attr_array as PyArrayAttribute;
                    if (pyArray != null) {
                        var valType = propType;
                        if (propType.IsArray) {
                            valType = propType.GetElementType();
                        }

                        if (pytype != null) {
                            valType = newType;
                        }

                        var pyList = new PyList(dict.GetItem(pyattr.PropertyName));
                        prop.SetValue(item, pyList.ToArray(valType), null);
                        continue;
                    }

                    var attr_df = Attribute.GetCustomAttribute(prop, typeof(PyDataFrameAttribute));
                    var pydf = attr_df as PyDataFrameAttribute;
                    if (pydf != null) {
                        var pyObj = dict.GetItem(pyattr.PropertyName);

                        // A None value leaves the property at its default instead of reaching the
                        // DataFrame type check, which would throw.
                        if (pyObj.IsNone()) {
                            continue;
                        }

                        var pydataFrame = new PyDataFrame(pyObj);
                        // Array properties get every row, typed by the array's element type with
                        // PyType ignored. Other properties get only the first row, converted to
                        // newType.
                        if (propType.IsArray) {
                            var valType = propType.GetElementType();
                            prop.SetValue(item, pydataFrame.ToArray(valType), null);
                            continue;
                        }

                        prop.SetValue(item, pydataFrame.ToClr(newType), null);
                        continue;
                    }

                    var attr_dateTime = Attribute.GetCustomAttribute(prop, typeof(PyDateTimeAttribute));
                    var pyDateTime = attr_dateTime as PyDateTimeAttribute;
                    if (pyDateTime != null) {
                        var date = DateTime.MinValue;
                        if (DateTime.TryParseExact(dict.GetItem(pyattr.PropertyName).ToClr(typeof(String)) as String, pyDateTime.Format, CultureInfo.CurrentCulture, DateTimeStyles.None, out date)) {
                            prop.SetValue(item, date, null);
                        }
                    } else {
                        prop.SetValue(item, dict.GetItem(pyattr.PropertyName).ToClr(newType), null);
                    }
                }
            }
            return item;
        }
    }
}
