/*
 * Attributes that steer the reflection-based conversion between CLR objects and Python values.
 * PyProperty names the Python key, PyType overrides the target CLR type and PyDateTime supplies an
 * exact parse format. PyArray and PyDataFrame select list or DataFrame reading, and PyIndex
 * receives each DataFrame row label.
 */
#region

using System;

#endregion

namespace QUABERIX.Core.Python
{
    public class PyPropertyAttribute : Attribute
    {
        private String _propertyName;

        public PyPropertyAttribute(String propertyName)
        {
            PropertyName = propertyName;
        }

        public String PropertyName
        {
            get { return _propertyName; }
            set { _propertyName = value; }
        }
    }

    public class PyDateTimeAttribute : Attribute
    {
        private String _format;

        public PyDateTimeAttribute(String format)
        {
            Format = format;
        }

        public String Format
        {
            get { return _format; }
            set { _format = value; }
        }
    }

    public class PyTypeAttribute : Attribute
    {
        private Type _propertyType;

        public PyTypeAttribute(Type propertyType)
        {
            PropertyType = propertyType;
        }

        public Type PropertyType
        {
            get { return _propertyType; }
            set { _propertyType = value; }
        }
    }

    public class PyArrayAttribute : Attribute
    {
    }

    public class PyDataFrameAttribute : Attribute
    {
    }

    public class PyIndexAttribute : Attribute
    {
    }
}
