/*
 * Lists four operations: add and rename, for both strategies and strategy folders.
 */
namespace QUABERIX.Component.BackTesting
{
    public enum StrategyOperateType
    {
        AddStrategy,
        RenameStrategy,
        AddStrategyFolder,
        RenameStrategyFolder
    }
}
