
/*
 * Carries a Python version string as a message payload.
 */
namespace QUABERIX.Component.BackTesting
{
    public class PythonRuntimeChangedMsg
    {
        public string PythonVersion { get; set; }
    }
}
