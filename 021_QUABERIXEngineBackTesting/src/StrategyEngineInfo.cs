// ReSharper disable once CheckNamespace
namespace QUABERIX.Engine.BackTesting
{
    /// <summary>
    /// One engine entry as read from the XML config: the name it is registered under, plus the
    /// engine and manager modules to load for it.
    /// </summary>
    public class StrategyEngineInfo
    {
        #region Properties

        public string Name { get; set; }
        public ModuleInfo StrategyEngineModule { get; set; }
        public ModuleInfo StrategyManagerModule { get; set; }

        #endregion
    }

    /// <summary>
    /// Locates a module by its assembly file and a type name, which the manager matches against
    /// Type.FullName.
    /// </summary>
    public class ModuleInfo
    {
        #region Properties

        public string DllName { get; set; }
        public string ClassName { get; set; }

        #endregion
    }
}
