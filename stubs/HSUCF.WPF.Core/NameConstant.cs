// Stands in for the HSUCF host framework (HSUCF.BehaviorAnalysis): key names of behaviour-analysis records.
namespace HSUCF.BehaviorAnalysis
{
    public static class NameConstant
    {
        /// <summary>Key of the plugin (security) a record is about.</summary>
        public const string PluginKeyName = "PluginKey";

        /// <summary>Key of the element (menu item, button) that was clicked.</summary>
        public const string ElementClickKey = "ElementClick";
    }
}
