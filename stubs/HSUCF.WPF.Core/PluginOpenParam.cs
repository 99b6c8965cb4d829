// Stands in for the HSUCF host framework (HSUCF.WPF.Core): what PluginOper.OpenPlugin opens.
namespace HSUCF.WPF.Core
{
    public partial class PluginOpenParam
    {
        public PluginOpenParam()
        {
        }

        public PluginOpenParam(string dllName, string classFullName, string pluginID, params object[] innerParams)
        {
            DllName = dllName;
            ClassFullName = classFullName;
            PluginID = pluginID;
            InnerParams = innerParams;
        }

        /// <summary>Assembly file, looked up in the program's folder.</summary>
        public string DllName { get; set; }

        public string ClassFullName { get; set; }

        public string PluginID { get; set; }

        /// <summary>Constructor arguments of the plugin class; null for the parameterless one.</summary>
        public object[] InnerParams { get; set; }

        /// <summary>true: shown in its own window instead of the main window's dock host.</summary>
        public bool IsFloat { get; set; }
    }
}
