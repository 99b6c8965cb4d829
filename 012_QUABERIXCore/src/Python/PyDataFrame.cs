/*
 * Wraps a Python object only after checking, case-insensitively, that its type name contains
 * "dataframe". Otherwise it throws an ArgumentException naming the actual type.
 */
using Python.Runtime;
using System;

namespace QUABERIX.Core.Python {
    public class PyDataFrame : PyIterable {
        private PyObject m_dfObject;

        public PyDataFrame(PyObject obj)
            : base(obj) {
            if (!obj.GetPythonType().ToString().ToLower().Contains("dataframe")) {
                throw new ArgumentException($@"Object type is invalid.{obj.GetPythonType().ToString()}");
            }

            // Shares the handle with the wrapped object (base constructor).
            m_dfObject = obj;
        }

    }
}
