/*
 * Declares a runner with an empty constructor and a PyObject subclass that only calls the base
 * constructor.
 */
using Newtonsoft.Json;
using Python.Runtime;
using System.Dynamic;

namespace QUABERIX.Engine.BackTesting.Rqalpha
{
    public class RqalphaRunner
    {
        public RqalphaRunner()
        {
        }
    }

    public class StdoutStream : PyObject
    {
        public StdoutStream()
            : base()
        {
        }
    }
}
