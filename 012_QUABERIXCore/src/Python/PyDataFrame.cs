using Python.Runtime;
using System;

namespace QUABERIX.Core.Python {
    public class PyDataFrame : PyObject {
        private PyObject m_dfObject;

        public PyDataFrame(PyObject obj)
            : base() {
            // The check is only a case-insensitive substring match on the Python type name.
            if (!obj.GetPythonType().ToString().ToLower().Contains("dataframe")) {
                throw new ArgumentException($@"Object type is invalid.{obj.GetPythonType().ToString()}");
            }

            m_dfObject = obj;
            // Shares the handle with the wrapped object.
            this.obj = obj.Handle;
        }

    }
}
