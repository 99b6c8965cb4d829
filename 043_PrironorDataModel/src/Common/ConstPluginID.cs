namespace Prironor.DataModel.Common
{
  /// <summary>
  /// Values are explicit, so they stay the same if members are added or reordered.
  /// </summary>
  public enum ConstPluginID
  {
    /// <summary>
    /// 期权交易插件
    /// </summary>
    PLUGIN_OPTION_TRADE = 10417,
    /// <summary>
    /// 证券期权交易插件
    /// </summary>
    PLUGIN_SECU_TRADE = 10418
  }
}
